using UnityEngine;
using System.Collections;

[System.Serializable]
public class cobraBehavior : MonoBehaviour
{
	public int health = 40;
	public float speed = 6;
	public GameObject bite;
	public GameObject blood;
	public Material hurtMaterial;
	public GameObject deathAnimation;
	public GameObject headTrigger;
	public GameObject headCollider;
	public GameObject starParticle;
	public GameObject healthBar;

	public AudioClip attackSound;
	public AudioClip hurtSound;

	public GameObject[] reward;

	private CharacterController controller;
	private GameObject target;
	private Material origMaterial;
	private bool isAggro;
	private Vector3 newVel;
	private Vector3 oldVel;
	private float goTime;
	private float origX;
	private bool isWalking;
	private bool isDazed;
	private bool isAttacking;
	private bool goingLeft;
	private bool goingRight;
	private bool canDamage = true;
	private bool canHurt = true;
	private GameObject bossBar;
	private float randIdle = 5;
	private float idleCounter;
	private RaycastHit hit;
	private int origHealth;
	private GameObject music;

	//adding global variables for client sync
	private objectNetUpdate syncScript;
	private Vector3 vel;
		
	public virtual void Start ()
	{
		// Stored as a positive magnitude so facing can be flipped by sign alone, whatever the
		// prefab's initial scale sign.
		origX = transform.localScale.x;
		if (origX < 0) origX *= -1;
		origMaterial = GetComponent<Renderer>().material;
		controller = (CharacterController)GetComponent (typeof(CharacterController));
		// Kept so a boss that loses its target can be restored to full health.
		origHealth = health;
		music = GameObject.Find ("Music");

		//getting the network sync script
		syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));	
	}

	public virtual void Update ()
	{
		//getting our networkVel
		//checking the network sync state
		if (Network.isClient || Network.isServer)
		{
			// Remote copies have no real controller motion, so their velocity comes from the sync
			// script to drive sprite facing.
			if(!GetComponent<NetworkView> ().isMine)
			{	
				vel = syncScript.checkVelocity();
			}
			
			// if we own this object, simply use velocity from the controller
			else
			{
				vel = controller.velocity;
			}
		}
		
		// if we are NOT running a multiplayer game right now
		else
		{
			vel = controller.velocity;
		}

		// Pins the boss to the z = 0 plane of the side-scroller.
		transform.position = new Vector3 (transform.position.x, transform.position.y, 0);

		// Zero x velocity leaves the current facing unchanged.
		if (vel.x < 0)
			transform.localScale = new Vector3 (-origX, transform.localScale.y, transform.localScale.z);
		if (vel.x > 0)
			transform.localScale = new Vector3 (origX, transform.localScale.y, transform.localScale.z);

		//do stuff only if single player, the host, or its on the server
		if (Network.isServer||(!Network.isServer&&!Network.isClient))
		{
			//gravity
			if(!controller.isGrounded)
				newVel.y -= 50*Time.deltaTime;
			else
				newVel.y = -3;
			
			// Zeroing both ends of the lerp holds the boss still for the whole daze, including
			// gravity.
			if (isDazed)
			{
				newVel = new Vector3 (0, 0, 0);
				oldVel = new Vector3 (0, 0, 0);
			}
			
			if (isAggro && target && !isDazed)
			{
				//hiss noise
				idleCounter += Time.deltaTime;
				if (idleCounter > randIdle)
				{
					idleCounter = 0;
					// Hiss interval is re-rolled each time, between 5 and 12 seconds.
					randIdle = Random.Range (5f, 12f);
					GetComponent<AudioSource>().PlayOneShot (hurtSound);
				}
				
				//finding distance from target on the x
				float disX = target.transform.position.x - transform.position.x;
				if (disX < 0) disX *= -1;
				
				if (isWalking)
				{
					//direction checking
					if (target.transform.position.x < transform.position.x)
					{
						if (!goingLeft)
						{
							goingLeft = true;
							goingRight = false;
							// Only set on a change of direction so the lerp from oldVel restarts
							// once per turn instead of every frame.
							newVel.x = -speed;
							oldVel = vel;
							goTime = 0;
						}
					}
					else if (!goingRight)
					{
						goingRight = true;
						goingLeft = false;
						newVel.x = speed;
						oldVel = vel;
						goTime = 0;
					}
					
					//time to set off attack
					if (disX < 7.5f && !isAttacking)
					{
						isAttacking = true;
						if(attackSound != null)GetComponent<AudioSource>().PlayOneShot (attackSound);
						StartCoroutine(setupAttack());
					}
					
					//stop walking
					if (!isAttacking && disX < 4.5f)
					{
						// Both flags true marks a halted state; neither direction branch then
						// fires until the target moves past 4.5 again.
						goingLeft = true;
						goingRight = true;
						newVel.x = 0;
						oldVel = vel;
						// Starting at 0.5 makes the stop lerp already half complete.
						goTime = 0.5f;
					}
					
					if (disX > 4.5f && goingLeft && goingRight)
					{
						goingLeft = false;
						goingRight = false;
					}
					
					//reset
					if (disX > 60)
					{
						goingLeft = false;
						goingRight = false;
						isAggro = false;
						target = null;
						isAttacking = false;
						isDazed = false;
						health = origHealth;
						//if there is a bossbar, get rid of it
						if (bossBar != null)
						{
							if(Network.isServer == true)
							{
								bossBar.GetComponent<NetworkView> ().RPC ("deleteBar", RPCMode.AllBuffered);
							}else
							{
								Destroy (bossBar);
							}
						}
						//if there is a music object in the shop, make it stop the boss song
						if(Network.isServer == true || Network.isClient == true)
						{
							music.GetComponent<NetworkView> ().RPC("stopBossSong", RPCMode.AllBuffered);
						}else
						{
							music.SendMessage ("stopBossSong", SendMessageOptions.DontRequireReceiver);
						}	
					}
				}
			} 
			else
			{
				if (bite != null)
					bite.GetComponent<Collider>().enabled = false;
			}
			
			// The velocity lerp finishes after 0.5 seconds, e.g. goTime 0.25 gives the midpoint of
			// oldVel and newVel.
			goTime += Time.deltaTime * 2;
			
			//then move the controller
			controller.Move (new Vector3 (Mathf.Lerp (oldVel.x, newVel.x, goTime) * Time.deltaTime, newVel.y * Time.deltaTime, 0));
		}
		
		//If no ground, destroy it, it did something weird
		if (!Physics.Raycast (transform.position, -transform.up, out hit))
		{
			//if there is a bossbar, get rid of it
			if (bossBar != null)
			{
				if(Network.isServer == true)
				{
					bossBar.GetComponent<NetworkView> ().RPC ("deleteBar", RPCMode.AllBuffered);
				}else
				{
					Destroy (bossBar);
				}
			}
			//if there is a music object in the shop, make it stop the boss song
			if(Network.isServer == true || Network.isClient == true)
			{
				music.GetComponent<NetworkView> ().RPC("stopBossSong", RPCMode.AllBuffered);
			}else
			{
				music.SendMessage ("stopBossSong", SendMessageOptions.DontRequireReceiver);
			}

			Destroy (gameObject);
		}
	}
	
	[RPC]
	public virtual void networkTarget ()
	{
	}
	public virtual void OnTriggerStay (Collider other)
	{
		if (!isDazed)
		{
			//damaging
			if (other.tag == "Player" || other.tag == "invisible")
			{
				// One hit per second at most; resetDamage re-enables it.
				if (canDamage)
				{
					canDamage = false;
					
					if(Network.isServer == true || Network.isClient == true)
					{
						other.GetComponent<NetworkView> ().RPC ("networkDamage", RPCMode.AllBuffered, other.GetComponent<NetworkView> ().isMine, 1);
					}else
					{
						other.BroadcastMessage ("OnDamage", 1, SendMessageOptions.DontRequireReceiver);
					}
					
					//spawn blood at the middle of the two
					Vector3 point;
					// Blood appears at the midpoint between boss and player.
					point = (transform.position + other.transform.position) / 2;
					if(Network.isServer == true || Network.isClient == true)
					{
						Network.Instantiate (blood, point, Quaternion.Euler (0, 0, 0), 0);
					}else
					{
						Instantiate (blood, point, Quaternion.Euler (0, 0, 0));
					}
					StartCoroutine(resetDamage ());
				}
			}
		}
	}
	public virtual IEnumerator resetDamage ()
	{
		yield return new WaitForSeconds (1f);
		canDamage = true;
	}

	[RPC]
	public virtual void takeHealth (int amount)
	{
		//only take damage if its the right timing
		if (isDazed && canHurt)
		{
			canHurt = false;
			health -= amount;
			// A client has no bossBar: the host's updateHealth reaches its copy of the bar.
			if(Network.isServer == true)
			{
				bossBar.GetComponent<NetworkView> ().RPC ("updateHealth", RPCMode.AllBuffered, health);
			}else if(Network.isClient == false)
			{
				bossBar.BroadcastMessage ("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			}

			if (health <= 0)
			{
				//send a message to the achievement manager saying youve gotten the achievement
				PlayerPrefs.SetInt ("cobraDefeated", 1);
				GameObject achiever = GameObject.Find ("achievementManager");
				if (achiever != null)
				achiever.SendMessage ("checkBossesAchieve", SendMessageOptions.DontRequireReceiver);
				
				// Clients never run the death; the host does it and broadcasts the destroy.
				if(Network.isServer == false && Network.isClient == false)doDeath();
				else if(Network.isServer == true)doDeath();
				
			}
			
			
			//display effects
			StartCoroutine (materialChange());
			
			StartCoroutine (resetHurt());
		}
	}
	public virtual void doDeath ()
	{
		//play some kind of animation
		//give a reward drop (or one off of a list)
		
		if(Network.isServer == false && Network.isClient == false)Instantiate (deathAnimation, transform.position, Quaternion.Euler (0, 0, 0));
		
		else if(Network.isServer == true)Network.Instantiate (deathAnimation, transform.position, Quaternion.Euler (0, 0, 0), 0);
			
		if (reward.Length > 0)
		{
			for (int i = 0; i < reward.Length; i++)
			{
				// Each reward is flung with random horizontal speed -14 to 14 and upward speed 10 to 22.
				Vector3 force = new Vector3 (Random.Range (-14f, 14f), Random.Range (10f, 22f), 0);
				GameObject spawnedReward = null;
				
				if(Network.isServer == false && Network.isClient == false)spawnedReward = (GameObject)Instantiate (reward[i], transform.position, Quaternion.Euler (0, 0, 0));
				
				else if(Network.isServer == true)spawnedReward = (GameObject)Network.Instantiate (reward[i], transform.position, Quaternion.Euler (0, 0, 0), 0);
				
				if(spawnedReward != null && spawnedReward.GetComponent<Rigidbody> () != null)spawnedReward.GetComponent<Rigidbody> ().velocity = force;
			}
		}
		//if there is a bossbar, get rid of it
		
		if(Network.isServer == false && Network.isClient == false)
		{
			bossBar.BroadcastMessage ("deleteBar", SendMessageOptions.DontRequireReceiver);
			
			//if there is a music object in the shop, make it stop the boss song
			music.SendMessage ("stopBossSong", SendMessageOptions.DontRequireReceiver);
			
			Destroy (gameObject);
		}else
		{
			print ("bar should have been deleted");
			bossBar.GetComponent<NetworkView> ().RPC ("deleteBar", RPCMode.AllBuffered);
			music.GetComponent<NetworkView> ().RPC ("stopBossSong", RPCMode.AllBuffered);
			// Buffered so clients joining later also remove the boss.
			GetComponent<NetworkView> ().RPC ("doDestroy", RPCMode.AllBuffered);
		}
	}
	
	[RPC]
	public virtual void doDestroy ()
	{
		Destroy (gameObject);
	}
	
	public virtual IEnumerator resetHurt ()
	{
		yield return new WaitForSeconds (0.2f);
		canHurt = true;
	}
	
	public virtual IEnumerator materialChange ()
	{
		//save texture to variable before changing
		Texture lastTxtr1 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = hurtMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr1;
		yield return new WaitForSeconds (0.1f);
		//really could be the same, but just to be safe
		//save texture to variable before changing
		Texture lastTxtr2 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = origMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr2;
	}
	
	public virtual void newTarget (GameObject other)
	{
		// Only the first player found becomes the target, until a reset clears it.
		if (!target)
		{
			if (other.tag == "Player" || other.tag == "invisible")
			{
				//spawn a health bar, send it the bosses health
				if (bossBar == null)
				{
					
					if(Network.isServer == false && Network.isClient == false)
					{
						// Health bar sits at viewport-style coordinates near the top centre.
						bossBar = (GameObject)Instantiate (healthBar, new Vector3 (0.5f, 0.95f, 0), Quaternion.Euler (0, 0, 0));
						bossBar.BroadcastMessage ("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
						//if there is a music object in the shop, make it play the boss song
						music.SendMessage ("startBossSong", SendMessageOptions.DontRequireReceiver);
					}else if(Network.isServer == true)
					{
						bossBar = (GameObject)Network.Instantiate (healthBar, new Vector3 (0.5f, 0.95f, 0), Quaternion.Euler (0, 0, 0), 0);
						bossBar.GetComponent<NetworkView> ().RPC ("getBossHealth", RPCMode.AllBuffered, health);
						//if there is a music object in the shop, make it play the boss song
						music.GetComponent<NetworkView> ().RPC ("startBossSong", RPCMode.AllBuffered);
					}
				}
				target = other;
				isAggro = true;
				isWalking = true;
			}
		}
	}
	
	/// <summary>
	/// Daze lasts 4 seconds in total: 0.15 before the head becomes hittable and 3.85 while it is
	/// exposed.
	/// </summary>
	public virtual IEnumerator stalactiteHit ()
	{
		isDazed = true;
		if(hurtSound != null)GetComponent<AudioSource>().PlayOneShot (hurtSound);
		if(Network.isServer == true || Network.isClient == true)
		{
			GetComponent<NetworkView> ().RPC ("gotDazed", RPCMode.AllBuffered);
		}else
		{
			BroadcastMessage ("gotDazed", SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds (0.15f);
		GameObject cam = GameObject.Find ("001 - Camera"); 
		cam.BroadcastMessage ("startShaking", 0.5f, SendMessageOptions.DontRequireReceiver);
		starParticle.SetActive (true);
		headCollider.GetComponent<Collider>().enabled = true;
		// Head trigger is moved to the lowered head position while dazed and restored afterwards.
		headTrigger.transform.localPosition = new Vector3 (0.405f, -0.35f, 0);
		yield return new WaitForSeconds (3.85f);
		headCollider.GetComponent<Collider>().enabled = false;
		headTrigger.transform.localPosition = new Vector3 (0.055f, 0.24f, 0);
		starParticle.SetActive (false);
		isDazed = false;
		// Clearing both flags makes the walking logic pick a direction anew after the daze.
		goingLeft = false;
		goingRight = false;
	}
	
	[RPC]
	public virtual void networkHit (int amount)
	{
		//nothing just for messages
	}
	
	public virtual IEnumerator setupAttack ()
	{
		if (target)
		{
			isWalking = false;
			if (target.transform.position.x < transform.position.x)
			{
				goingLeft = true;
				goingRight = false;
			}
			else
			{
				goingRight = true;
				goingLeft = false;
			}
			
			if (goingLeft)
			{
				// Lunge starts at 12 units per second toward the target and eases back to the
				// current velocity.
				oldVel = new Vector3 (-12, newVel.y, 0);
				newVel = vel;
				goTime = 0;
			}
			if (goingRight)
			{
				oldVel = new Vector3 (12, newVel.y, 0);
				newVel = vel;
				goTime = 0;
			}
			
			if(Network.isServer == true || Network.isClient == true)
			{
				GetComponent<NetworkView> ().RPC ("doAttack", RPCMode.AllBuffered);
			}else
			{
				BroadcastMessage ("doAttack", SendMessageOptions.DontRequireReceiver);
			}
			
			
			isAttacking = true;
			isWalking = false;
			// The bite collider is live for 0.25 seconds, then there is a 1.25 second recovery
			// before walking resumes.
			bite.GetComponent<Collider>().enabled = true;

			yield return new WaitForSeconds (0.25f);

			bite.GetComponent<Collider>().enabled = false;
			oldVel = vel;
			newVel = new Vector3 (0, newVel.y, 0);
			goTime = 0;

			yield return new WaitForSeconds (1.25f);
			
			isWalking = true;
			isAttacking = false;
			goingLeft = false;
			goingRight = false;
		}
	}
}
