/*
 * Moves the camera from startZ toward endZ when the choice screen opens. Once zoomDeer or
 * zoomHuman is called, it glides the camera to a point 6 units lower in z than the chosen block.
 */
using UnityEngine;

[System.Serializable]
public class chooseCamera : MonoBehaviour {
	
	public float startZ = -55;
	public float endZ = -26;
	public float speed = 15;
	public GameObject deerBlock;
	public GameObject humanBlock;
	
	private float goTime;
	private bool choseDeer, choseHuman;
	private Vector3 choicePos;
	
	// Use this for initialization
	public virtual void Start () {
		Vector3 startPos = transform.position;
		startPos.z = startZ;
		transform.position = startPos;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		// Starter zoom
		if(!choseDeer && !choseHuman) {
			// The lerp fraction grows each frame and is applied to the current position, so the
			// zoom speeds up. With speed 15 the fraction rises by deltaTime/1500 per frame.
			goTime += Time.deltaTime / (speed * 100);
			
			float newZ = Mathf.Lerp(transform.position.z, endZ, goTime);
			Vector3 zoomPos = transform.position;
			zoomPos.z = newZ;
			transform.position = zoomPos;
		}
		
		if(choseDeer || choseHuman) {
			// A fixed fraction per frame, about 0.011 at 60 frames per second, gives a movement
			// that slows as it nears the target.
			goTime = Time.deltaTime / 1.5f;
			
			transform.position = Vector3.Lerp(transform.position, choicePos, goTime);
		}
	}
	
	public virtual void zoomDeer() {
		choseDeer = true;
		choicePos = deerBlock.transform.position - new Vector3(0,0,6);
		goTime = 0;
	}
	
	public virtual void zoomHuman() {
		choseHuman = true;
		choicePos = humanBlock.transform.position - new Vector3(0,0,6);
		goTime = 0;
	}
	
}
