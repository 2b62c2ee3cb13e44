using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class turtleBossBehavior : MonoBehaviour {
	public int health = 40;
	public float speed = 6;
	public GameObject bite;
	public GameObject blood;
	public Material hurtMaterial;
	public GameObject deathAnimation;
	public GameObject healthBar;
	public GameObject reward;
	CharacterController controller;
	GameObject target;
	Material origMaterial;
	bool isAggro;
	Vector3 vel;
	Vector3 oldVel;
	float goTime;
	float origX;
	bool isWalking;
	bool isHiding;
	bool isAttacking;
	bool goingLeft;
	bool goingRight;
	bool canDamage = true;
	GameObject bossBar;
	RaycastHit hit;
	int origHealth;
	GameObject music;

	// Use this for initialization
	void Start () {
		origHealth = health;
        // Stores the scale magnitude so facing can be set by sign alone; a prefab mirrored with
        // negative x would otherwise flip the wrong way.
        origX = this.transform.localScale.x;
        if (origX < 0) 
        { 
            origX *= -1; 
        }

		origMaterial = this.GetComponent<Renderer>().material;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		music = GameObject.Find("Music");
	}

	// Update is called once per frame
	void Update () {
		Vector3 pos = this.transform.position;
		// Pins the boss to the z = 0 plane every frame, since collisions could push the controller
		// off the 2D play line.
		pos.z = 0;
		this.transform.position = pos;

		if(!controller.isGrounded)
		{
			vel.y -= 50 * Time.deltaTime;
		}else{
			// A small constant downward speed while grounded keeps isGrounded true on the next
			// Move instead of flickering.
			vel.y = -3;
		}

		//flip the players sprite depending on which way they are moving
		if(controller.velocity.x < 0)
		{
         	Vector3 s = transform.localScale;
			s.x = -origX;
			this.transform.localScale = s;
        }

        if(controller.velocity.x > 0)
        {
           	Vector3 s = transform.localScale;
			s.x = origX;
			this.transform.localScale = s;
        }

		//always stop while turtle is hiding
		if(isHiding)
		{
			// Clearing oldVel as well as vel matters because the Lerp below blends from oldVel and
			// would otherwise keep sliding.
			vel = new Vector3(0,0,0);
			oldVel = new Vector3(0,0,0);
		}

		//if being aggressive towards player
		if(isAggro)
		{
			//get distance from the player
			float dist = (target.transform.position.x - this.transform.position.x);

			if(dist < 0)
			{
				dist *= -1;
			}

			//only move when actually walking, not attacking or hiding
			if(isWalking)
			{
				//go towards the player, only once to save lag
				if(target.transform.position.x < this.transform.position.x)
				{
					// Speed and blend restart only on a change of direction, so the Lerp ramp is
					// not reset every frame.
					if(!goingLeft)
					{
						goingLeft = true;
						goingRight = false;
						vel.x = -speed;

						oldVel = controller.velocity;
						goTime = 0;
					}
					
				}else{

					if(!goingRight)
					{
						goingRight = true;
						goingLeft = false;
						vel.x = speed;

						oldVel = controller.velocity;
						goTime = 0;
					}
				}

				//stop near the player
				if(dist < 4.5)
				{
					// Setting both flags blocks the two direction branches above, so the turtle
					// stays still; goTime of 0.5 starts the ramp partway.
					goingLeft = true;
					goingRight = true;
					vel.x = 0;

					oldVel = controller.velocity;
					goTime = 0.5f;
				}

				//make sure we setup our raycasts ever since we just got close to the player
				if(dist > 4.5 && goingLeft && goingRight)
				{
					// Once the player moves beyond 4.5 units, both flags are cleared so the
					// direction branch picks a side again.
					goingLeft = false;
					goingRight = false;
				}

				//if we are out of their site, get rid of player
				if(dist > 60)
				{
					//reset raycasting
					goingLeft = false;
					goingRight = false;

					//stop being agressive and drop player
					isAggro = false;
					// With target null, OnTriggerEnter and setupAttack do nothing until newTarget
					// is called again.
					target = null;

					//stop other potential actions
					isAttacking = false;
					isHiding = false;

					//reset health
					health = origHealth;

					//get rid of health bar
					if(bossBar != null)
					{
						Destroy(bossBar);
					}

					music.SendMessage("stopBossSong",SendMessageOptions.DontRequireReceiver);
				}
			}
		}


		//always move turtle
		goTime += Time.deltaTime * 2;
		// goTime grows by 2 per second, so the horizontal speed reaches vel.x within 0.5 seconds;
		// Lerp clamps it to vel.x after that.
		controller.Move (new Vector3(
            Mathf.Lerp(oldVel.x, vel.x, goTime) * Time.deltaTime, vel.y * Time.deltaTime,0));

		//ground check if we are too far from the map, destroy ourselves
		if(!Physics.Raycast(this.transform.position,-this.transform.up,out hit))
        {
			// No ground below in any direction means the boss left the map, so the bar and music
			// are cleaned up before it destroys itself.
			if(bossBar != null)
			{
				Destroy(bossBar);
			}
			music.SendMessage("stopBossSong",SendMessageOptions.DontRequireReceiver);
			Destroy(this.gameObject);
			return;
		}
	}

	//setup our attack when something enters our trigger
	void OnTriggerEnter(Collider other)
	{
		//get direction that to charge at player
		if(!isHiding && !isAttacking && target != null)
		{
			// Only a boss with a target that is not already hiding or attacking starts a bite, so
			// overlapping attacks cannot stack.
			StartCoroutine(setupAttack());
		}
	}

	//damage the player while they touch us
	void OnTriggerStay(Collider other)
	{
		if(other.tag == "Player" || other.tag == "invisible")
		{
			if(canDamage)
			{
				// Contact damage is capped at one hit per 0.5 seconds, which resetDamage restores.
				canDamage = false;

				other.BroadcastMessage("OnDamage",1,SendMessageOptions.DontRequireReceiver);

		 		Vector3 center;
				center = (this.transform.position + other.transform.position)/2;
				Instantiate(blood,center,Quaternion.Euler(0,0,0));
				StartCoroutine(resetDamage());
			}
			
		}
	}

	IEnumerator resetDamage()
	{
		yield return new WaitForSeconds(0.5f);
		canDamage = true;
	}

	[RPC]
	IEnumerator takeHealth(int amount)
	{
		//only remove health if not hiding
		if(!isHiding)
		{
			health = health - amount;

			// bossBar is set only in newTarget, so damage must not arrive before a target has been
			// assigned.
			bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);

			if(health <= 0)
			{
				PlayerPrefs.SetInt("turtleDefeated",1);

				//if dead tell achievement manager we did and get rid of boss
				GameObject achieve = GameObject.Find("achievementManager");
				if(achieve != null)
				achieve.SendMessage("checkBossesAchieve",SendMessageOptions.DontRequireReceiver);

				//get rid of health bar
				bossBar.BroadcastMessage("deleteBar", SendMessageOptions.DontRequireReceiver);

				//make boss go through death animation and give us a reward
				Instantiate(deathAnimation,this.transform.position,Quaternion.Euler(0,0,0));
				Instantiate(reward,this.transform.position,Quaternion.Euler(0,0,0));

				music.SendMessage("stopBossSong",SendMessageOptions.DontRequireReceiver);

				// Destroy takes effect at the end of the frame, so the hurt flash and hide steps
				// below still begin on this call.
				Destroy(this.gameObject);
			}

			StartCoroutine(materialChange());
			// While isHiding is true, further takeHealth calls deal no damage, giving 1.7 seconds
			// without harm.
			this.BroadcastMessage("doHide",SendMessageOptions.DontRequireReceiver);

			isHiding = true;

			//we cant do anything while hiding
			isWalking = false;
			isAttacking = false;

			//we cant move while hiding
			oldVel = new Vector3(0,0,0);
			vel = new Vector3(0,0,0);

			yield return new WaitForSeconds(1.7f);

			//after hiding duration finish, turtle is back on business!
			isWalking = true;
			isHiding = false;

			// Attacks right away after hiding, provided the target is still set.
			StartCoroutine(setupAttack());
		}
	}

	IEnumerator materialChange()
	{
		GetComponent<Renderer>().material = hurtMaterial;
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material = origMaterial;
	}


	//new target, only once
	void newTarget(GameObject other)
	{
		if(other != target)
		{
			target = other;

			//setup healthbar only once
			if(bossBar == null)
			{
				// A single bar is shared across retargets; it is created only when none exists.
				bossBar = (GameObject)Instantiate(healthBar,new Vector3(0.5f,0.95f,0),Quaternion.Euler(0,0,0));
				bossBar.BroadcastMessage("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
				music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
			}

			//start moving to the player
			isAggro = true;
			isWalking = true;
		}
	}

	//prepare to the player ourselves by looking at the target once
	IEnumerator setupAttack()
	{
		//make sure we are both not hiding or attacking, or have a target
		if(target != null && !isHiding && !isAttacking)
		{
			if(target.transform.position.x < this.transform.position.x)
			{
				goingLeft = true;
				goingRight = false;

			}else{
				goingRight = true;
				goingLeft = false;
			}

			if(goingLeft)
			{
				// The roles are swapped here: oldVel becomes a 12 unit lunge and vel the current
				// velocity, so the Lerp starts at the lunge speed and slows back down.
				oldVel = new Vector3(-12,vel.y,0);
				vel = controller.velocity;
				goTime = 0;
			}

			if(goingRight)
			{
				oldVel = new Vector3(12,vel.y,0);
				vel = controller.velocity;
				goTime = 0;
			}

			//setup our own attack
			this.BroadcastMessage("doAttack",SendMessageOptions.DontRequireReceiver);
			isAttacking = true;
			isWalking = false;

			//turn our bite collider on for a short period of time so player can get hit
			bite.GetComponent<Collider>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			bite.GetComponent<Collider>().enabled = false;

			//after a word, continue steam-rollin'
			yield return new WaitForSeconds(0.75f);
			isWalking = true;
			isAttacking = false;
			goingLeft = false;
			goingRight = false;
		}
	}
}
