/*
 * Grows the shield from scale 0.05 to 0.5 when it is enabled or gets the networkFireShield RPC,
 * then holds it. After 10 seconds it shrinks it back and deactivates the object. While it is
 * active, enemies it touches get a burn object attached.
 */
using System;
using UnityEngine;

[Serializable]
public class fireShield : MonoBehaviour
{
	public GameObject burnObject;

	private float counter;

	private bool isGrowing;

	private bool isShrinking;

	private float goTime;

	public virtual void OnEnable()
	{
		counter = 0f;
		goTime = 0f;
		base.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
		isGrowing = true;
	}

	public virtual void Update()
	{
		if (isGrowing)
		{
			// goTime feeds Lerp, which clamps at 1, so growing and shrinking each finish in one
			// third of a second.
			goTime += Time.deltaTime * 3f;
			base.transform.localScale = Vector3.Lerp(new Vector3(0.05f, 0.05f, 0.05f), new Vector3(0.5f, 0.5f, 0.5f), goTime);
		}
		if (isShrinking)
		{
			goTime += Time.deltaTime * 3f;
			base.transform.localScale = Vector3.Lerp(new Vector3(0.5f, 0.5f, 0.5f), new Vector3(0.05f, 0.05f, 0.05f), goTime);
			// Shrinking passes 0.075 at about 94 percent of the lerp, roughly 0.31 s in, and the
			// object switches itself off there.
			if (base.transform.localScale.x < 0.075f)
			{
				isShrinking = false;
				counter = 0f;
				base.gameObject.SetActive(false);
			}
		}
		counter += Time.deltaTime;
		if (!(counter > 10f) || isShrinking)
		{
			return;
		}
		isGrowing = false;
		goTime = 0f;
		isShrinking = true;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Enemy")
		{
			GameObject burn = (GameObject)UnityEngine.Object.Instantiate(burnObject, other.transform.position - new Vector3(0f, 0f, 0.25f), Quaternion.Euler(0f, 0f, 0f));
			burn.transform.parent = other.transform;
			burn.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
	}

	[RPC]
	public virtual void networkFireShield()
	{
		counter = 0f;
		goTime = 0f;
		base.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
		isGrowing = true;
		isShrinking = false;
	}

	public virtual void Main()
	{
	}
}
