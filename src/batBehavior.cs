/*
 * Moves a flying enemy that is pulled upward, clings to ceilings and lunges at a nearby player.
 * Update tracks aggro from distance and the target's "Player" tag, and after 2.5 seconds of aggro
 * launches a downward lunge toward the player's side. newTarget sets the target from outside and
 * forwards it to child scripts.
 */
using UnityEngine;

[System.Serializable]
public class batBehavior : MonoBehaviour {

	private GameObject target;
	private CharacterController controller;
	private bool isAggro = false;
	private float gravity = 10f;
	private bool isAttacking = false;
	private float attackCounter = 0;
	private float touchCoolDown = 0;
	private float goTime = 0;
	private float transitionSpeed = 1.5f;
	private Vector3 oldVel;
	private Vector3 vel;

	public void Start (){

		if ((Network.isServer || Network.isClient) && !GetComponent<NetworkView>().isMine){
			enabled = false;
		}
	
		transform.parent = null;
		controller = GetComponent<CharacterController>();
	}
	public void Update (){
		transform.position = new Vector3(transform.position.x, transform.position.y, 0.5f);

		if ((controller.collisionFlags & CollisionFlags.Above) != 0){
			if (touchCoolDown > 0.25f){
				// Forcing attackCounter to 2.5 makes the next aggro frame lunge at once;
				// touchCoolDown only grows while a target exists, so ceiling touches under 0.25 s
				// apart are skipped.
				attackCounter = 2.5f;
				vel.x = 0;
				touchCoolDown = 0;
			}
		}else{
			vel.y += gravity * Time.deltaTime;
		}

		float dist = 0;

		if (target != null){

				touchCoolDown += Time.deltaTime;

				dist = Vector3.Distance(target.transform.position, transform.position);

				if (dist < 8 && !isAggro && target.transform.tag == "Player"){

					isAggro = true;
				}

				if (isAggro && target.transform.tag != "Player"){
					isAggro = false;
				}

				if (isAggro){
					attackCounter += Time.deltaTime;

					if (attackCounter > 2.5f && !isAttacking){
						// Horizontal lunge speed is the distance capped at 6, plus 3: a player 4
						// units away gives 7, one 8 away gives 9.
						float setMax = dist;
						if (setMax > 6){
							setMax = 6;
						}
						attackCounter = 0;
						if (target.transform.position.x < transform.position.x){
							oldVel = controller.velocity;
							vel = new Vector3(-setMax-3, Random.Range(-4f, -7.5f), 0);
							goTime = 1;
						}else{
							oldVel = controller.velocity;
							vel = new Vector3(setMax+3, Random.Range(-4f, -7.5f), 0);
							goTime = 1;
						}
					}
	
				}

				if (dist > 9 && isAggro){
					isAggro = false;
				}

		}	

		goTime += Time.deltaTime * transitionSpeed;
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));


		// dist stays 0 without a target, so the 300-unit despawn happens only while tracking one.
		if (dist > 300){
			Destroy(gameObject);
		}
		
	}

	public void newTarget(GameObject other){
		if (!isAggro){
			target = other;
			BroadcastMessage("startAggro", other);
			isAggro = true;
		}	

	}

}
