using UnityEngine;
using System.Collections;

[System.Serializable]
public class wolverineBehavior : MonoBehaviour {
	public int health = 40;
	public float speed = 6.0f;
	public GameObject bite;
	public GameObject blood;
	public Material hurtMaterial;
	public GameObject deathAnimation;
	public GameObject healthBar;
	public AudioClip attackSound;
	public AudioClip hurtSound;
	public GameObject[] reward;
	
	private CharacterController controller;
	private GameObject target;
	private Material origMaterial;
	
	//Movement
	private bool isAggro = false;
	private Vector3 newVel;
	private Vector3 oldVel;
	/// <summary>
	/// Lerp factor between oldVel.x and newVel.x; 0 means moving at oldVel, 1 or more means fully
	/// at newVel.
	/// </summary>
	private float goTime = 0;
	/// <summary>
	/// Always stored positive so facing can be set by sign alone.
	/// </summary>
	private float origX;
	
	private bool isWalking = false;
	private bool isAttacking = false;
	private bool goingLeft = false;
	private bool goingRight = false;
	private bool canDamage = true;
	private bool canHurt = true;
	private GameObject bossBar;
	private float transSpeed = 0.75f;
	private bool isStomping = false;
	private bool canAttack = false;
	private float attackCounter = 0.0f;
	private bool canControl = true;
	private int origHealth;
	private RaycastHit hit;
	private GameObject music;
	private objectNetUpdate syncScript;
	private Vector3 vel;
	private bool checkGrounded;
	
	// Use this for initialization
	void Start () {
		// Kept so health can be restored when the player escapes.
		origHealth = health; 
		origX = transform.localScale.x;
		
		if(origX < 0)
		origX = origX * -1;
		
		origMaterial = GetComponent<Renderer>().material;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		music = GameObject.Find("Music");
		syncScript = (objectNetUpdate) GetComponent(typeof(objectNetUpdate));
	}
	
	// Update is called once per frame
	void Update () {
		float targetMagnitude = 0;
		
		// The owner reads its own controller; remote copies read velocity and grounding from the
		// sync script instead.
		if(Network.isClient || Network.isServer)
		{
		if(GetComponent<NetworkView>().isMine)
		{vel = controller.velocity; checkGrounded = controller.isGrounded;}
		else
		{vel = syncScript.checkVelocity(); checkGrounded = syncScript.checkGround();}
		}
		else
		{vel = controller.velocity; checkGrounded = controller.isGrounded;}
		
	
	    // Pins the boss to the z = 0 plane so the controller never drifts in depth.
	    var position = transform.position;position.z = 0;transform.position = position;
		
		// Zero x velocity leaves facing unchanged, so the boss keeps its last direction when
		// stopped.
		if(vel.x<0)
		{
			Vector3 scale = transform.localScale;
			scale.x = -origX;
			transform.localScale = scale;
		}
		
		if(vel.x>0)
		{
			Vector3 scale = transform.localScale;
			scale.x = origX;
			transform.localScale = scale;
		}
		
		// True in single player or on the server; clients skip movement and attack logic entirely.
		if(!Network.isServer && !Network.isClient || Network.isServer)
		{
			//Basic Movement
			if(!controller.isGrounded)
			newVel.y -= 50 * Time.deltaTime;
			else
			newVel.y = -3.0f;
			
			if(isAggro && target!=null && canControl)
			{
				attackCounter = attackCounter + Time.deltaTime;
				
				// One attack chance every 3 seconds; it is only spent when the player is within 12
				// units and no attack is running.
				if(attackCounter>3.0f)
				{
				canAttack = true;
				attackCounter = 0.0f;
				}
			
				targetMagnitude = target.transform.position.x-transform.position.x;
				
				if(targetMagnitude<0)
				targetMagnitude = targetMagnitude * -1;
			
				if(isWalking == true)
				{
					//Change direction depending on where the player is sitting.
					if(target.transform.position.x < transform.position.x)
					{
						// Direction changes only when it flips, so goTime is not reset every frame
						// and the lerp can run its course.
						if(goingLeft == false)
						{
						goingLeft = true;
						goingRight = false;
						newVel.x = -speed;
						oldVel = vel;
						goTime = 0;
						}
					}
					else
					{
						if(goingRight == false)
						{
						goingRight = true;
						goingLeft = false;
						newVel.x = speed;
						oldVel = vel;
						goTime = 0;
						}
					}
					//Attack time!
					if(targetMagnitude < 12 && isAttacking == false && canAttack == true)
					{
						canAttack = false;
						isAttacking = true;
						
						// Integer Random.Range excludes the upper bound, so this picks 0 (dash) or
						// 1 (stomp) evenly.
						var attackType = Random.Range(0,2);
										
						if(attackSound != null)
						GetComponent<AudioSource>().PlayOneShot(attackSound);
						
						if(attackType==0)
						{
							StartCoroutine(setupDash());
						}
						if(attackType==1)
						{
							StartCoroutine(setupStomp());
						}
					}
					
					//After the player escapes, reset several variables
					if(targetMagnitude > 60)
					{
						goingLeft = false;
						goingRight = false;
						isAggro = false;
						target = null;
						isAttacking = false;
						isStomping = false;
						health = origHealth;
						
						if(bossBar!=null)
						{
						if(Network.isServer)
						{
						bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
						music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
						}
						else if(!Network.isClient)
						{
						music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
						Destroy(bossBar);
						}
						}
					}
				}
			}
			//If no target is available, don't do damage.
			else
			{
				if(bite!=null)
				bite.GetComponent<Collider>().enabled = false;
			}
				
			//Move depending on time (for leaping)
			goTime += Time.deltaTime * transSpeed;
			controller.Move(new Vector3(Mathf.Lerp(oldVel.x,newVel.x,goTime)*Time.deltaTime,newVel.y*Time.deltaTime,0));
			
			//Perform the stomp
			if(isStomping == true)
			{
				// targetMagnitude is only measured while aggro with a target, so the target is
				// checked too; the slam triggers only when the player is almost directly below.
				if(target != null && targetMagnitude < 0.5f)
				if(target.transform.position.y < transform.position.y)
				StartCoroutine(stomp());
			
				//If grounded, stop moving and shake the screen
				if(controller.isGrounded == true)
				{
				isStomping = false;
				
				GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
				
				if(Network.isServer)
				cam.GetComponent<NetworkView>().RPC("startShaking", RPCMode.All, 0.5f);
				else if(!Network.isClient)
				cam.BroadcastMessage("startShaking",0.5f,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		//Died somehow, despawn
		if(Physics.Raycast(transform.position, -transform.up, out hit))
		return;
		else
		{
		if(bossBar!=null)
		{
		if(Network.isServer)
		{
		bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
		music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
		}
		else
		{
		music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
		Destroy(bossBar);
		}
		}
		
		Destroy(gameObject);
		return;
		}
	}
	
	[RPC]
	void networkTarget()
	{
	}
	
	//Do damage to the player if they stay near the wolverine
	void OnTriggerStay (Collider other) {
		if(other.tag == "Player" || other.tag == "invisible")
		{
		// Contact damage fires at most once per second; resetDamage clears the flag.
		if(canDamage == true)
		{
			canDamage = false;
			//If they're not stomping on the player, just do a basic damage on contact
			if(!isStomping)
			{
				if(Network.isServer)
				other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All, other.GetComponent<NetworkView>().isMine, 1);
				else if(!Network.isClient)
				other.BroadcastMessage("OnDamage", 1, SendMessageOptions.DontRequireReceiver);
			}
			else	//Stomps do a lot more.
			{
				if(Network.isServer)
				other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All, other.GetComponent<NetworkView>().isMine, 3);
				else if(!Network.isClient)
				other.BroadcastMessage("OnDamage", 3, SendMessageOptions.DontRequireReceiver);
			}
			
			//If we're attacking, knock the player away from us
			if(isAttacking == true)
			{
				if(other.transform.position.x < transform.position.x)
				{
					if(Network.isServer)
					other.GetComponent<NetworkView>().RPC("networkKnockLeft", RPCMode.All, other.GetComponent<NetworkView>().isMine);
					else if(!Network.isClient)
					other.SendMessage ("knockbackLeft", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					if(Network.isServer)
					other.GetComponent<NetworkView>().RPC("networkKnockRight", RPCMode.All, other.GetComponent<NetworkView>().isMine);
					else if(!Network.isClient)
					other.SendMessage ("knockbackRight", SendMessageOptions.DontRequireReceiver);
				}
				
				//Stop the wolverine dead in his tracks
				oldVel = new Vector3(vel.x/2,vel.y,0);
				newVel = new Vector3(0,newVel.y,0);
				goTime = 0.5f;
			}
			
			//Do blood particles.
			Vector3 hitPoint;
			// Blood appears midway between the boss and the player.
			hitPoint = (transform.position + other.transform.position) / 2;
	
			
			Instantiate(blood, hitPoint, Quaternion.Euler(0,0,0));
			StartCoroutine(resetDamage());
		}
		}		
	}
	
	//Do damage every second the player is detected in the trigger area
	IEnumerator resetDamage () {
		yield return new WaitForSeconds(1);
		canDamage = true;
	}
	
	[RPC]
	void networkHit(int amount)
	{
	gotHit(amount);
	}
	
	[RPC]
	void networkDamage(bool mine, int amount)
	{
	}
	
	void gotHit(int amount)
	{
		//If we're not inv cooldown, take damage.
		if(canHurt == true)
		{
		//Play a certain sound
		if(hurtSound != null)
		GetComponent<AudioSource>().PlayOneShot(hurtSound);
		
		canHurt = false;
		// Every hit removes exactly one health point, whatever amount is passed in.
		health--;
		
		//Update the boss health bar
		if(Network.isServer)
		bossBar.GetComponent<NetworkView>().RPC("updateHealth", RPCMode.All, health);
		else if(!Network.isClient)
		bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			
		//If the boss's dead...
		if(health <= 0)
		{
			//Set a PlayerPrefs bool for achievements!
			PlayerPrefs.SetInt("wolverineDefeated", 1);
			
			//Let the achievement manager check the boss achievements.
			GameObject theAchieveManager = GameObject.Find("achievementManager");
			// Find returns null if no achievement manager exists in the scene; then no check is made.
			if(theAchieveManager != null)
			theAchieveManager.SendMessage("checkBossesAchieve", SendMessageOptions.DontRequireReceiver);
			
			// In a networked game only the server starts the death, which then runs on every peer
			// through the RPC.
			if(!Network.isServer && !Network.isClient)
			doDeath();
			else if(Network.isServer)
			GetComponent<NetworkView>().RPC("doDeath", RPCMode.All);
		}
		
		//Flash red and do invincibility cooldown
		StartCoroutine(materialChange());
		// The 0.2 second cooldown caps damage at about five hits per second.
		StartCoroutine(resetHurt());
		}
	}
	
	//Same as normal, but takes the given amount of damage.
	[RPC]
	void thornsHit(int amount)
	{
		// Shares the cooldown with gotHit, so thorn damage and normal hits cannot both land within
		// 0.2 seconds.
		if(canHurt == true)
	{
		canHurt = false;
		health -= amount;
		
		if(Network.isServer)
		bossBar.GetComponent<NetworkView>().RPC("updateHealth", RPCMode.All, health);
		else if(!Network.isClient)
		bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
	
		
		if(health <= 0)
		{
			PlayerPrefs.SetInt("wolverineDefeated", 1);
			GameObject.Find("achievementManager")?.SendMessage("checkBossesAchieve", SendMessageOptions.DontRequireReceiver);
			
			if(!Network.isServer && !Network.isClient)
			doDeath();
			else if(Network.isServer)
			GetComponent<NetworkView>().RPC("doDeath", RPCMode.All);
		}
		
		StartCoroutine(materialChange());
		StartCoroutine(resetHurt());
	}
	}
	
	//When the boss dies, spawn some rewards.
	[RPC]
	void doDeath()
	{
	Instantiate(deathAnimation,transform.position, Quaternion.Euler(0,0,0));
	
	//Spawn a few rewards
	if(reward.Length>0)
	{
		// Each reward is launched with a random upward velocity, x in -14..14 and y in 10..22.
		for(var i=0;i<reward.Length;i++)
		{
			var launchVelocity = new Vector3(Random.Range(-14.0f,14.0f),Random.Range(10.0f,22.0f),0);
			
			GameObject spawnedReward = null;
			
			// Clients spawn nothing themselves; rewards spawned by the server with
			// Network.Instantiate reach them.
			if(!Network.isServer && !Network.isClient)
				spawnedReward = (GameObject)Instantiate(reward[i], transform.position, Quaternion.Euler(0,0,0));
			else if(Network.isServer)
				spawnedReward = (GameObject)Network.Instantiate(reward[i], transform.position, Quaternion.Euler(0,0,0),0);
			
			if(spawnedReward != null && spawnedReward.transform.GetComponent("Rigidbody" ) != null)
				(spawnedReward.transform.GetComponent("Rigidbody" ) as Rigidbody).velocity = launchVelocity;
		}
	}
	
	//Time to die.
	if(!Network.isServer && !Network.isClient)
	{
	bossBar.BroadcastMessage("deleteBar", SendMessageOptions.DontRequireReceiver);
	music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
	}
	else if(Network.isServer)
	{
	bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
	music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
	}
	
	Destroy(gameObject);
	}	
	
	//After a certain amount of time, don't have invincibilty frames.
	IEnumerator resetHurt () {
		yield return new WaitForSeconds(0.2f);
		canHurt = true;
	}
	
	//Briefly swap to the hurt material to indicate damage.
	IEnumerator materialChange () {
		// The hurt material takes over the current texture so only the tint changes, and the
		// texture is carried back when the original is restored.
		Texture lastTxtr = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = hurtMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr;
		yield return new WaitForSeconds(0.1f);
		Texture lastTxtr2 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = origMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr2;
	}		
	
	//Focus on a new target when we are in the attack range trigger, and spawn a boss health bar.
	void newTarget (GameObject other) {
		// Fires only for a new target, so the bar and music start once per engagement.
		if(other!=target)
		{
		if(other.tag == "Player" || other.tag == "invisible")
		{
			//Spawn the health bar
			if(bossBar == null)
			{
			if(!Network.isServer && !Network.isClient)
			{
			// Spawned at viewport-style coordinates near the top centre of the screen.
			bossBar = (GameObject)Instantiate(healthBar, new Vector3(0.5f,0.95f,0), Quaternion.Euler(0,0,0));
			bossBar.BroadcastMessage("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
			music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
			}
			else if(Network.isServer)
			{
			bossBar = (GameObject)Network.Instantiate(healthBar, new Vector3(0.5f,0.95f,0), Quaternion.Euler(0,0,0),0);
			bossBar.GetComponent<NetworkView>().RPC("getBossHealth", RPCMode.All, health);
			music.GetComponent<NetworkView>().RPC("startBossSong", RPCMode.All);
			}
			}
			
			//Focus the target
			target = other;
			isAggro = true;
			isWalking = true;
		}
		}
	}
	
	//Setup the wolverine dash attack
	IEnumerator setupDash () {
		if(target!=null)
		{
		isWalking = false;
		
		if(target.transform.position.x < transform.position.x)
		{
			goingLeft = true;
			goingRight = false;
		}
		else
		{
			goingRight = true;
			goingLeft = false;
		}
			
		if(goingLeft == true)
		{
			newVel.y = 6; 
			// Dash: starts at 2.25 times walking speed with a small hop and decelerates to zero as
			// goTime rises.
			oldVel = new Vector3(-speed*2.25f,newVel.y,0);
			newVel = new Vector3(0,newVel.y,0);
			goTime = 0;
		}
		if(goingRight == true)	
		{
			newVel.y = 6; 
			oldVel = new Vector3(speed*2.25f,newVel.y,0);
			newVel = new Vector3(0,newVel.y,0);
			goTime = 0;
		}
		
		if(Network.isServer)
		GetComponent<NetworkView>().RPC("doDash", RPCMode.All);
		else if(!Network.isClient)
		BroadcastMessage("doDash", SendMessageOptions.DontRequireReceiver);
		
		isAttacking = true;
		isWalking = false;
		if(bite!=null)
		bite.GetComponent<Collider>().enabled = true;
		transSpeed = 0.75f;
		
		// The bite collider is live only for the first 0.25 seconds of the dash.
		yield return new WaitForSeconds(0.25f);
		
		if(bite!=null)
		bite.GetComponent<Collider>().enabled = false;
		
		yield return new WaitForSeconds(0.75f);
		// Total dash lasts 1.75 seconds before walking resumes.
		oldVel = vel;
		newVel = new Vector3(0,newVel.y,0);
		goTime = 0;
		
		
		yield return new WaitForSeconds(0.75f);
		
		isWalking = true;
		isAttacking = false;
		goingLeft = false;
		goingRight = false;
		}
	}
	
	//Setup wolverine stomp attack
	IEnumerator setupStomp () {
		// Stomps do not count as attacks here, so contact during a stomp hits hard but causes no
		// knockback.
		isAttacking = false;
		
		if(target!=null)
		{
		isWalking = false;
		
		if(target.transform.position.x < transform.position.x)
		{
			goingLeft = true;
			goingRight = false;
		}
		else
		{
			goingRight = true;
			goingLeft = false;
		}
		
		if(goingLeft == true)
		{
			newVel.y = 30;  
			oldVel = new Vector3(-speed*2,newVel.y,0);
			newVel = new Vector3(0,newVel.y,0);
			goTime = 0;
		}
		if(goingRight == true)
		{
			newVel.y = 30; 
			oldVel = new Vector3(speed*2,newVel.y,0);
			newVel = new Vector3(0,newVel.y,0);
			goTime = 0;
		}
		
		if(Network.isServer)
		GetComponent<NetworkView>().RPC("doStomp", RPCMode.All);
		else if(!Network.isClient)
		BroadcastMessage("doStomp", SendMessageOptions.DontRequireReceiver);
		
		isStomping = true;
		isWalking = false;
		// With transSpeed at 0 goTime stays 0, so horizontal speed holds at twice walking speed
		// for the whole second.
		transSpeed = 0.0f; //Stop in midair, no altercations with angles of the jump.
		
		yield return new WaitForSeconds(1);
		
		transSpeed = 0.75f;
		oldVel = vel;
		newVel = new Vector3(0,newVel.y,0);
		goTime = 0;
		
		yield return new WaitForSeconds(0.75f);
		
		isWalking = true;
		isStomping = false;
		goingLeft = false;
		goingRight = false;
		}
	}
	
	//Stomp the crap out of the player.
	IEnumerator stomp () {
		oldVel = new Vector3(0,0,0);
		newVel = new Vector3(0,0,0);
		yield return new WaitForSeconds(0.1f);
		// goTime 1 applies the downward velocity at once, but Update's gravity step overwrites
		// newVel.y each frame.
		newVel = new Vector3(0,-30,0);
		goTime = 1.0f;
	}
	
	//The wolverine is knocked left and regains control after a short delay.
	IEnumerator knockbackLeft () {
		canControl = false;
		isStomping = false;
		isAttacking = false;
		
		newVel.y = 6; 
		oldVel = new Vector3(-10,newVel.y,0);
		newVel = new Vector3(0,newVel.y,0);
		goTime = 0;
		
		yield return new WaitForSeconds(0.75f);
		
		// Only the left knockback raises transSpeed to 4, so the next horizontal blend finishes in
		// a quarter second.
		transSpeed = 4.0f;
		canControl = true;
	}
	
	//The wolverine is knocked right and regains control after a short delay.
	IEnumerator knockbackRight () {
		canControl = false;
		isStomping = false;
		isAttacking = false;

		newVel.y = 6; 
		oldVel = new Vector3(10,newVel.y,0);
		newVel = new Vector3(0,newVel.y,0);
		goTime = 0;
		
		yield return new WaitForSeconds(0.75f);
		
		canControl = true;
	}
}
