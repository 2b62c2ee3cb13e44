/*
 * Runs a fish that idles with random drifts until newTarget hands it a player, then chases it in
 * the water and lunges when close. Every branch sets a target velocity vel and a starting velocity
 * oldVel and zeroes goTime. The Move at the end of Update blends between them at transSpeed.
 * Triggers on an object named underwater switch between swimming and falling under gravity, and
 * broadcast canSwim or cantSwim to the animator.
 */
using UnityEngine;
using System.Collections;

public class piranhaBehavior : MonoBehaviour
{
	public float speed = 5;
	public bool horizontalAttack = false;
	public float attackSpeed = 10;
	public float transSpeed = 2;
	public bool isFriendly = false;
	private GameObject target;
	private CharacterController controller;
	private bool isAggro = false;
	private bool inWater = false;
	private Vector3 vel;
	private Vector3 oldVel;
	private bool goingUp = false;
	private bool goingDown = false;
	private bool goingLeft = false;
	private bool goingRight = false;
	private bool isAttacking = false;
	private float attackCounter = 0;
	private float goTime = 0;
	private float origX;
	private float origTrans = 0;
	private RaycastHit hit;
	private float idleCounter = 1;
	private Vector3 idleDir;

	public virtual void Start () {
		controller = (CharacterController)GetComponent (typeof(CharacterController));
		origX = transform.localScale.x;
		// origTrans, between 2 and 3.5, is the normal blend rate that doAttack and water entry
		// restore.
		origTrans = Random.Range(2f, 3.5f);
		speed = Random.Range(speed - 1, speed + 1);
		if(isFriendly)
			transform.tag = "Friendly";
	}

	public virtual void Update () {
		if (Physics.Raycast (transform.position, -transform.up, out hit))
	    {
	    }
	    else
	    {
	        Destroy (gameObject);
	    }
	    // Gravity
	    if(!inWater)
	    	vel.y -= 50 * Time.deltaTime;
	  
	    // Fish Direction
	    if(controller.velocity.x < 0)
	    {
	    	Vector3 scale = transform.localScale;
	    	scale.x = -origX;
	    	transform.localScale = scale;
	    }
	    if(controller.velocity.x > 0)
	    {
	    	Vector3 scale = transform.localScale;
	    	scale.x = origX;
	    	transform.localScale = scale;
	    }
	    
		// Swimming behavior
	    if(isAggro)
	    {
	    	// Go through this one time when the player comes into the sphere
	    	if(!isAttacking && inWater)
	    	{		
	    		// The direction flags make vel change only when the target crosses to the other
	    		// side, so the blend is not restarted each frame.
	    		if(target.transform.position.x < transform.position.x && !goingLeft)
	    		{
	    			goingLeft = true;
	    			goingRight = false;
	    			vel = new Vector3(-speed, vel.y, 0);
	    			oldVel = controller.velocity;
	    			goTime = 0;
	    		}
	    		if(target.transform.position.x > transform.position.x && !goingRight)
	    		{
	    			goingLeft = false;
	    			goingRight = true;
	    			vel = new Vector3(speed, vel.y, 0);
	    			oldVel = controller.velocity;
	    			goTime = 0;
	    		}
	    		if(inWater)
	    		{
	    			if(target.transform.position.y > transform.position.y && !goingUp)
		    		{
		    			goingUp = true;
		    			goingDown = false;
		    			// Vertical chase speed is two thirds of speed; speed 6 gives 4.
		    			vel = new Vector3(vel.x, speed / 3 * 2, 0);
		    			oldVel = controller.velocity;
		    			goTime = 0;
		    		}
		    		if(target.transform.position.y < transform.position.y && !goingDown)
		    		{
		    			goingUp = false;
		    			goingDown = true;
		    			vel = new Vector3(vel.x, -(speed / 3) * 2, 0);
		    			oldVel = controller.velocity;
		    			goTime = 0;
		    		}
		    	}
			}
	    	// If the player isn't up high, do an attack
	    	float dist = Vector3.Distance(target.transform.position, transform.position);
	    	attackCounter += Time.deltaTime;
	    	// A lunge needs the target within 5 units and no more than 1 unit below, the fish in
	    	// water, and over 1.5 s since the last lunge.
	    	if(dist < 5 && target.transform.position.y > transform.position.y - 1 && inWater && attackCounter > 1.5f)
	    	{
	    		isAttacking = true;
	    		StartCoroutine(doAttack());
	    		attackCounter = 0;
	    	}
	    } else {
	    	// If the fish is not aggroed, idle around
	    	
	    	idleCounter -= Time.deltaTime;
	    	// Every 1 to 3 s the fish picks a new drift of up to 3 units per second sideways and 1
	    	// vertically.
	    	if(idleCounter <= 0)
	    	{
	    		oldVel = controller.velocity;
	    		vel = new Vector3(Random.Range(-3.0f, 3.0f), Random.Range(-1f, 1.0f), 0);
	    		idleCounter = Random.Range(1f, 3.0f);
	    	}
	    }
	    // Do movement
	    goTime += Time.deltaTime * transSpeed;
	    // In water both axes blend, reaching vel once goTime hits 1; out of it only x blends, and
	    // vel.y, fed by gravity, applies directly.
	    if(inWater) 
	    	controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));
	    else
	    	controller.Move(new Vector3(Mathf.Lerp(oldVel.x * Time.deltaTime, vel.x * Time.deltaTime, goTime), vel.y * Time.deltaTime, 0));
	}

	public virtual IEnumerator doAttack () {
		Vector3 dir;
		if(!horizontalAttack)
			dir = (target.transform.position - transform.position).normalized * (attackSpeed - 1);
		else
		{
			if(target.transform.position.x > transform.position.x)
				dir = new Vector3(attackSpeed, 0, 0);
			else
				dir = new Vector3(-attackSpeed, 0, 0);
		}
		// The lunge runs the blend backwards, starting at the attack velocity and easing to zero.
		// Dividing transSpeed by 3 stretches this: origTrans 3 gives transSpeed 1, a full second.
		oldVel = dir;
		vel = new Vector3(0, 0, 0);
		goTime = 0;
		transSpeed = origTrans / 3;
		BroadcastMessage("doingAttack", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.0f);	
		isAttacking = false;
		transSpeed = origTrans;
	}

	[RPC]

	public virtual void networkTarget () {
		newTarget(GameObject.Find("Player-new(Clone)"));	
	}

	public virtual void newTarget (GameObject other) {
		if(!isFriendly)
		{
			// Friendly fish never take a target; objects tagged invisible are chased like the
			// player.
			if(other.tag == "invisible" || other.tag == "Player")
			{
				target = other;
				isAggro = true;
				BroadcastMessage("startAggro", other);
			}		
		}
	}

	public virtual void OnTriggerEnter (Collider other) {
		if(other.name == "underwater")
		{
			inWater = true;
			// Entering the water uses the current horizontal speed and a downward 5 as the start
			// of the blend, easing to a stop, and cancels any lunge.
			oldVel = new Vector3(controller.velocity.x, -5.0f, 0);
			vel = new Vector3(0, 0, 0);
			goTime = 0;
			isAttacking = false;
			transSpeed = origTrans;
			BroadcastMessage("canSwim", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnTriggerExit (Collider other) {
		if(other.name == "underwater")
		{
			inWater = false;
			// goingUp stays set, so after re-entry only a target below changes the vertical chase
			// at first.
			goingUp = true;
			goingDown = false;
			BroadcastMessage("cantSwim", SendMessageOptions.DontRequireReceiver);
			oldVel = new Vector3(0, -5.0f, 0);
			vel = new Vector3(0, 0, 0);
			goTime = 0;
		}
	}
}
