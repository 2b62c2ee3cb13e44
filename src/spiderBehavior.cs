/*
 * Controls a spider enemy offline or on the peer that owns it, and disables itself on other peers.
 * Update chases a target set through newTarget while it is beyond 7 units, stops and spits within
 * 7, drops the chase past 16, runs away while scared, and otherwise broadcasts idle animations at
 * random intervals. Each change of direction stores the current velocity in oldVel and the goal in
 * vel and zeroes goTime; the final Move blends between the two. Ceiling spiders drop to the ground
 * when they lose ceiling contact or when a collider named Player enters their trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class spiderBehavior : MonoBehaviour
{
	public bool onCeiling;

	public float runSpeed;

	public GameObject spiderSpit;

	public bool straightShot;

	public AudioClip idleSound;

	public AudioClip attackSound;

	private GameObject target;

	private CharacterController controller;

	private bool isAggro;

	private bool goingLeft;

	private bool goingRight;

	private bool canAttack;

	private bool isScared;

	private float gravity;

	private float goTime;

	private float groundCounter;

	private float randIdleCounter;

	private float transitionSpeed;

	private float canAtkCounter;

	private Vector3 oldVel;

	private Vector3 vel;

	private float idleCounter;

	private float origScale;

	private RaycastHit hit;

	/// <summary>
	/// Serialized inspector values replace the public runSpeed. canAtkCounter starts at 2.5, so the
	/// first spit comes 0.5 s after reaching attack range; later spits wait the full 3 s.
	/// </summary>
	public spiderBehavior()
	{
		runSpeed = 5f;
		gravity = 1f;
		transitionSpeed = 4f;
		canAtkCounter = 2.5f;
	}

	public virtual void Start()
	{
		if ((Network.isServer || Network.isClient) && !GetComponent<NetworkView>().isMine)
		{
			enabled = false;
		}
		transform.parent = null;
		origScale = transform.localScale.x;
		randIdleCounter = UnityEngine.Random.Range(1.5f, 6f);
		if (onCeiling)
		{
			Vector3 localScale = transform.localScale;
			// A ceiling spider is drawn upside down with a y scale of -1; switchToGround sets it
			// back to 1.
			localScale.y = -1f;
			transform.localScale = localScale;
		}
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		idleCounter = UnityEngine.Random.Range(5f, 10f);
	}

	public virtual void Update()
	{
		// dist stays 0 while there is no target, so the idle-sound timer below keeps running and
		// the 300-unit despawn cannot fire.
		float dist = 0f;
		// The ray has no length limit; if nothing at all lies below along the local down axis, the
		// spider is destroyed.
		if (!Physics.Raycast(transform.position, -transform.up, out hit))
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		if (controller.velocity.x < 0 && transform.localScale.x != -origScale)
		{
			Vector3 localScale = transform.localScale;
			localScale.x = -origScale;
			transform.localScale = localScale;
		}
		if (controller.velocity.x > 0 && transform.localScale.x != origScale)
		{
			Vector3 localScale2 = transform.localScale;
			localScale2.x = origScale;
			transform.localScale = localScale2;
		}
		// If the target's tag is no longer Player, the chase ends but the target stays stored.
		if (isAggro && target != null && target.transform.tag != "Player")
		{
			isAggro = false;
		}
		if (target != null)
		{
			dist = Vector3.Distance(target.transform.position, transform.position);
		}
		Vector3 position = transform.position;
		position.z = 0.5f;
		transform.position = position;
		// Leash: beyond 16 units, or with its target gone, the spider stops and forgets the chase.
		if (isAggro && (target == null || dist > 16f))
		{
			isAggro = false;
			oldVel = controller.velocity;
			vel = new Vector3(0f, 0f, 0f);
			goTime = 0f;
			goingLeft = false;
			goingRight = false;
		}
		if (isScared)
		{
			if (target.transform.position.x > transform.position.x && !goingLeft)
			{
				goingLeft = true;
				goingRight = false;
				oldVel = controller.velocity;
				vel = new Vector3(-runSpeed, 0f, 0f);
				goTime = 0f;
			}
			if (target.transform.position.x < transform.position.x && !goingRight)
			{
				goingLeft = false;
				goingRight = true;
				oldVel = controller.velocity;
				vel = new Vector3(runSpeed, 0f, 0f);
				goTime = 0f;
			}
		}
		if (isAggro)
		{
			if (dist > 7f && !canAttack && !isScared)
			{
				if (target.transform.position.x > transform.position.x && !goingRight)
				{
					goingRight = true;
					goingLeft = false;
					oldVel = controller.velocity;
					vel = new Vector3(runSpeed, 0f, 0f);
					goTime = 0f;
				}
				if (target.transform.position.x < transform.position.x && !goingLeft)
				{
					goingLeft = true;
					goingRight = false;
					oldVel = controller.velocity;
					vel = new Vector3(-runSpeed, 0f, 0f);
					goTime = 0f;
				}
			}
			if (dist < 7f && !isScared)
			{
				if (!canAttack)
				{
					canAttack = true;
					oldVel = controller.velocity;
					vel = new Vector3(0f, 0f, 0f);
					goTime = 0f;
				}
				if (target.transform.position.x < transform.position.x && transform.localScale.x != -origScale)
				{
					Vector3 localScale3 = transform.localScale;
					localScale3.x = -origScale;
					transform.localScale = localScale3;
				}
				if (target.transform.position.x > transform.position.x && transform.localScale.x != origScale)
				{
					Vector3 localScale4 = transform.localScale;
					localScale4.x = origScale;
					transform.localScale = localScale4;
				}
				if (canAttack && !isScared)
				{
					canAtkCounter += Time.deltaTime;
					if (canAtkCounter > 3f)
					{
						if (attackSound != null && dist < 18f)
						{
							GetComponent<AudioSource>().PlayOneShot(attackSound);
						}
						// doAttack sets canAtkCounter to 0 before its first yield, so only one
						// attack starts per 3 s.
						StartCoroutine(doAttack());
					}
				}
			}
			if (dist > 7f && canAttack)
			{
				canAttack = false;
				goingLeft = false;
				goingRight = false;
			}
		}
		if (!isAggro)
		{
			randIdleCounter -= Time.deltaTime;
			if (randIdleCounter <= 0f)
			{
				// Reaches doIdle, as defined in spiderAnimator, on this object or its children; if
				// nothing receives it, nothing happens.
				BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);
				randIdleCounter = UnityEngine.Random.Range(1.5f, 6f);
			}
		}
		// Gravity is subtracted once per frame, not scaled by time, and a grounded spider gets -1
		// to keep it pressed down. A ceiling spider always takes the else branch: vel.y becomes
		// -1, and without ceiling contact it is raised back to 0 below.
		if (!controller.isGrounded && !onCeiling)
		{
			vel.y -= gravity;
		}
		else
		{
			vel.y = -1f;
		}
		if (onCeiling && (controller.collisionFlags & CollisionFlags.Above) == 0)
		{
			vel.y += gravity;
		}
		// goTime grows by 4 per second and Lerp clamps it at 1, so a new vel fully replaces oldVel
		// about 0.25 s after it is set; at goTime 0.5 each contributes half.
		goTime += Time.deltaTime * transitionSpeed;
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));
		if (onCeiling)
		{
			if ((controller.collisionFlags & CollisionFlags.Above) != 0)
			{
				groundCounter = 0f;
			}
			else
			{
				groundCounter += Time.deltaTime;
				// After 0.05 s without ceiling contact the spider drops. A server sends the switch
				// to every peer, while other peers switch only locally. onCeiling then turns
				// false, so this runs once.
				if (groundCounter > 0.05f)
				{
					if (Network.isServer)
					{
						GetComponent<NetworkView>().RPC("switchToGround", RPCMode.All);
					}
					else
					{
						switchToGround();
					}
				}
			}
		}
		if (dist < 18f)
		{
			idleCounter -= Time.deltaTime;
			if (idleCounter < 0f && dist < 18f)
			{
				doIdleSound();
				idleCounter = UnityEngine.Random.Range(4f, 8f);
			}
		}
		if (dist > 300f)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Marked as an RPC so a server can apply it on every peer. It restores the upright y scale,
	/// zeroes vertical speed and moves the spider 0.5 up.
	/// </summary>
	[RPC]
	public virtual void switchToGround()
	{
		vel.y = 0f;
		onCeiling = false;
		Vector3 localScale = transform.localScale;
		localScale.y = 1f;
		transform.localScale = localScale;
		Vector3 position = transform.position;
		position.y = transform.position.y + 0.5f;
		transform.position = position;
	}

	public virtual IEnumerator doAttack()
	{
		canAtkCounter = 0f;
		BroadcastMessage("spitAttack", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		GameObject spitPrefab = null;
		// The spit spawns half a second after the animation starts. The spawn point is a quarter
		// of the x scale toward the facing side and 0.25 up, and networked games spawn it with
		// Network.Instantiate in group 0.
		Vector3 spitPos = transform.position + new Vector3(transform.localScale.x / 4f, 0.25f, 0f);
		spitPrefab = (!Network.isServer && !Network.isClient) ? ((GameObject)UnityEngine.Object.Instantiate(spiderSpit, spitPos, Quaternion.Euler(0f, 0f, 0f))) : ((GameObject)Network.Instantiate(spiderSpit, spitPos, Quaternion.Euler(0f, 0f, 0f), 0));
		float yVel = 0f;
		float xVel = 0f;
		if (!straightShot)
		{
			// Arcing shots rise at 8, or fall at 2 from a ceiling, with a horizontal speed of
			// 14–22 toward the facing side; straight shots fly flat at 40.
			yVel = (!onCeiling) ? 8f : -2f;
			if (transform.localScale.x > 0f)
			{
				xVel = UnityEngine.Random.Range(14f, 22f);
			}
			if (transform.localScale.x < 0f)
			{
				xVel = UnityEngine.Random.Range(-14f, -22f);
			}
		}
		else
		{
			yVel = 0f;
			xVel = (!(transform.localScale.x > 0f)) ? -40f : 40f;
		}
		spitPrefab.transform.GetComponent<Rigidbody>().velocity = new Vector3(xVel, yVel, 0f);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.name == "Player" && onCeiling)
		{
			if (Network.isServer)
			{
				GetComponent<NetworkView>().RPC("switchToGround", RPCMode.All);
			}
			else
			{
				switchToGround();
			}
		}
	}

	public virtual void scaredAway()
	{
		if (target == null)
		{
			return;
		}
		isScared = true;
		isAggro = false;
		if (target.transform.position.x > transform.position.x)
		{
			goingLeft = true;
			goingRight = false;
			oldVel = controller.velocity;
			vel = new Vector3(-runSpeed, 0f, 0f);
			goTime = 0f;
		}
		if (target.transform.position.x < transform.position.x)
		{
			goingLeft = false;
			goingRight = true;
			oldVel = controller.velocity;
			vel = new Vector3(runSpeed, 0f, 0f);
			goTime = 0f;
		}
	}

	public virtual void scaredEnd()
	{
		isScared = false;
		isAggro = true;
	}

	public virtual void doIdleSound()
	{
		idleCounter = UnityEngine.Random.Range(5f, 10f);
		if (idleSound != null)
		{
			GetComponent<AudioSource>().PlayOneShot(idleSound);
		}
	}

	public virtual void newTarget(GameObject other)
	{
		// While aggro, new targets are ignored, so the first target is kept until the chase ends.
		if (!isAggro)
		{
			target = other;
			isAggro = true;
			goingLeft = false;
			goingRight = false;
		}
	}

	public virtual IEnumerator hitFromLeft()
	{
		oldVel = new Vector3(0f, 0f, 0f);
		// Knockback speed is two thirds of runSpeed with a floor of 6: runSpeed 5 gives 3.33,
		// raised to 6, and runSpeed 12 gives 8. With goTime 1 and oldVel at zero, the push applies
		// at once.
		float hitSpeed = runSpeed / 3 * 2;
		if (hitSpeed < 6f)
		{
			hitSpeed = 6f;
		}
		vel = new Vector3(-hitSpeed, 6f, 0f);
		goTime = 1f;
		yield return new WaitForSeconds(0.25f);
		// After 0.25 s the spider blends from its current velocity to a horizontal stop and keeps
		// vel.y; the cleared flags let the chase pick a direction again.
		oldVel = controller.velocity;
		vel = new Vector3(0f, vel.y, 0f);
		goTime = 0f;
		goingLeft = false;
		goingRight = false;
	}

	public virtual IEnumerator hitFromRight()
	{
		oldVel = new Vector3(0f, 0f, 0f);
		float hitSpeed = runSpeed / 3 * 2;
		if (hitSpeed < 6f)
		{
			hitSpeed = 6f;
		}
		vel = new Vector3(hitSpeed, 6f, 0f);
		goTime = 1f;
		yield return new WaitForSeconds(0.25f);
		oldVel = controller.velocity;
		vel = new Vector3(0f, vel.y, 0f);
		goTime = 0f;
		goingLeft = false;
		goingRight = false;
	}

	public virtual void Main()
	{
	}
}
