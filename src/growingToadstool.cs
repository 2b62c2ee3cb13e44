/*
 * Grows a toadstool like growingPlant without spawning a platform: it starts growthPoint lower at
 * minSize and its scale eases toward maxSize.
 */
using UnityEngine;

public class growingToadstool : MonoBehaviour {
	public float minSize = 0.1f;
	public float maxSize = 2.0f;
	public float growthPoint = -2.75f;
	public float growthSpeed = 2.0f;
	
	private float goTime = 0.0f;
	private GameObject targetPlatform;
	
	private float waveTime = 1.0f;
	
	void Start(){
		Vector3 startPos = transform.position;
		startPos.y += growthPoint;
		transform.position = startPos;
		transform.localScale = new Vector3(minSize,minSize,minSize);
	}
	void Update(){
		// growthSpeed is a float, so 60/growthSpeed is not integer division: growthSpeed 2 gives
		// 30 s until the Lerp factor reaches 1.
		goTime += Time.deltaTime/(60/growthSpeed);
		transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(maxSize,maxSize,maxSize),goTime);
		if(targetPlatform != null){
			Vector3 platPos = targetPlatform.transform.position;
			platPos.y = transform.position.y + transform.localScale.y - 1;
			targetPlatform.transform.position = platPos;
		}
	}
}
