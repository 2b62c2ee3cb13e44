/*
 * Keeps a detached platform object at this object's position every frame. When a collider tagged
 * Player or invisible enters the trigger, being parented to the platform starts a ride and having
 * no parent ends one, broadcast once each as gotRide or lostRide.
 */
using System;
using UnityEngine;

[Serializable]
public class turtlePlatform : MonoBehaviour
{
	public GameObject platform;

	private GameObject target;

	private bool isRiding;

	public virtual void Start()
	{
		platform.transform.parent = null;
	}

	public virtual void Update()
	{
		platform.transform.position = transform.position;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			target = other.gameObject;
			if (target.transform.parent == platform.transform && !isRiding)
			{
				isRiding = true;
				BroadcastMessage("gotRide", target, SendMessageOptions.DontRequireReceiver);
			}
			if (target.transform.parent == null && isRiding)
			{
				isRiding = false;
				BroadcastMessage("lostRide", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Main()
	{
	}
}
