/*
 * Moves a sun, or with invert a moon, along local y to follow day and night, and keeps its state
 * per save slot. Start restores the height, goTime and the two flags from PlayerPrefs keys that
 * begin with sun or moon; Update eases the body toward maxHeight by day or toward -20 by night,
 * rescales it by height and writes the same keys back. doDay and doNight are coroutines whose
 * roles swap with invert: the body that has to rise waits 10 seconds, while the one that has to
 * set starts at once.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class sun : MonoBehaviour
{
	public bool invert;
	public bool changeSize;
	public float speed;
	public float maxHeight;
	private bool doingDay;
	private bool doingNight;
	private float goTime;
	private float posCounter;
	private int saveNum;
	public sun()
	{
		changeSize = true;
		speed = 12000f;
		maxHeight = 20f;
	}

	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		float savedY = default(float);
		string dayText = null;
		string nightText = null;
		if (!invert)
		{
			savedY = PlayerPrefs.GetFloat("sunPos" + saveNum);
			// A saved height of 0 is taken as no save, so the placement from the scene stays.
			if (savedY != 0)
			{
				Vector3 localPosition = transform.localPosition;
				localPosition.y = savedY;
				transform.localPosition = localPosition;
			}
			goTime = PlayerPrefs.GetFloat("sunGoTime" + saveNum);
			dayText = PlayerPrefs.GetString("sunDay" + saveNum);
			nightText = PlayerPrefs.GetString("sunNight" + saveNum);
		}
		else
		{
			savedY = PlayerPrefs.GetFloat("moonPos" + saveNum);
			if (savedY != 0)
			{
				Vector3 localPosition = transform.localPosition;
				localPosition.y = savedY;
				transform.localPosition = localPosition;
			}
			goTime = PlayerPrefs.GetFloat("moonGoTime" + saveNum);
			dayText = PlayerPrefs.GetString("moonDay" + saveNum);
			nightText = PlayerPrefs.GetString("moonNight" + saveNum);
		}
		// The flags were saved with bool.ToString, so only "True" and "False" change them; any
		// other text leaves them at their current values.
		if (dayText == "True")
		{
			doingDay = true;
		}
		if (dayText == "False")
		{
			doingDay = false;
		}
		if (nightText == "True")
		{
			doingNight = true;
		}
		if (nightText == "False")
		{
			doingNight = false;
		}
	}

	public virtual void Update()
	{
		if (doingDay)
		{
			if (!(Time.timeScale <= 0))
			{
				// Each frame moves the body a fraction goTime of the remaining distance; goTime
				// grows by 3/speed per second, e.g. 1/4000 at speed 12000, and once Lerp's clamped
				// t reaches 1 the body sits at maxHeight.
				goTime += Time.deltaTime / (speed / 3);
				float y = Mathf.Lerp(transform.localPosition.y, maxHeight, goTime);
				Vector3 localPosition = transform.localPosition;
				localPosition.y = y;
				transform.localPosition = localPosition;
			}
		}
		if (doingNight)
		{
			if (!(Time.timeScale <= 0))
			{
				goTime -= Time.deltaTime / speed;
				// goTime falls from 1 by 1/speed per second, pulling the body toward -20 ever more
				// strongly; Lerp clamps t once goTime drops below 0.
				float y = Mathf.Lerp(-20, transform.localPosition.y, goTime);
				Vector3 localPosition = transform.localPosition;
				localPosition.y = y;
				transform.localPosition = localPosition;
			}
		}
		if (changeSize)
		{
			// Lower means larger, e.g. y = 20 gives a scale of 17.5 and y = -20 gives 22.5.
			float size = -transform.localPosition.y / 8 + 20;
			transform.localScale = new Vector3(size, size, 1F);
		}
		posCounter += Time.deltaTime;
		// The state is saved each time more than 1 second of scaled time has built up, so nothing
		// is saved while time is paused.
		if (!(posCounter <= 1f))
		{
			if (!invert)
			{
				PlayerPrefs.SetFloat("sunPos" + saveNum, transform.localPosition.y);
				PlayerPrefs.SetFloat("sunGoTime" + saveNum, goTime);
				PlayerPrefs.SetString("sunDay" + saveNum, doingDay.ToString());
				PlayerPrefs.SetString("sunNight" + saveNum, doingNight.ToString());
			}
			else
			{
				PlayerPrefs.SetFloat("moonPos" + saveNum, transform.localPosition.y);
				PlayerPrefs.SetFloat("moonGoTime" + saveNum, goTime);
				PlayerPrefs.SetString("moonDay" + saveNum, doingDay.ToString());
				PlayerPrefs.SetString("moonNight" + saveNum, doingNight.ToString());
			}
			posCounter = 0;
		}
	}

	public virtual IEnumerator doDay()
	{
		if (!invert)
		{
			yield return new WaitForSeconds(10f);
			doingDay = true;
			doingNight = false;
			// Starting at 0 makes the rise begin with no jump and speed up as goTime grows.
			goTime = 0;
		}
		else
		{
			doingNight = true;
			doingDay = false;
			goTime = 1f;
		}
	}

	public virtual IEnumerator doNight()
	{
		if (!invert)
		{
			doingNight = true;
			doingDay = false;
			// Starting at 1 keeps the body at its current height in the first frame of the
			// descent.
			goTime = 1f;
		}
		else
		{
			yield return new WaitForSeconds(10f);
			doingDay = true;
			doingNight = false;
			goTime = 0;
		}
	}

	public virtual void Main()
	{
	}
}
