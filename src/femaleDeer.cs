/*
 * Drives a deer that wanders within about 10 units of its start point, stops when the target comes
 * within 3 units, and sends "increase" to a heart object once the target has stayed within 2 units
 * for over 0.1 seconds. It sends "decrease" when the target leaves. Each velocity change blends in
 * from the controller's previous velocity over one second through goTime, with gravity added every
 * frame. The goLeft coroutine suspends this logic for three seconds, and alreadyUsed turns off the
 * heart messages.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class femaleDeer : MonoBehaviour
{
	public bool startingDeer;

public GameObject heart;

private float walkSpeed = 3f;

private CharacterController controller;

private GameObject target;

private bool onPatrol = true;

private bool dir;

private bool love;

private float gravity = 1f;

private float transSpeed = 2f;

private float goTime;

private float patrolCounter = 0.5f;

private float loveCounter;

private Vector3 oldVel;

private Vector3 vel;

private Vector3 origPos;

private bool lavender;

private bool canLove = true;

private int saveNum;

private float origX;

	public virtual void Start()
	{
		origX = transform.localScale.x;
		// saveNum selects the save slot whose PlayerPrefs keys are read and written below.
		saveNum = PlayerPrefs.GetInt("saveNum");
		target = GameObject.FindGameObjectWithTag("Player");
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		origPos = transform.position;
		if (startingDeer)
		{
			if (target != null)
				Physics.IgnoreCollision(target.transform.GetComponent<Collider>(), GetComponent<Collider>());
			// The first Start for a save slot sets this flag, so a starting deer is destroyed on
			// every later load of that slot.
			if (PlayerPrefs.GetInt("isBeginning" + saveNum) == 1)
			{
				Destroy(gameObject);
			}
			else
			{
				PlayerPrefs.SetInt("isBeginning" + saveNum, 1);
			}
		}
	}

	public virtual void Update()
	{
		if (!lavender)
		{
			float distance = default(float);
			if (target != null)
			{
				distance = Vector3.Distance(target.transform.position, transform.position);
			}
			Vector3 pos = transform.position;
			Vector3 localScale;
			// Depth is pinned to 0.5 every frame, so the deer only moves in x and y.
			pos.z = 0.5f;
			transform.position = pos;
			if (onPatrol)
			{
				patrolCounter -= Time.deltaTime;
				int choice;
				if (!(patrolCounter >= 0f))
				{
					// The integer range excludes 4, so 0 means walk left, 1 walk right, and 2 or 3
					// stand still, which makes standing half of all choices.
					choice = UnityEngine.Random.Range(0, 4);
					patrolCounter = UnityEngine.Random.Range(1f, 2f);
					// These bounds override the roll: at an offset of 12 the choice becomes 0,
					// which walks the deer back left.
					if (!(transform.position.x - origPos.x <= 10f))
					{
						choice = 0;
					}
					if (!(transform.position.x - origPos.x >= -10f))
					{
						choice = 1;
					}
					if (choice == 0)
					{
						dir = false;
						oldVel = controller.velocity;
						vel = new Vector3(-4f, 0f, 0f);
						goTime = 0f;
					}
					if (choice == 1)
					{
						dir = true;
						oldVel = controller.velocity;
						vel = new Vector3(4f, 0f, 0f);
						goTime = 0f;
					}
					if (choice >= 2)
					{
						patrolCounter = UnityEngine.Random.Range(1.5f, 4f);
						oldVel = controller.velocity;
						vel = new Vector3(0f, 0f, 0f);
						goTime = 0f;
					}
				}
			}
			if (target != null)
			{
				// When the distance is exactly 3, neither branch runs and the patrol state stays
				// as it was.
				if (!(distance >= 3f) && onPatrol)
				{
					onPatrol = false;
					oldVel = controller.velocity;
					vel = new Vector3(0f, 0f, 0f);
					goTime = 0f;
				}
				if (!(distance <= 3f) && !onPatrol)
				{
					onPatrol = true;
				}
			}
			int deerType;
			if (target != null)
			{
				// Flipping the sign of the x scale makes the deer face the target.
				if (!(distance >= 2f) && canLove && target.tag != "invisible")
				{
					oldVel = controller.velocity;
					vel = new Vector3(0f, 0f, 0f);
					if (!(transform.position.x <= target.transform.position.x))
					{
						localScale = transform.localScale;
						localScale.x = -origX;
						transform.localScale = localScale;
					}
					if (!(transform.position.x >= target.transform.position.x))
					{
						localScale = transform.localScale;
						localScale.x = origX;
						transform.localScale = localScale;
					}
					loveCounter += UnityEngine.Time.deltaTime;
					// The love flag makes "increase" fire only once per approach. When deerType is
					// 0, nothing is sent.
					if (!(loveCounter <= 0.1f) && !love)
					{
						deerType = PlayerPrefs.GetInt("deerType" + saveNum);
						if (deerType != 0)
						{
							love = true;
							if (!Network.isServer && !Network.isClient)
							{
								heart.SendMessage("increase", SendMessageOptions.DontRequireReceiver);
							}
							else
							{
								heart.GetComponent<NetworkView>().RPC("increase", RPCMode.All);
							}
						}
					}
				}
				else
				{
					// Leaving range, or losing canLove, resets the timer and takes back an
					// "increase" that was already sent.
					loveCounter = 0f;
					if (love)
					{
						love = false;
						if (!Network.isServer && !Network.isClient)
						{
							heart.SendMessage("decrease", SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							heart.GetComponent<NetworkView>().RPC("decrease", RPCMode.All);
						}
					}
				}
			}
		}
		if (!controller.isGrounded)
		{
			vel.y -= gravity * 50 * UnityEngine.Time.deltaTime;
		}
		else
		{
			// A small constant downward push holds the controller against the ground.
			vel.y = -0.25f;
		}
		goTime += Time.deltaTime;
		// Lerp clamps goTime to 1, so the blend lasts one second. For example, at goTime 0.5 a
		// change from rest to (4,0,0) moves the deer at 2 units per second.
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));
		RaycastHit hitInfo = default(RaycastHit);
		// With nothing below, the deer is removed: locally when offline, or only by the server
		// when networked.
		if (!Physics.Raycast(transform.position, -transform.up, out hitInfo))
		{
			if (!Network.isServer && !Network.isClient)
			{
				Destroy(gameObject);
			}
			else if (Network.isServer)
			{
				Network.Destroy(gameObject);
				return;
			}
		}
	}

	public virtual void newTarget(GameObject other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			target = other;
		}
	}

	/// <summary>
	/// Setting lavender skips patrol and proximity handling while the deer walks left, and the
	/// later reset eases it to a stop.
	/// </summary>
	public virtual IEnumerator goLeft()
	{
		lavender = true;
		oldVel = controller.velocity;
		vel = new Vector3(-4f, 0f, 0f);
		goTime = 0f;
		yield return new WaitForSeconds(3f);
		oldVel = controller.velocity;
		vel = new Vector3(0f, 0f, 0f);
		goTime = 0f;
		lavender = false;
	}

	public virtual void alreadyUsed()
	{
		canLove = false;
	}

	public virtual void Main()
	{
	}
}
