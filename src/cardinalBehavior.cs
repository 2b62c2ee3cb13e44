/*
 * Controls a companion bird that follows the player, perches near them and can be sent at enemies.
 * Each Update faces the sprite, decides whether to follow, then either flies to hold a height
 * above the target or perches, while newTarget switches it to a direct dive at an enemy.
 * OnTriggerEnter spends one of attackAmount per enemy struck; when they run out, or after 300
 * seconds with tameBirds, it climbs away and is destroyed ten seconds later. All movement eases
 * from oldVel to newVel as goTime rises from 0 to 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cardinalBehavior : MonoBehaviour {

	public float flightSpeed = 7f;
	public float transitionSpeed = 1f;
	public bool canAttack;
	public bool tameBirds;
	public int attackAmount = 4;
	public AudioClip atkSound;

	private GameObject target;
	private GameObject playerTarget;
	private CharacterController controller;
	private bool withPlayer;
	private bool isFlying;
	private bool canSwitch = false;
	private bool perched = true;
	private float goTime = 0;
	private float xScale;
	private Vector3 oldVel;
	private Vector3 newVel;
	private bool isAggro = false;
	private bool goingAway = false;
	private bool canDamage = true;
	private float tameCounter = 0;
	private bool goingUp = false;

	public void Start (){
		if ((Network.isServer || Network.isClient) && !GetComponent<NetworkView>().isMine){
			enabled = false;
		}
		xScale = transform.localScale.x;
		target = GameObject.Find("Player");
		playerTarget = target;
		controller = GetComponent<CharacterController>();
		// Keeps the bird's controller from colliding with the player it follows.
		Physics.IgnoreCollision(target.GetComponent<Collider>(), GetComponent<Collider>());
	}
	
	public void Update (){
		if (tameBirds){
			tameCounter += Time.deltaTime;
			// Zeroing attackAmount sends the bird away once; the attackAmount > 0 test stops this
			// from repeating every frame.
			if (tameCounter > 300 && attackAmount > 0){
				attackAmount = 0;
				withPlayer = false;
				target = null;
				goingAway = true;
			}
		}
	
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);

		if (controller.velocity.x < 0){
			if (transform.localScale.x != -xScale){
				transform.localScale = new Vector3(-xScale, transform.localScale.y, transform.localScale.z);
			}
			
		}
		if (controller.velocity.x > 0){
			if (transform.localScale.x != xScale){
				transform.localScale = new Vector3(xScale, transform.localScale.y, transform.localScale.z);
			}
		}
		// When horizontal motion has stopped, facing follows the target's side instead.
		if (target != null && controller.velocity.x == 0){
			if (target.transform.position.x < transform.position.x){
				if (transform.localScale.x != -xScale){
					transform.localScale = new Vector3(-xScale, transform.localScale.y, transform.localScale.z);
				}
			}
			if (target.transform.position.x > transform.position.x){
				if (transform.localScale.x != xScale){
					transform.localScale = new Vector3(xScale, transform.localScale.y, transform.localScale.z);
				}
			}
		}
		float dist = 0;
		if (target != null){
			dist = Vector3.Distance(transform.position, target.transform.position);
		}else if (attackAmount > 0){
			target = playerTarget;
			withPlayer = true;
		}

		if (dist < 7 && !withPlayer && attackAmount > 0){
			withPlayer = true;
		}


		if (withPlayer){

			float xDist = transform.position.x - target.transform.position.x;
			if (xDist < 0){
				xDist *= -1;
			}

			// Takes off when more than 8 units away, climbing at 8 toward the target's side;
			// goTime 0 makes the change blend in.
			if (dist > 8 && !isFlying){
				canSwitch = true;
				isFlying = true;
				perched = false;
				oldVel = controller.velocity;
				if (target.transform.position.x > transform.position.x){
					newVel = new Vector3(flightSpeed, 8, 0);
				}else{
					newVel = new Vector3(-flightSpeed, 8, 0);
				}
				goTime = 0;
			}

			if (isFlying){
				// These three checks hold the bird 4 to 6 units above the target: below it climbs
				// at 5, above it sinks at 5, inside it levels off. The newVel.y comparisons keep
				// each branch from restarting the blend every frame.
				if (transform.position.y > target.transform.position.y + 4 && transform.position.y < target.transform.position.y + 6 && newVel.y != 0){
					goingUp = false;
					oldVel = controller.velocity;
					newVel = new Vector3(controller.velocity.x, 0, 0);
					goTime = 0;
				}
				if (transform.position.y < target.transform.position.y + 4 && newVel.y != 5){
					oldVel = controller.velocity;
					newVel = new Vector3(controller.velocity.x, 5, 0);
					goTime = 0;
				}
				if (transform.position.y > target.transform.position.y + 6 && newVel.y != -5){
					goingUp = false;
					oldVel = controller.velocity;
					newVel = new Vector3(controller.velocity.x, -5, 0);
					goTime = 0;
				}

				// With the target more than 6 units ahead, a non-trigger wall within 2 units in
				// that direction makes it climb at 8; goingUp blocks repeats until the height band
				// clears it.
				if (target.transform.position.x > transform.position.x + 6){
					RaycastHit hit;
					if (Physics.Raycast(transform.position, transform.right, out hit)) {
					    if (hit.distance < 2 && !goingUp && !hit.collider.isTrigger){
					    print("should be going up");
					    	goingUp = true;
					    	oldVel = controller.velocity;
					    	newVel.y = 8;
					    	goTime = 0;
					    }
					}
				}

				if (target.transform.position.x < transform.position.x - 6){
					RaycastHit hitTwo;
					if (Physics.Raycast(transform.position, -transform.right, out hitTwo)) {
					    if (hitTwo.distance < 2 && !goingUp && !hitTwo.collider.isTrigger){
					    print("should be going up");
					    	goingUp = true;
					    	oldVel = controller.velocity;
					    	newVel.y = 8;
					    	goTime = 0;
					    }
					}
				}

				// Beyond 12 units horizontally, the horizontal speed is reset toward the target
				// once; canSwitch re-arms only after coming within 6 units.
				if (xDist > 12 && canSwitch){
					canSwitch = false;
					oldVel = controller.velocity;
					if (target.transform.position.x > transform.position.x){
						newVel = new Vector3(flightSpeed, controller.velocity.y, 0);
					}else{
						newVel = new Vector3(-flightSpeed, controller.velocity.y, 0);
					}
					goTime = 0;
				}

				if (dist < 6 && !canSwitch){
					canSwitch = true;
				}

				// Within 5 units horizontally the bird starts landing: it sinks at 5 and halves
				// its horizontal speed.
				if (xDist < 5){
					isFlying = false;
					oldVel = controller.velocity;
					newVel.y = -5;
					newVel.x = controller.velocity.x / 2;
					goTime = 0;
				}

				if (xDist > 7){
					// When x velocity is below two thirds of flightSpeed (about 4.67 at the
					// default 7), newVel returns to full speed toward the target without
					// restarting the blend.
					if (controller.velocity.x < flightSpeed / 3 * 2){
						if (target.transform.position.x > transform.position.x){
							newVel = new Vector3(flightSpeed, controller.velocity.y, 0);
						}else{
							newVel = new Vector3(-flightSpeed, controller.velocity.y, 0);
						}
					}
					
				}

			}else{
				RaycastHit birdDist;
				// Perches when vertical motion has stopped within 1 unit of the ground, stopping
				// at once because goTime is 1; more than 1 unit of clearance resumes flight.
				if (Physics.Raycast(transform.position, -transform.up, out birdDist)){
					
					if (controller.velocity.y == 0 && !perched && birdDist.distance < 1){
						perched = true;
						oldVel = controller.velocity;
						newVel = Vector3.zero;
						goTime = 1;
					}
					if (birdDist.distance > 1){
						perched = false;
						isFlying = true;
					}
				}
			}



		}

		if (isAggro){
			// A dive aimed at the player or an invisible target ends here: back to following while
			// attacks remain, otherwise the bird leaves.
			if (target.tag == "Player" || target.tag == "invisible"){
				if (attackAmount > 0){
					isAggro = false;
					withPlayer = true;
				}else{
					withPlayer = false;
					goingAway = true;
					canAttack = false;
				}
			}

			Vector3 goTarget = (target.transform.position - transform.position).normalized;


			// Dives straight at the target at 3.5 times flightSpeed, 24.5 at the default 7.
			newVel = goTarget * (flightSpeed * 3.5f);
		}

		// goingAway acts once: it starts the upward exit and the 10-second timedDeath, then clears
		// itself.
		if (goingAway){
			print("going away should happen");
			oldVel = controller.velocity;
			newVel = new Vector3(0, flightSpeed, 0);
			goTime = 0;
			goingAway = false;
			StartCoroutine(timedDeath());
		}

		if (goingUp){
			newVel.y = 8;
		}

		// Lerp clamps t at 1, so with transitionSpeed 1 each blend takes one second.
		goTime += Time.deltaTime * transitionSpeed;
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, newVel * Time.deltaTime, goTime));
	}
	
	/// <summary>
	/// Ignored unless the bird may attack and is not already diving, so a second enemy cannot steal
	/// an active dive.
	/// </summary>
	public void newTarget(GameObject other){
		if (canAttack && !isAggro){
			target = other;
			withPlayer = false;
			isAggro = true;
			if (atkSound != null){
				GetComponent<AudioSource>().PlayOneShot(atkSound);
			}
		}
	}

	/// <summary>
	/// Each enemy struck takes 10 damage through enemyHit and uses one attack; canDamage blocks
	/// further hits until resetDamage clears it 0.5 s later. With the default 4, the fourth hit
	/// sends the bird away.
	/// </summary>
	public void OnTriggerEnter (Collider other) {
	
		if (canAttack){
			if (canDamage){
				if (other.tag == "Enemy"){
					other.BroadcastMessage("enemyHit", 10,SendMessageOptions.DontRequireReceiver);
					newVel = new Vector3(0, 0, 0);
					canDamage = false;
					isAggro = false;
					attackAmount -= 1;
					if (attackAmount > 0){
						target = playerTarget;
						withPlayer = true;
						StartCoroutine(resetDamage());
					}
					if (attackAmount <= 0){
						withPlayer = false;
						goingAway = true;
						canAttack = false;
					}

				}
			}
		}

		if (tameBirds){
			if (other.tag == "Enemy"){
				other.BroadcastMessage("birdTame",SendMessageOptions.DontRequireReceiver);
			}
		}
		
	}

	public IEnumerator resetDamage (){
		yield return new WaitForSeconds (0.5f);
		canDamage = true;
	}

	public IEnumerator timedDeath (){
		yield return new WaitForSeconds (10f);
		Destroy(gameObject);
	}
}
