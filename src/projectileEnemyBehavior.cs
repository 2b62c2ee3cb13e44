/*
 * Moves a CharacterController enemy along x: it patrols at random, chases and shoots projectiles
 * at a target, flees when scared, and can be frozen, tamed or knocked back. Each Update sets a
 * target velocity vel and blends from oldVel toward it as goTime rises, so every direction change
 * stores the controller's current velocity in oldVel and zeroes goTime. newTarget or hitByTarget
 * supplies the target. Sibling components receive doIdle, doAttackAnim, startAggro and endAggro
 * through BroadcastMessage. In networked play only the owning instance runs Update, and only the
 * server fires attacks, through RPCs.
 */
using System;
using System.Collections;
using UnityEngine;
	
[Serializable]
public class projectileEnemyBehavior : MonoBehaviour
{
	public bool aggroToPlayer = true;
	public bool floatingEnemy;
	public float runSpeed = 5;
	public bool canShootProjectile = true;
	public GameObject projectile;
	public float projectileDelay;
	public float shootWithinDistance = 10;
	public float fireRate = 2;
	public GameObject projectilePosition;
	public float xVelocity = 10;
	public float yVelocity = 2;
	public AudioClip idleSound;
	public AudioClip attackSound;
	public bool isGhost;
	public bool canTame;
	public GameObject tameParticle;
	
	private GameObject target;
	CharacterController controller;
	private bool isAggro;
	private bool goingLeft;
	private bool goingRight;
	private bool canAttack;
	private bool isScared;
	/// <summary>
	/// Subtracted from vel.y once per frame while airborne, not scaled by time.
	/// </summary>
	private float gravity = 1;
	private float goTime;
	private float groundCounter;
	private float randIdleCounter;
	/// <summary>
	/// At 4, the blend from oldVel to vel completes in 0.25 seconds.
	/// </summary>
	private float transitionSpeed = 4;
	private float canAtkCounter;
	Vector3 oldVel;
	Vector3 vel;
	private float idleCount;
	private int idlePicks;
	private float origScale;
	private bool onPatrol = true;
	private float patrolCounter;
	RaycastHit rayRight;
	RaycastHit rayLeft;
	RaycastHit hit;
	private bool isTamed;
	private bool isFrozen;
	private float frozenCounter;
	
	public virtual void Start()
	{
		if(Network.isServer || Network.isClient){	
			if(!GetComponent<NetworkView>().isMine)	{
				// Copies owned elsewhere stop updating here.
				enabled = false;
			}		
		}
		origScale = transform.localScale.x;
		randIdleCounter = UnityEngine.Random.Range(1.5f, 6f);
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		idleCount = UnityEngine.Random.Range(5f, 10f);
		// Without aggro, canAttack starts true.
		if(!aggroToPlayer) canAttack = true;
	}
	
	public virtual void Update()
	{
		//removes the enemy if there is no ground beneath it.
		if(Physics.Raycast(transform.position, -transform.up, out hit)){}
		else Destroy(gameObject);
		
		//patrolling
		if(onPatrol){
			patrolCounter -= Time.deltaTime;
			if(patrolCounter < 0){
				// The integer Range excludes 5, giving 0 left, 1 right and 2–4 idle, so idling is
				// three times as likely as either direction.
				int pickPatrol = UnityEngine.Random.Range(0,5);
				patrolCounter = UnityEngine.Random.Range(1f,3f);
				//go left
				if(pickPatrol == 0){
					idlePicks = 0;
					goingLeft = true;
					goingRight = false;
					oldVel = controller.velocity;
					// vel.y is kept so gravity keeps acting.
					vel = new Vector3(-4,vel.y,0);
					goTime = 0;
				}
				//go right
				if(pickPatrol == 1){
					idlePicks = 0;
					goingLeft = false;
					goingRight = true;
					oldVel = controller.velocity;
					vel = new Vector3(4,vel.y,0);
					goTime = 0;
				}
				//go nowhere (idle)
				if(pickPatrol >= 2){
					idlePicks += 1;
					patrolCounter = UnityEngine.Random.Range(1.5f,4f);
					oldVel = controller.velocity;
					vel = new Vector3(0,vel.y,0);
					goTime = 0;
					// The second idle pick in a row plays the idle animation and pauses 4 seconds;
					// later picks keep counting, so it fires again only after a move resets
					// idlePicks.
					if(idlePicks == 2){
						BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);
						patrolCounter = 4;
					}
				}
			}
		}
		
		//distance from the target
		float distFrTarget = 0;
		// With no target the distance stays 0, which also passes the idle-sound range check below.
		if(target != null) distFrTarget = Vector3.Distance(target.transform.position, transform.position);
		//setting the enemy's z to a set distance. Mainly to avoid jumping bugs.
		Vector3 pos = transform.position;
		pos.z = 0.5f;
		transform.position = pos;
		
		//If the player gets away from the enemy or is gone while its aggro'd, it will go into patrol mode.
		if(isAggro && (target == null || distFrTarget > 22)){
			isAggro = false;
			onPatrol = true;
			oldVel = controller.velocity;
			BroadcastMessage("endAggro");
			vel = new Vector3(0,vel.y,0);
			goTime = 0;
			goingLeft = false;
			goingRight = false;
		}
		
		//if scared of the target
		if(isScared){
			// The goingLeft and goingRight checks stop vel and goTime from resetting every frame,
			// so the blend can finish.
			if(target.transform.position.x > transform.position.x && !goingLeft){
				goingLeft = true;
				goingRight = false;
				oldVel = controller.velocity;
				vel = new Vector3(-runSpeed,vel.y,0);
				goTime = 0;
			}
			if(target.transform.position.x < transform.position.x && !goingRight){
				goingLeft = false;
				goingRight = true;
				oldVel = controller.velocity;
				vel = new Vector3(runSpeed,vel.y,0);
				goTime = 0;
			}
		}
		
		//runs towards target if its aggro'd
		if(isAggro && !isTamed && !isFrozen && distFrTarget > 7 && !canAttack && !isScared){
			// Chasing happens only beyond 7 units and before attacking is enabled. Here goingLeft
			// accompanies positive x, and doAttack reads the same flags.
			if(target.transform.position.x > transform.position.x && !goingLeft){
				goingLeft = true;
				goingRight = false;
				oldVel = controller.velocity;
				vel = new Vector3(runSpeed,vel.y,0);
				goTime = 0;
			}
			if(target.transform.position.x < transform.position.x && !goingRight){
				goingLeft = false;
				goingRight = true;
				oldVel = controller.velocity;
				vel = new Vector3(-runSpeed,vel.y,0);
				goTime = 0;
			}
		}
		
		//will attack the target when its aggro'd and within shooting distance
		if(isAggro&& !isTamed && !isFrozen){
			// Entering shooting range zeroes vel, including y, and enables attacks.
			if(distFrTarget < shootWithinDistance && !isScared){
				if(!canAttack){
					canAttack = true;
					oldVel = controller.velocity;
					vel = new Vector3(0,0,0);
					goTime = 0;
				}
				//will attack the target whether its running towards or away from it
				if(canShootProjectile){
					if(target != null){
						//turns around to face the target
						if(target.transform.position.x < transform.position.x){
							if(transform.localScale.x != -origScale){
								transform.localScale = new Vector3(-origScale,transform.localScale.y,transform.localScale.z);
							}
						}
						if(target.transform.position.x > transform.position.x){
							if(transform.localScale.x != origScale){
								transform.localScale = new Vector3(origScale,transform.localScale.y,transform.localScale.z);
							}
						}
					}
					if(canAttack && !isScared){
						canAtkCounter += Time.deltaTime;
						// doAttack zeroes canAtkCounter, so with fireRate 2 a shot fires about
						// every 2 seconds. A client runs neither branch.
						if(canAtkCounter > fireRate){
							if(attackSound != null && distFrTarget < 18)GetComponent<AudioSource>().PlayOneShot(attackSound);
							
							if(!Network.isServer && !Network.isClient) StartCoroutine(doAttack());
							else if(Network.isServer) GetComponent<NetworkView>().RPC("doAttack", RPCMode.All, new object[]{});
						}
					}
				}
				else {canAttack = false;}
			}
			//if the target getts a good distance away from the monster, stop attacking
			if(distFrTarget > shootWithinDistance + 1){
				canAttack = false;
				canAtkCounter = fireRate- 0.25f;
				goingLeft = false;
				goingRight = false;
			}
		}
		
		//Returns to random idle mode when it has lost the target/stops being aggro'd.
		if(!isAggro){
			randIdleCounter -= Time.deltaTime;
			if(randIdleCounter <= 0){
				BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);
				randIdleCounter = UnityEngine.Random.Range(1.5f, 6f);
			}
		}
		//applying gravity to the monster.
		if(!floatingEnemy){
			if(!controller.isGrounded){
				vel.y -= gravity;
			}
			else vel.y = -1;
		}
		if(isFrozen){
			// Freezing halts x motion only; gravity still applies.
			vel.x = 0;
			frozenCounter -= Time.deltaTime;
			if(frozenCounter <= 0) isFrozen = false;
		}
		
		//Used for transition
		goTime += (Time.deltaTime * transitionSpeed);
		// Vector3.Lerp clamps goTime to 1, so once the blend completes the enemy moves at vel.
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));
		
		//floating monsters rise over nearby obstacles, otherwise they sink
		if(floatingEnemy){
			if(goingLeft){
				// The ray starts below centre. An obstacle within 5 units while aggro lifts the
				// enemy, unless it is tagged Player or invisible; anything else makes it sink, and
				// no hit leaves vel.y unchanged.
				if(Physics.Raycast(transform.position - new Vector3(0,transform.localScale.y / 2.2f,0), transform.right, out rayRight)){
					if(rayRight.distance < 5 && isAggro && rayRight.transform.tag != "Player" && rayRight.transform.tag != "invisible"){
						vel.y = 2;
					}
					else vel.y = -2;
				}
			}
			if(goingRight){
				if(Physics.Raycast(transform.position - new Vector3(0,transform.localScale.y / 2.2f,0), -transform.right, out rayLeft)){
					if(rayLeft.distance < 5 && isAggro && rayLeft.transform.tag != "Player" && rayLeft.transform.tag != "invisible") {
						vel.y = 2;
					}
					else vel.y = -2;
				}
			}
		}
		
		//idle sounds
		if(distFrTarget < 18){
			idleCount -= Time.deltaTime;
			if(idleCount < 0){
				idleCount = 1;
				// doIdleSound sets the next interval to 5–10 seconds.
				doIdleSound();
			}
		}
	}

	/// <summary>
	/// Triggers the attack animation, spawns a projectile parented to this enemy and passes it the
	/// target. After projectileDelay it sets the projectile's velocity from the facing flags. Via
	/// RPC, clients only play the animation and stop at yield break, since the server's
	/// Network.Instantiate creates the projectile for them.
	/// </summary>
	[RPC] public virtual IEnumerator doAttack()
	{
		canAtkCounter = 0;
		if(!Network.isServer) BroadcastMessage("doAttackAnim", SendMessageOptions.DontRequireReceiver);
		else GetComponent<NetworkView>().RPC("doAttackAnim", RPCMode.All, new object[]{});
		
		GameObject projPrefab = null;
		if(!Network.isServer && !Network.isClient) projPrefab = (GameObject) Instantiate (projectile,projectilePosition.transform.position, Quaternion.Euler(0,0,0));
		else if(Network.isServer) projPrefab = (GameObject) Network.Instantiate (projectile, projectilePosition.transform.position, Quaternion.Euler(0,0,0), 0);
		else yield break;
		projPrefab.transform.parent = transform;
		projPrefab.SendMessage("getTarget", target, SendMessageOptions.DontRequireReceiver);
		//keeps the timing of the attack and projectile out of sync
		yield return new WaitForSeconds(projectileDelay);
		
		float yVel = 0;
		float xVel = 0;
		// With neither flag set xVel stays 0, and the projectile keeps its own x velocity.
		if(goingLeft)xVel = xVelocity;
		if(goingRight)xVel = -xVelocity;
		yVel = yVelocity;
		
		if(xVel != 0){
			Vector3 projVel = projPrefab.transform.GetComponent<Rigidbody>().velocity;
			projVel.x = xVel;
			projPrefab.transform.GetComponent<Rigidbody>().velocity = projVel;
		}
		if(yVel != 0){
			Vector3 projVel = projPrefab.transform.GetComponent<Rigidbody>().velocity;
			projVel.y = yVel;
			projPrefab.transform.GetComponent<Rigidbody>().velocity = projVel;
		}
		// Each shot turns patrol back on, even while aggro.
		onPatrol = true;
	}

	public virtual void scaredAway()
	{
		if(target == null) return;
		isScared = true;
		isAggro = false;
		BroadcastMessage("endAggro");
		// Flees on the x axis away from the target. Update's isScared block keeps it fleeing until
		// scaredEnd.
		if(target.transform.position.x > transform.position.x){
			goingLeft = true;
			goingRight = false;
			oldVel = controller.velocity;
			vel = new Vector3(-runSpeed,vel.y,0);
			goTime = 0;
		}
		if(target.transform.position.x < transform.position.x){
			goingLeft = false;
			goingRight = true;
			oldVel = controller.velocity;
			vel = new Vector3(runSpeed,vel.y,0);
			goTime = 0;
		}
	}

	public virtual void scaredEnd()
	{
		isScared = false;
		// Aggro returns only when aggroToPlayer is still set; a tamed enemy has cleared it.
		if(aggroToPlayer) isAggro = true;
	}

	public virtual void doIdleSound()
	{
		idleCount = UnityEngine.Random.Range(5f, 10f);
		if(idleSound != null)GetComponent<AudioSource>().PlayOneShot(idleSound);
	}

	public virtual void newTarget(GameObject other)
	{
		// Ignores new targets while aggro or tamed, and never targets itself. The pair's
		// collisions are then ignored so they pass through each other.
		if(!isAggro && other.gameObject != gameObject && !isTamed){
			target = other;
			if(other.GetComponent<Collider>().enabled && GetComponent<Collider>().enabled)
				Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
			if(aggroToPlayer){
				isAggro = true;
				onPatrol = false;
			}
			// startAggro is broadcast even when aggroToPlayer is false and no chase follows.
			BroadcastMessage("startAggro", other);
			goingLeft = false;
			goingRight = false;
		}
	}

	[RPC] public virtual void networkTarget()
	{
		hitByTarget(GameObject.Find("Player-new(Clone)"));
	}

	/// <summary>
	/// Unlike newTarget, this always replaces the target, even while aggro or tamed.
	/// </summary>
	public virtual void hitByTarget(GameObject other)
	{
		target = other;
		if( other.GetComponent<Collider>().enabled && GetComponent<Collider>().enabled)
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
		if(aggroToPlayer){
			isAggro = true;
			BroadcastMessage("startAggro", other);
			onPatrol = false;
		}
		goingLeft = false;
		goingRight = false;
	}

	public virtual void instantAttack()
	{
		// canAttack stays false for the 1 second of resetAttack, so repeated calls within that
		// second do nothing.
		if(canAttack && !isTamed){
			canAttack = false;
			StartCoroutine(doAttack());
			StartCoroutine(resetAttack());
		}
	}

	public virtual IEnumerator resetAttack()
	{
		yield return new WaitForSeconds(1);
		canAttack = true;
	}

	/// <summary>
	/// Knockback toward negative x: hitSpeed is two thirds of runSpeed with a minimum of 6, e.g.
	/// runSpeed 5 gives 6 and runSpeed 12 gives 8. goTime 1 applies it at once, and after 0.25 s x
	/// blends back to 0. Ghosts are unaffected.
	/// </summary>
	public virtual IEnumerator hitFromLeft()
	{
		if(!isGhost){
			oldVel = new Vector3(0,0,0);
			float hitSpeed = runSpeed / 3 * 2;
			if(hitSpeed < 6)hitSpeed = 6;
			vel = new Vector3(-hitSpeed,6,0);
			goTime = 1;
			yield return new WaitForSeconds(0.25f);
			oldVel = controller.velocity;
			vel = new Vector3(0,vel.y,0);
			goTime = 0;
			goingLeft = false;
			goingRight = false;
		}
	}

	/// <summary>
	/// Mirror of hitFromLeft, pushing toward positive x.
	/// </summary>
	public virtual IEnumerator hitFromRight()
	{
		if(!isGhost){
			oldVel = new Vector3(0,0,0);
			float hitSpeed = runSpeed / 3 * 2;
			if(hitSpeed < 6)hitSpeed = 6;
			vel = new Vector3(hitSpeed,6,0);
			goTime = 1;
			yield return new WaitForSeconds(0.25f);
			oldVel = controller.velocity;
			vel = new Vector3(0,vel.y,0);
			goTime = 0;
			goingLeft = false;
			goingRight = false;
		}
	}

	public virtual void gotFrozen( float amount  )
	{
		isFrozen = true;
		// amount is in seconds, counted down in Update.
		frozenCounter = amount;
	}

	public virtual void gotTamed()
	{
		// Only enemies with canTame react; tameParticle is assumed assigned.
		if(canTame){
			aggroToPlayer = false;
			isAggro = false;
			isTamed = true;
			tameParticle.SetActive(true);
		}
	}

}
