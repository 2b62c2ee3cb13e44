/*
 * Runs the hunter enemy's AI on the instance that owns it. Each Update patrols at random, chases a
 * target more than 9 units away, or stands within 9 units, faces the target and attacks every 2
 * seconds; freezing suspends all of this. Every change of movement stores the controller's current
 * velocity in oldVel and the goal in vel, and zeroes goTime. The move step at the end of Update
 * then blends between those two values. Aggro starts through the newTarget or hitByTarget
 * messages, and sibling scripts such as the animator are told of state changes by
 * BroadcastMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class hunterBehavior : MonoBehaviour {
	private GameObject target;
	private CharacterController controller;
	public float runSpeed = 6;
	private bool isAggro = false;
	private bool goingLeft = false;
	private bool goingRight = false;
	private bool onPatrol = true;
	private float patrolCounter = 0;
	private bool canAttack = false;
	public GameObject bullet;
	public GameObject firePosition;
	private bool isScared = false;
	private float gravity = 1f;
	private float goTime = 0;
	public AudioClip idleSound;
	public AudioClip attackSound;
	private float groundCounter = 0;
	private float randIdleCounter;
	/// <summary>
	/// goTime grows by this much per second, so a blend from oldVel to vel takes 1/4 = 0.25
	/// seconds.
	/// </summary>
	private float transitionSpeed = 4f;
	private float canAtkCounter;
	private Vector3 oldVel;
	private Vector3 vel;
	private float idleCounter;
	private float origX;	
	private bool isFrozen = false;
	private float frozenCounter = 0;
	private int saveNum;
	private bool alreadyFrozen = false;
	
	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		if (Network.isServer || Network.isClient) {
			// Only the owning peer runs this AI.
			if (!GetComponent<NetworkView>().isMine) enabled = false;
		}
		transform.parent = null;
		randIdleCounter = Random.Range(1.5f, 6f);
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		idleCounter = Random.Range(5f, 10f);
		origX = transform.localScale.x;
	}
	
	void Update () {
		float tempDistance = 0;
		if (!isFrozen) {
			//lose target fugged	
			if (target == null && isAggro){
				isAggro = false;
				BroadcastMessage("endAggro");
				onPatrol = true;
				BroadcastMessage("outAggro", SendMessageOptions.DontRequireReceiver);
				oldVel = controller.velocity;
				vel = new Vector3(0,0,0);
				goTime = 0;
			}
			// An invisible target also drops aggro, although target itself stays set.
			if (target != null && target.tag == "invisible" && isAggro){
				isAggro = false;
				BroadcastMessage("endAggro");
				onPatrol = true;
				BroadcastMessage("outAggro", SendMessageOptions.DontRequireReceiver);
			}
			// Without a target tempDistance stays 0, so the idle-sound timer below keeps running
			// and the 300-unit despawn never fires.
			if (target != null) tempDistance = Vector3.Distance(target.transform.position, transform.position);
			
			transform.position = new Vector3(transform.position.x, transform.position.y, 0.5f);
			
			//control patrol rounds
			if(onPatrol && !isAggro) {
				patrolCounter -= Time.deltaTime;
				
				if (patrolCounter < 0) {
					// Integer Random.Range excludes the maximum, so rand is 0 to 3: walk left or
					// right at speed 3 a quarter of the time each, or stand still half the time,
					// for 2 to 4 seconds.
					int rand = Random.Range(0, 4);
					if (rand == 0) {
						goingLeft = true;
						goingRight = false;
						
						oldVel = controller.velocity;
						vel = new Vector3(-3, vel.y, 0);
						goTime = 0;
						
						patrolCounter = Random.Range(2f, 4f);
					}
					if (rand == 1) {
						goingLeft = false;
						goingRight = true;
						
						oldVel = controller.velocity;
						vel = new Vector3(3, vel.y, 0);
						goTime = 0;
						
						patrolCounter = Random.Range(2f, 4f);
					}
					if (rand == 2 || rand == 3) {
						goingLeft = false;
						goingRight = false;
						oldVel = controller.velocity;
						vel = new Vector3(0, vel.y, 0);
						goTime = 0;
						
						patrolCounter = Random.Range(2f, 4f);
					}
				}
			}
			
			//if player is visible and in aggro mode: chase mode!
			if (isAggro) {
				//chase the player
				if (tempDistance > 9 && !canAttack && !isScared) {
					// The direction flags latch the chosen heading so the blend does not restart
					// every frame; velocity points toward the target at runSpeed.
					if (target.transform.position.x > transform.position.x && !goingLeft) {
						goingLeft = true;
						goingRight = false;
						oldVel = controller.velocity;
						vel = new Vector3(runSpeed, 0, 0);
						goTime = 0;
					}		
					if (target.transform.position.x < transform.position.x && !goingRight) {
						goingLeft = false;
						goingRight = true;
						oldVel = controller.velocity;
						vel = new Vector3(-runSpeed, 0, 0);
						goTime = 0;
					}	
				}
				//stand and attack or get scared!
				if (tempDistance < 9 && !isScared) {
					// Entering range stops movement once; canAttack then blocks the chase branch
					// until the target is farther than 9 units again.
					if (!canAttack) {
						canAttack = true;
						oldVel = controller.velocity;
						vel = new Vector3(0, 0, 0);
						goTime = 0;
					}
					if (target.transform.position.x < transform.position.x) {
						if (transform.localScale.x != -origX) {
							Vector3 scale = transform.localScale;
							scale.x = -origX;
							transform.localScale = scale;
							if (Network.isServer) GetComponent<NetworkView>().RPC("networkFaceLeft", RPCMode.All);
						}
					}
					if (target.transform.position.x > transform.position.x) {
						if (transform.localScale.x != origX) {
							Vector3 scale = transform.localScale;
							scale.x = origX;
							transform.localScale = scale;
							if (Network.isServer) GetComponent<NetworkView>().RPC("networkFaceRight", RPCMode.All);
						}
					}
					
					//start the rage attack!
					if (canAttack && !isScared) {
						canAtkCounter += Time.deltaTime;
						// Charging lasts over 2 seconds, and doAttack resets canAtkCounter.
						// Offline the coroutine runs locally and on a server the RPC runs it on
						// every peer; a client never starts one here.
						if (canAtkCounter > 2) {
							if (attackSound != null) GetComponent<AudioSource>().PlayOneShot(attackSound);
							if (!Network.isServer && !Network.isClient) StartCoroutine(doAttack());
							else if (Network.isServer) GetComponent<NetworkView>().RPC("doAttack", RPCMode.All);
						}
					}
				}				
				//if the player is getting away: do not aggro!
				if (tempDistance > 9 && canAttack) {
					canAttack = false;
					goingLeft = false;
					goingRight = false;
				}
			}
		} else {
			
			// Horizontal motion stops at once but vertical speed is kept, so a frozen hunter still
			// falls.
			oldVel = new Vector3(0,vel.y,0);
			vel = new Vector3(0,vel.y,0);
			
			//From a ability frozen, can't do anything
			frozenCounter -= Time.deltaTime;
			if (frozenCounter <= 0) {
				isFrozen = false;
				goingLeft = false;
				goingRight = false;
			}
		}
		
		// A grounded hunter keeps a small downward move so the CharacterController keeps detecting
		// ground; an airborne one gains 1 unit of downward speed per frame.
		if (!controller.isGrounded) vel.y -= gravity;
		else vel.y = -1;
		goTime += Time.deltaTime * transitionSpeed;
		// Lerp clamps goTime at 1, so each change eases from the old velocity to the new one and
		// is halfway after 0.125 seconds.
		controller.Move(Vector3.Lerp(oldVel*Time.deltaTime,vel*Time.deltaTime, goTime));
						
		//control random idling sounds
		if (tempDistance < 18) {
			idleCounter -= Time.deltaTime;
			if (idleCounter < 0) {
				idleCounter = 1;
				doIdleSound();
			}
		}
		
		if (tempDistance > 300) {
			Destroy(gameObject);
		}
	}
	
	[RPC]
	void networkFaceLeft () {
		Vector3 scale = transform.localScale;
		scale.x = -origX;
		transform.localScale = scale;
	}
	
	[RPC]
	void networkFaceRight () {
		Vector3 scale = transform.localScale;
		scale.x = origX;
		transform.localScale = scale;
	}
	
	void gotFrozen(float amount) {
		isFrozen = true;
		frozenCounter = amount;
		
		// alreadyFrozen lets each hunter count toward the per-save freeze total only once, and
		// instances named Eskimo(Clone) are not counted; a total of 5 or more triggers the
		// achievement check.
		if (transform.name != "Eskimo(Clone)" && !alreadyFrozen) {
			alreadyFrozen = true;
			int number = PlayerPrefs.GetInt("hunterFreezeCount" + saveNum) + 1;
			PlayerPrefs.SetInt("hunterFreezeCount" + saveNum, number);
			if (number >= 5) checkFreezeAchieve();
		}
	}
	
	void checkFreezeAchieve () {
		// The achievement flag is global rather than per save slot, so completedAchievement is
		// sent at most once while the flag stays set.
		int alreadyDone = PlayerPrefs.GetInt("putEmOnIce");
		if (alreadyDone == 0) {
			GameObject go = GameObject.Find("achievementManager");
			if (go != null) go.SendMessage("completedAchievement", "putEmOnIce");
			PlayerPrefs.SetInt("putEmOnIce", 1);
		}
	}
	
	[RPC]
	IEnumerator doAttack () {
		canAtkCounter = 0;
		if (!Network.isServer) BroadcastMessage("groundAttack", SendMessageOptions.DontRequireReceiver);
		else GetComponent<NetworkView>().RPC("groundAttack", RPCMode.All);
		// The shot follows the attack animation by 0.5 seconds and is skipped if the target is
		// gone; a networked client stops here, so only the server spawns networked bullets.
		yield return new WaitForSeconds(0.5f);
		if (target != null) {
			GameObject bulletPrefab = null;
			if (!Network.isServer && !Network.isClient) bulletPrefab = Instantiate(bullet, firePosition.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
			else if (Network.isServer) bulletPrefab = Network.Instantiate(bullet, firePosition.transform.position, Quaternion.Euler(0,0,0), 0) as GameObject;
			else yield break;
			float xVel = 0;
			if (target.transform.position.x > transform.position.x) xVel = 40;
			else xVel = -40;
			bulletPrefab.transform.GetComponent<Rigidbody>().velocity = new Vector3(xVel, 0, 0);
		}
	}
	
	void doIdleSound () {
		idleCounter = Random.Range(5f, 10f);
		if (idleSound != null) GetComponent<AudioSource>().PlayOneShot(idleSound);
	}
	
	void newTarget (GameObject other) {
		// Ignored while already aggro, so the first object to call this stays the target.
		if (!isAggro) {
			target = other;
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
			BroadcastMessage("startAggro", other);
			isAggro = true;
			onPatrol = false;
			BroadcastMessage("inAggro", SendMessageOptions.DontRequireReceiver);
			goingLeft = false;
			goingRight = false;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "bouncy"){
			// Only contact from above the bouncy object's top, taken as its center plus half its y
			// scale, launches the hunter; goTime 1 applies the upward speed of 30 without a blend.
			if (transform.position.y > (other.transform.position.y + other.transform.localScale.y / 2)) {
				vel.y = 30;
				goTime = 1;
			}
		}
	}
	
	[RPC]
	void networkTarget () {
		hitByTarget(GameObject.Find("Player-new(Clone)"));
	}
	
	void hitByTarget (GameObject other) {
		// Unlike newTarget, this retargets even during aggro and does not broadcast inAggro.
		target = other;
		if (other.GetComponent<Collider>().enabled == true && GetComponent<Collider>().enabled == true) Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
		isAggro = true;
		BroadcastMessage("startAggro", other);
		onPatrol = false;
		goingLeft = false;
		goingRight = false;
	}

	IEnumerator hitFromLeft () {
		oldVel = new Vector3 (0, 0, 0);
		// Knockback speed is two thirds of runSpeed with a floor of 6: runSpeed 6 gives 4, which
		// is raised to 6, and runSpeed 12 gives 8.
		float hitSpeed = runSpeed/3*2;
		if (hitSpeed < 6) hitSpeed = 6;
		vel = new Vector3(-hitSpeed, 6, 0);
		goTime = 1;
		// After 0.25 seconds horizontal speed eases back to zero and the latches clear, so patrol
		// or chase can pick a new heading.
		yield return new WaitForSeconds(0.25f);
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
		goingLeft = false;
		goingRight = false;
	}

    IEnumerator hitFromRight () {
		oldVel = new Vector3 (0, 0, 0);
		float hitSpeed = runSpeed/3*2;
		if (hitSpeed < 6) hitSpeed = 6;
		vel = new Vector3(hitSpeed, 6, 0);
		goTime = 1;
		yield return new WaitForSeconds(0.25f);
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		goTime = 0;
		goingLeft = false;
		goingRight = false;
	}
}
