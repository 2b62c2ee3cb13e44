/*
 * Fades the renderer's material alpha at 1/speed per second, down toward 0 after doDay and up
 * toward 0.5 after doNight, so with speed 32 a full fade between 0 and 0.5 takes 16 seconds. Each
 * call sets one flag and clears the other, and Update reads them every frame.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class stars : MonoBehaviour
{
	public float speed;
	private bool doingDay;
	private bool doingNight;
	public stars()
	{
		speed = 32f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (doingDay)
		{
			// The fade stops once alpha reaches 0, though the last step can land slightly below
			// it; the night branch likewise can pass 0.5.
			if (!(gameObject.GetComponent<Renderer>().material.color.a <= 0))
			{
				float a = gameObject.GetComponent<Renderer>().material.color.a - Time.deltaTime / speed;
				Color color = gameObject.GetComponent<Renderer>().material.color;
				color.a = a;
				gameObject.GetComponent<Renderer>().material.color = color;
			}
		}
		if (doingNight)
		{
			if (!(gameObject.GetComponent<Renderer>().material.color.a >= 0.5f))
			{
				float a = gameObject.GetComponent<Renderer>().material.color.a + Time.deltaTime / speed;
				Color color = gameObject.GetComponent<Renderer>().material.color;
				color.a = a;
				gameObject.GetComponent<Renderer>().material.color = color;
			}
		}
	}

	public virtual void doNight()
	{
		doingNight = true;
		doingDay = false;
	}

	public virtual void doDay()
	{
		doingDay = true;
		doingNight = false;
	}

	public virtual void Main()
	{
	}
}
