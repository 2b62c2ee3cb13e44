/*
 * Applies a bite to whatever enters this trigger by broadcasting enemyHit with attackPower, and
 * also turtleBite, to the other object's hierarchy. For Enemy-tagged objects it also plays the
 * sound and spawns blood midway between the biter (or its parent, if it has one) and the victim.
 * The collider is switched off on each hit and back on 0.5 s later, so no new trigger entry
 * registers in between.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class turtleBite : MonoBehaviour
{
	public int attackPower;

	public GameObject bloodAnimation;

	public AudioClip attackSound;

	private GameObject target;

	public turtleBite()
	{
		attackPower = 1;
	}

	public virtual void Awake()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (attackSound != null && other.tag == "Enemy")
		{
			GetComponent<AudioSource>().PlayOneShot(attackSound);
		}
		GetComponent<Collider>().enabled = false;
		other.BroadcastMessage("enemyHit", attackPower, SendMessageOptions.DontRequireReceiver);
		other.BroadcastMessage("turtleBite", SendMessageOptions.DontRequireReceiver);
		if (other.tag == "Enemy")
		{
			Vector3 bloodPosition = ((transform.parent == null) ? ((transform.position + other.transform.position) / 2f) : ((transform.parent.transform.position + other.transform.position) / 2f));
			UnityEngine.Object.Instantiate(bloodAnimation, bloodPosition, Quaternion.Euler(0f, 0f, 0f));
		}
		StartCoroutine(canAttack());
	}

	public virtual IEnumerator canAttack()
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<Collider>().enabled = true;
	}

	public virtual void Main()
	{
	}
}
