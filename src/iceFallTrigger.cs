/*
 * On trigger entry by a Player or invisible tagged collider, sends gotHit 1 up the parent chain
 * and disables this component.
 */
using System;

using UnityEngine;

[System.Serializable]
public class iceFallTrigger : MonoBehaviour
	{
		public virtual void OnTriggerEnter (Collider other)
		{
			if (other.tag == "Player" || other.tag == "invisible")
			{
				SendMessageUpwards ("gotHit", 1, SendMessageOptions.DontRequireReceiver);
				enabled = false;
			}
		}
		
		public virtual void Main ()
		{
		}
	}
