/*
 * Shrinks a fire to nothing over two seconds once rain enters its trigger or doDouse is received,
 * then adds 0.25 light karma through the GUI and destroys the fire; a raycast every five seconds
 * also removes a fire with nothing below.
 */
using UnityEngine;

public class fire : MonoBehaviour {
	private bool isDousing = false;
	private Vector3 origScale;
	private float goTime = 0.0f;
	private float raycastCounter = 0.0f;
	private RaycastHit hit;
	
	void Start(){
		origScale = transform.localScale;
	}
	void OnTriggerEnter(Collider other){
		if(other.tag == "rain"){
			isDousing = true;
		}
	}
	void Update(){
		if(isDousing == true){
			// goTime grows by half of deltaTime, so the scale reaches zero at 2 s and the fire is
			// removed on the next frame past that.
			goTime += Time.deltaTime/2;
			transform.localScale = Vector3.Lerp(origScale,new Vector3(0,0,0),goTime);
		}
		if(goTime > 1){
			var gui = GameObject.Find("GUI");
			gui.BroadcastMessage("addLightKarma",0.25f,SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
		raycastCounter += Time.deltaTime;
		if(raycastCounter > 5){
			raycastCounter = 0;
			if(Physics.Raycast (transform.position, -transform.up, out hit) == true){} else {
				Destroy(gameObject);
			}
		}
	}
	void doDouse(){
		isDousing = true;
	}
}
