/*
 * Drives a hostile owl that waits at its spawn point until the player comes near during an allowed
 * half of the day. It then flies above the player, dives at a captured position and climbs back,
 * repeating until attackTimes dives are spent, then returns home. Each behaviour saves the current
 * velocity in oldMove, sets newMove and zeroes goTime, and the single Move at the end of Update
 * blends between them. Hits come through triggers, and healthOn and healthOff are broadcast when
 * the owl leaves and returns home.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class owlBehavior : MonoBehaviour
{
	public float flightSpeed = 7;
	public float diveSpeed = 16;
	public float transitionSpeed = 1;
	public int attackTimes = 1;
	public int attackPower = 1;
	public GameObject bloodAnimation;
	public AudioClip idleSound;
	public AudioClip attackSound;
	public bool attackDay;
	public bool attackNight;
	private GameObject target;
	private CharacterController controller;
	private bool isAggro = false;
	private bool isAttacking = false;
	private bool wander = false;
	private bool goHome = false;
	private bool isHome = true;
	private Vector3 targetPosition;
	private Vector3 oldMove;
	private Vector3 newMove;
	private Vector3 origPos;
	private Vector3 dir;
	private float goTime;
	private float turnSpeed = 1.0f;
	private float randTime;
	private int randDur;
	private float counter = 0.0f;
	private int attackCounter;
	private float goHomeCounter = 0.0f;
	private float idleCounter;
	private bool canAggro = true;
	private float timeCounter = 5.0f;
	private float currentTime;
	private int saveNum;

	public virtual void Start ()
	{
		// A networked copy owned by another peer disables this script, so only the owner runs the
		// AI.
		if (Network.isServer || Network.isClient) {
			if (!GetComponent<NetworkView>().isMine)
				enabled = false;
		}
		saveNum = PlayerPrefs.GetInt ("saveNum");
		transform.parent = null;
		controller = (CharacterController)GetComponent (typeof(CharacterController));
		origPos = transform.position;
		attackCounter = attackTimes;
		flightSpeed += Random.Range (-1.5f, 1.5f);
		diveSpeed += Random.Range (-1.5f, 1.5f);
		target = GameObject.FindGameObjectWithTag ("Player");
		if (target != null) {
			Physics.IgnoreCollision (target.GetComponent<Collider> (), GetComponent<Collider> ());
		}
		idleCounter = Random.Range (3f, 10f);
	}

	public virtual void findPlayer ()
	{
		target = GameObject.FindGameObjectWithTag ("Player");
	}

	public virtual void Update ()
	{
		timeCounter += Time.deltaTime;
		// timeCounter starts at 5, so the first Update already reads the time. Dividing the stored
		// hour by 24 gives a day fraction: startTime 18 gives 0.75, the second half, ruled by
		// attackNight. Exactly 0 or 0.5 matches no band and leaves canAggro as it was.
		if (timeCounter > 5) {
			currentTime = PlayerPrefs.GetFloat ("startTime" + saveNum) / 24;
			timeCounter = 0;
		}
		if (attackDay) {
			if (currentTime > 0 && currentTime < .5f)
				canAggro = true;
		} else {
			if (currentTime > 0 && currentTime < .5f)
				canAggro = false;
		}
		if (attackNight) {
			if (currentTime > .5f && currentTime < 1)
				canAggro = true;
		} else {
			if (currentTime > .5f && currentTime < 1)
				canAggro = false;
		}

		if (target == null)
			findPlayer ();
		float dist = 0;
		if (target != null)
			dist = Vector3.Distance (transform.position, target.transform.position);
		// Ignore player when at a distance and when not home
		if (canAggro && target != null && dist < 10 && !isAggro && isHome && target.transform.tag == "Player") {
			attackCounter = attackTimes;
			BroadcastMessage ("healthOn", SendMessageOptions.DontRequireReceiver);
			goHomeCounter = 0;
			isAggro = true;
			wander = true;
			randTime = Random.Range (1f, 3f);
			isHome = false;
		}
		
		// The player swapping tag, for example to hide, or gone, sends the owl home.
		if (isAggro && (target == null || target.transform.tag != "Player")) {
			isAggro = false;
			goHome = true;
		}

		if (isAggro) { 
			if (!isAttacking) { 
				// Don't go down to the bird unless you are at least 4 units away
				if (transform.position.y - target.transform.position.y > 4) {
					// With its attacks spent the owl breaks off here, and only once it is back
					// more than 4 units above the player.
					if (attackCounter <= 0 && !goHome) {
						isAttacking = false;
						isAggro = false;
						goHome = true;
						oldMove = controller.velocity;
						goTime = 0;
					}

					// Go in a random horizontal direction, then go up
					if (!wander) {
						float targetXDist = transform.position.x - target.transform.position.x;
						// Get close to the player
						if (targetXDist > -6 && targetXDist < 6 && attackCounter > 0) {
							targetPosition = target.transform.position;
							isAttacking = true;
						} else {
							// The newMove comparison keeps this from restarting the blend every
							// frame; the owl chases at 1.5 times flightSpeed until it is within 6
							// units horizontally.
							if (targetXDist < 0 && newMove != new Vector3(flightSpeed * 1.5f, 0, 0)) {
								oldMove = controller.velocity;
								newMove = new Vector3(flightSpeed * 1.5f, 0, 0);
								goTime = 0;
								turnSpeed = 2;
							}
							if (targetXDist > 0 && newMove != new Vector3(-flightSpeed * 1.5f, 0, 0)) {
								oldMove = controller.velocity;
								newMove = new Vector3(-flightSpeed * 1.5f, 0, 0);
								goTime = 0;
								turnSpeed = 2;
							}
						}
					} else {
						counter += Time.deltaTime;
						// randDur 0 wanders right and 1 wanders left, until counter passes the 1
						// to 3 s randTime.
						if (randDur == 0 && newMove != new Vector3(flightSpeed * 1.5f, 0, 0)) {
							oldMove = controller.velocity;
							newMove = new Vector3(flightSpeed * 1.5f, 0, 0);
							goTime = 0;
						}
						
						if (randDur == 1 && newMove != new Vector3(-flightSpeed * 1.5f, 0, 0)) {
							oldMove = controller.velocity;
							newMove = new Vector3(-flightSpeed * 1.5f, 0, 0);
							goTime = 0;
						}
						if (counter > randTime) {
							wander = false;
						}
					}
				} else {
					if (!isAttacking) {
						if (newMove != new Vector3(0, flightSpeed, 0)) {
							oldMove = controller.velocity;
							newMove = new Vector3(0, flightSpeed, 0);
							goTime = 0;
							turnSpeed = 0.8f;
						}
					}
				}
			}
			// dir is recomputed only while newMove differs from dir * diveSpeed, so the sound
			// plays and the aim is fixed once per dive, toward the position captured when the dive
			// began.
			if (isAttacking && newMove != dir * diveSpeed) {
				if (attackSound)
					GetComponent<AudioSource>().PlayOneShot (attackSound);
				dir = (targetPosition - transform.position).normalized;
				oldMove = controller.velocity;
				newMove = dir * diveSpeed;
				turnSpeed = 6;
				goTime = 0;
			}
			if (isAttacking) { 
				// A dive that misses ends when the owl drops below the player's height, costing
				// one attack.
				if (transform.position.y < target.transform.position.y) {
					attackCounter -= 1;
					isAttacking = false;
					wander = false;
					randTime = Random.Range (1f, 3f);
					randDur = Random.Range (0, 2);
					counter = 0;
				}
			}
		} else {
			if (goHome) { 
				goHomeCounter += Time.deltaTime;
			}
		}
		
		if (goHome) { 
			float dis = Vector3.Distance (transform.position, origPos);
			dir = (origPos - transform.position).normalized;
			newMove = dir * flightSpeed;
			// Arriving within 0.1 units, or spending over 8 s on the way, resets the owl at home;
			// goHomeCounter only advances while the owl is not aggressive.
			if (dis < .1f || goHomeCounter > 8.0f) {
				isAggro = false;
				newMove = new Vector3(0, 0, 0);
				oldMove = new Vector3(0, 0, 0);
				controller.Move (newMove);
				goHome = false;
				isHome = true;
				BroadcastMessage ("healthOff", SendMessageOptions.DontRequireReceiver);
			}
		}
		// Vector3.Lerp clamps goTime * turnSpeed to 1. With transitionSpeed 1, the new velocity is
		// reached after 0.5 s at turnSpeed 2, after 1/6 s in a dive at 6, and after 1.25 s when
		// climbing at 0.8.
		goTime += Time.deltaTime * transitionSpeed;
		controller.Move (Vector3.Lerp (oldMove * Time.deltaTime, newMove * Time.deltaTime, goTime * turnSpeed));

		// With no player found, dist stays 0, so the idle sound still counts down and the distance
		// cull never fires.
		if (dist < 16) {
			idleCounter -= Time.deltaTime;
			if (idleCounter < 0) {
				idleCounter = 1;
				doIdleSound ();
			}
		}

		if (dist > 300) {
			Destroy (gameObject);
		}
	}

	[RPC]

	public virtual void networkTarget ()
	{
	}

	/// <summary>
	/// Mirrors the approach check in Update, but matches the collider's object name rather than its
	/// tag and has no distance limit.
	/// </summary>
	public virtual void OnTriggerStay (Collider other)
	{
		if (canAggro && other.name == "Player" && !isAggro && isHome) {
			// Ignore player when at a distance and when not home
			attackCounter = attackTimes;
			BroadcastMessage ("healthOn", SendMessageOptions.DontRequireReceiver);
			goHomeCounter = 0;
			isAggro = true;
			wander = true;
			randTime = Random.Range (1f, 3f);
			isHome = false;
		}
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		// Only a contact during a dive counts; it spends an attack, pauses aggression through
		// freezeAggro and ends the dive.
		if (other.tag == "Player" && isAttacking) {
			attackCounter -= 1;
			isAggro = false;
			StartCoroutine (freezeAggro ());
			isAttacking = false;
			wander = false;
			// Network compatible dmg sending
			if (Network.isServer || Network.isClient) {
				// The RPC carries whether the player's view is local, plus attackPower; offline
				// the damage goes straight to OnDamage.
				other.GetComponent<NetworkView>().RPC ("networkDamage", RPCMode.AllBuffered, other.GetComponent<NetworkView>().isMine, attackPower);

			} else {
				other.BroadcastMessage ("OnDamage", attackPower, SendMessageOptions.DontRequireReceiver);
			}
			Instantiate (bloodAnimation, transform.position, Quaternion.Euler (0.0f, 0.0f, 0.0f));
			randTime = Random.Range (1f, 3f);
			randDur = Random.Range (0, 2);
			counter = 0;
			controller.Move (new Vector3(0, 0, 0));
		
			// After a hit the owl heads up at 6 units per second and sideways toward the player's
			// side.
			if (target.transform.position.x > transform.position.x) {
				newMove = new Vector3(6, 6, 0);
				oldMove = new Vector3(0, 0, 0);
			} else {
				newMove = new Vector3(-6, 6, 0);
				oldMove = new Vector3(0, 0, 0);
			}
		}
	}

	/// <summary>
	/// Aggression returns after 0.5 s only if canAggro is still set, so taming during the pause
	/// keeps the owl calm.
	/// </summary>
	public virtual IEnumerator freezeAggro ()
	{
		yield return new WaitForSeconds (0.5f);
		if (canAggro)
			isAggro = true;
	}

	public virtual void doIdleSound ()
	{
		if (idleSound)
			GetComponent<AudioSource>().PlayOneShot (idleSound);
		idleCounter = Random.Range (3f, 10f);
	}

	/// <summary>
	/// With both flags cleared, the day checks in Update keep canAggro false, and resetting
	/// goHomeCounter gives the trip home its full 8 s.
	/// </summary>
	public virtual void birdTame ()
	{
		canAggro = false;
		attackDay = false;
		attackNight = false;
		goHome = true;
		goHomeCounter = 0;	
	}

}
