/*
 * While on, grows a spinning flare and the radius of its parent's SphereCollider; while off,
 * shrinks both and hides the renderer once size reaches 0.
 */
using System;
using UnityEngine;

[Serializable]
public class flareFader : MonoBehaviour
{
	private bool isOn;

	private GameObject target;

	private float size;

	private SphereCollider col;

	public virtual void Start()
	{
		base.transform.localScale = Vector3.zero;
		target = base.transform.root.gameObject;
		col = (SphereCollider)base.transform.parent.GetComponent(typeof(SphereCollider));
	}

	public virtual void Update()
	{
		if (isOn)
		{
			if (!(size >= 1.5f))
			{
				size += Time.deltaTime * 1.5f;
				col.radius = size * 0f;
			}
		}
		else if (!(size <= 0f))
		{
			size -= Time.deltaTime * 1.5f;
		}
		else if (base.GetComponent<Renderer>().enabled)
		{
			base.transform.localScale = Vector3.zero;
			base.GetComponent<Renderer>().enabled = false;
		}
		// Runs every frame and sets the radius to four times the visual size, so at full size 1.5
		// the radius is 6.
		col.radius = size * 4f;
		base.transform.localScale = new Vector3(size, size, size);
		Vector3 eulerAngles = base.transform.eulerAngles;
		// Spins at 180 degrees per second about z.
		eulerAngles.z = base.transform.eulerAngles.z - Time.deltaTime * 180f;
		base.transform.eulerAngles = eulerAngles;
	}

	public virtual void turnOnFlare()
	{
		isOn = true;
		base.GetComponent<Renderer>().enabled = true;
	}

	public virtual void turnOffFlare()
	{
		isOn = false;
	}

	public virtual void Main()
	{
	}
}
