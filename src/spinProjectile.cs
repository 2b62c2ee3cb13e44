/*
 * Spins the object about its z axis at speed degrees per second of scaled time, 90 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class spinProjectile : MonoBehaviour
{
	public float speed;
	public spinProjectile()
	{
		speed = 90f;
	}

	public virtual void Update()
	{
		Vector3 euler = transform.eulerAngles;
		euler.z = this.transform.eulerAngles.z + speed * Time.deltaTime;
		transform.eulerAngles = euler;
	}

	public virtual void Main()
	{
	}
}
