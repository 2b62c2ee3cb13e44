/*
 * Spawns a plant sunk by growthPoint at minSize and grows it toward maxSize, carrying an optional
 * spawned platform so it rides the plant's top. Start destroys the plant and its platform when a
 * downward raycast finds nothing.
 */
using UnityEngine;

public class growingPlant : MonoBehaviour {
	public float minSize = 0.1f;
	public float maxSize = 2.0f;
	public float growthPoint = -2.75f;
	public float growthSpeed = 2.0f;
	
	public GameObject platform;
	
	private float goTime = 0.0f;
	private GameObject targetPlatform;
	
	private RaycastHit hit;
	
	void Start(){
		Vector3 startPos = transform.position;
		startPos.y += growthPoint;
		transform.position = startPos;
		transform.localScale = new Vector3(minSize,minSize,minSize);
		if(platform != null){
			// The platform starts two units below the sunken plant; Update then places it by
			// scale.
			var newPlat = (GameObject)Instantiate(platform,transform.position-new Vector3(0,2,0),Quaternion.Euler(0,0,0));
			targetPlatform = newPlat;
		}
		Vector3 depthPos = transform.position;
		// A random z in [-0.05, 0.05] gives plants slightly different depths.
		depthPos.z = Random.Range(-0.05f,0.05f);
		transform.position = depthPos;
		// The raycast runs after the platform is spawned, so a plant with nothing below is
		// destroyed with its platform.
		if(Physics.Raycast (transform.position, -transform.up, out hit) == true){
			//fine
		} else {
			if(targetPlatform != null){
				Destroy(targetPlatform);
			}
			Destroy(gameObject);
		}
	}
	void Update(){
		// With growthSpeed 2, goTime gains deltaTime/30, so the Lerp factor reaches 1 and the
		// scale equals maxSize after 30 s; because each Lerp starts from the current scale, growth
		// is fast early and slows.
		goTime += Time.deltaTime/(60/growthSpeed);
		transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(maxSize,maxSize,maxSize),goTime);
		if(targetPlatform != null){
			Vector3 platPos = targetPlatform.transform.position;
			// Platform y is plant y + scale y - 1: at y 0 and scale 2 it sits at 1.
			platPos.y = transform.position.y + transform.localScale.y - 1;
			targetPlatform.transform.position = platPos;
		}
	}
}
