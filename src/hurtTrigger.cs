/*
 * Damages whatever stays in this trigger at most once per half second, with one canHurt flag
 * shared by all targets. Players get OnDamage 1 and a camera shake; Enemy or Friendly objects get
 * gotHit 1. The clone named wolverine-boss(Clone) gets thornsHit 8 and a knockback. Each hit
 * spawns the blood prefab halfway between the target and this trigger's parent, or this object
 * when it has none.
 */
using UnityEngine;

public class hurtTrigger : MonoBehaviour {
	public GameObject blood;
	private float counter = 0.0f;
	private bool canHurt = true;
	
	private GameObject cam;
	
	void Update(){
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		counter += Time.deltaTime;
		// A hit sets counter to 0, so canHurt returns 0.5 s after the last hit.
		if(counter > 0.5){
			counter = 0;
			canHurt = true;
		}
	}
	void OnTriggerStay(Collider other){
		// && binds tighter than ||, so each tag is paired with the canHurt check.
		if(other.tag == "Player" && canHurt == true || other.tag == "invisible" && canHurt == true){
			other.BroadcastMessage("OnDamage",1,SendMessageOptions.DontRequireReceiver);
			cam.BroadcastMessage("startShaking",0.33f,SendMessageOptions.DontRequireReceiver);
			Vector3 middlePos;
			if(transform.parent != null){
				middlePos = (transform.parent.transform.position + other.transform.position)/2;
			} else {
				middlePos = (transform.position + other.transform.position)/2;
			}
			if(blood != null){
				Instantiate(blood,middlePos,Quaternion.Euler(0,0,0));
			}
			canHurt = false;
			counter = 0;
		}
		if(other.name != "wolverine-boss(Clone)"){
			if(other.tag == "Enemy" && canHurt == true || other.tag == "Friendly" && canHurt == true){
				other.BroadcastMessage("gotHit",1,SendMessageOptions.DontRequireReceiver);
				Vector3 middle;
				if(transform.parent != null){
					middle = (transform.parent.transform.position + other.transform.position)/2;
				} else {
					middle = (transform.position + other.transform.position)/2;
				}
				if(blood != null){
					Instantiate(blood,middle,Quaternion.Euler(0,0,0));
				}
				canHurt = false;
				counter = 0;
			}
		} else {
			if(canHurt == true){
				// On a server the boss hit is an RPC to all peers; offline it is a local message;
				// a pure client sends nothing but still spawns blood and knockback.
				if (Network.isServer) {
					other.GetComponent<NetworkView>().RPC("thornsHit", RPCMode.All, 8);
				} else if(!Network.isClient){
					other.BroadcastMessage("thornsHit",8,SendMessageOptions.DontRequireReceiver);
				}
				Vector3 middle2;
				if(transform.parent != null){
					middle2 = (transform.parent.transform.position + other.transform.position)/2;
				} else {
					middle2 = (transform.position + other.transform.position)/2;
				}
				if(blood != null){
					Instantiate(blood,middle2,Quaternion.Euler(0,0,0));
				}
				// A target left of this trigger's x is pushed left, otherwise right.
				if(other.transform.position.x < transform.position.x){
					other.SendMessage("knockbackLeft",SendMessageOptions.DontRequireReceiver);
				} else {
					other.SendMessage("knockbackRight",SendMessageOptions.DontRequireReceiver);
				}
				canHurt = false;
				counter = 0;
			}
		}
	}
}
