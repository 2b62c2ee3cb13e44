/*
 * At Start, stops collisions between this object's collider and the assigned target's collider;
 * both objects need a Collider.
 */
using System;

using UnityEngine;

[System.Serializable]
public class ignoreCollider : MonoBehaviour
	{
		public GameObject target;
		
		public virtual void Start ()
		{
			Physics.IgnoreCollision (transform.GetComponent<Collider> (), target.transform.GetComponent<Collider> ());
		}
		
		public virtual void Main ()
		{
		}
	}
