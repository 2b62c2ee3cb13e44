/*
 * A friendly swarm drifts rightward, following the player's height, until an Enemy enters its
 * trigger sphere. It then chases that enemy and hits it at most once every half second. Only the
 * offline instance or the owner of the NetworkView runs this logic. While locked on, the sphere
 * radius shrinks to 0.4, and it returns to 10 when the target is gone. After ten seconds without a
 * target, or more than ten hits, the swarm stops its particles and is destroyed a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class friendlyBees : MonoBehaviour {

	public GameObject beeParticle;
	GameObject target;
	bool isAggro;
	SphereCollider col; 
	float hurtCounter;
	bool canHurt = true;
	int damageCounter;
	CharacterController controller;
	float deathCounter;
	GameObject player;
	
	public void Start () {
		col = (SphereCollider)GetComponent(typeof(SphereCollider));
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		player = GameObject.Find("Player");
		// Requires a scene object named "Player"; the Find result is used without a null check.
		Physics.IgnoreCollision(player.transform.GetComponent<Collider>(), this.GetComponent<Collider>());
    }
	
	public void Update () {
		if(!Network.isServer && !Network.isClient || Network.isServer && GetComponent<NetworkView>().isMine || Network.isClient && GetComponent<NetworkView>().isMine){
			if(isAggro && target != null){
				hurtCounter += Time.deltaTime;
				// canHurt is restored every 0.5 seconds; OnTriggerStay clears it on each hit.
				if(hurtCounter > 0.5f){
					canHurt = true;
					hurtCounter = 0;
				}
				Vector3 diff = (target.transform.position - this.transform.position).normalized;
				// Moves straight toward the target at 5 units per second.
				Vector3 moveDir = diff * 5 * Time.deltaTime;
				controller.Move(moveDir);
			}
			if(isAggro && target == null){
				isAggro = false;
				// The wide radius lets the trigger detect a new enemy.
				col.radius = 10;
			}
			if(!isAggro){
				deathCounter += Time.deltaTime;
				// The player is followed within a band of ±0.5: above it the swarm climbs 1
				// unit/s, below it descends, inside it only moves right at 3 units/s.
				if(player.transform.position.y > transform.position.y+0.5f){
					controller.Move(new Vector3(3 * Time.deltaTime,1 * Time.deltaTime,0));
				}
				
				if(player.transform.position.y < transform.position.y-0.5f){
					controller.Move(new Vector3(3 * Time.deltaTime,-1 * Time.deltaTime,0));
				}
				
				if(player.transform.position.y > transform.position.y-0.5f && player.transform.position.y < transform.position.y+0.5f){
					controller.Move(new Vector3(3 * Time.deltaTime,0,0));
				}
				
				if(deathCounter > 10){
					StartCoroutine(setupDeath());
				}
			}
		}
	}
	
	public void OnTriggerEnter(Collider other) {
		// The !isAggro check keeps the first enemy as the target until that enemy no longer
		// exists.
		if(other.tag == "Enemy" && !isAggro){
			deathCounter = 0;
			isAggro = true;
			target = other.gameObject;
			col.radius = 0.4f;
		}
	}
	
	public void OnTriggerStay(Collider other) {
		if(other.tag == "Enemy" && canHurt){
			other.BroadcastMessage("gotHit",1,SendMessageOptions.DontRequireReceiver);
			canHurt = false;
			hurtCounter = 0;
			damageCounter++;
			// The eleventh hit starts the death sequence.
			if(damageCounter > 10){
				StartCoroutine(setupDeath());
			}
		}
	}
	
	public IEnumerator setupDeath() {
		// Emission stops, and existing particles get one second before the object is removed.
		beeParticle.GetComponent<ParticleSystem>().Stop();
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}
}
