/*
 * Launches a collectible with a random velocity. On the host or offline it falls under simulated
 * gravity. After a half-second delay, the first Player- or invisible-tagged collider it touches
 * collects it. Start sets up collision ignores and that delay. Update moves the pickup and removes
 * it once nothing lies below it. OnTriggerEnter hands the essence to the collector and spawns the
 * take particle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class essencePickup : MonoBehaviour {

	public GameObject takeParticle;
	GameObject cam;
	bool canPickup;
	GameObject target;
	CharacterController controller;
	Vector3 vel;
	float goTime;
	
	public IEnumerator Start () {
		
		if(!Network.isClient){
			controller = (CharacterController)GetComponent(typeof(CharacterController));
			// Horizontal speed is -9..9 and upward speed 10..17; clients skip this and never move
			// the object themselves.
			vel = new Vector3(Random.Range(-9f,9f),Random.Range(10f,17f),0);
		}
		for (var i = 0; i < GameObject.FindGameObjectsWithTag("pickup").Length; i++) {
   			if (GameObject.FindGameObjectsWithTag("pickup")[i].transform != transform) Physics.IgnoreCollision(GameObject.FindGameObjectsWithTag("pickup")[i].GetComponent<Collider>(), this.GetComponent<Collider>());
		}
		
		target = GameObject.FindGameObjectWithTag("Player");
		if(target == null){
			target = GameObject.FindGameObjectWithTag("invisible");
		}
		if(target != null){
			Physics.IgnoreCollision(target.GetComponent<Collider>(), this.GetComponent<Collider>());
		}
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// canPickup stays false for the first 0.5 seconds, so a pickup overlapping the player at
		// spawn is not collected at once.
		yield return new WaitForSeconds(0.5f);
		canPickup = true;
	}
	
	public void Update () {
		
		if(!Network.isClient){
			// goTime reaches 1 after half a second, so the Lerp eases horizontal speed to zero;
			// e.g. vel.x 8 at goTime 0.25 gives 4 units per second.
			goTime += Time.deltaTime * 2;
			// Gravity of 40 units/s²: a launch of vel.y 14 peaks after 0.35 seconds.
			vel.y -= Time.deltaTime * 40;
			controller.Move(new Vector3(Mathf.Lerp(vel.x, 0, goTime) * Time.deltaTime, vel.y * Time.deltaTime, 0));
		}
		
		

		RaycastHit hit;
		// With nothing below along -transform.up the pickup is removed: the host uses
		// Network.Destroy, a client does nothing, and offline uses Destroy.
		if(Physics.Raycast(transform.position, -transform.up, out hit)){
			return;
		}
		if(Network.isServer || Network.isClient){
			if(Network.isServer){
				Network.Destroy(gameObject);
			}
		}
		else{
			Destroy(gameObject);
		}
	}
	
	[RPC]
	public void networkHit(int amount){
	}

	public void OnTriggerEnter (Collider other) {
		if(other.tag == "Player" && canPickup || other.tag == "invisible" && canPickup){
			// Cleared first because Destroy only takes effect at the end of the frame, and another
			// trigger in the same frame must not grant a second time.
			canPickup = false;
			other.BroadcastMessage("doEssence",new Vector2(16,16),SendMessageOptions.DontRequireReceiver);
			
			Vector3 camPos = cam.GetComponent<Camera>().WorldToScreenPoint(transform.position);
			camPos.x = camPos.x/Screen.width;
			camPos.y = camPos.y/Screen.height;
			camPos.z=0;
					
			Instantiate(takeParticle, transform.position, Quaternion.Euler(0,0,0));
			
			Destroy(gameObject);
		}
		if(other.tag == "Enemy" || other.tag == "Friendly"){
			Physics.IgnoreCollision(other.GetComponent<Collider>(), this.GetComponent<Collider>());
		}
	}
	
	public void alreadyUsed () {
		Destroy(gameObject);
	}
}
