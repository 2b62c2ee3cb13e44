/*
 * Flashes a saved-game message: savedGameFade starts a fade-in, a two-second coroutine wait
 * follows, then a fade-out. inProgress ignores further requests until the fade-out ends.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class savedGUIFader : MonoBehaviour
{
	public GUIText blackText;

	private bool fadeIn;

	private bool fadeOut;

	private bool inProgress;

	public virtual void Start()
	{
		Color color = GetComponent<GUIText>().color;
		color.a = 0f;
		GetComponent<GUIText>().color = color;
		color = blackText.color;
		color.a = 0f;
		blackText.color = color;
	}

	public virtual void Update()
	{
		if (fadeIn)
		{
			// Alpha climbs 2 per second, so going from 0 to 1 takes about half a second; the black
			// text's alpha is twice this value and reaches 1 after a quarter second.
			float alpha = GetComponent<GUIText>().color.a + Time.deltaTime * 2f;
			Color color = GetComponent<GUIText>().color;
			color.a = alpha;
			GetComponent<GUIText>().color = color;
			float blackAlpha = GetComponent<GUIText>().color.a * 2f;
			Color blackColor = blackText.GetComponent<GUIText>().color;
			blackColor.a = blackAlpha;
			blackText.GetComponent<GUIText>().color = blackColor;
			// Stops once alpha reaches or passes 1, since one frame's step can overshoot it.
			if (!(GetComponent<GUIText>().color.a < 1f))
			{
				fadeIn = false;
				StartCoroutine_Auto(waitForFadeOut());
			}
		}
		if (fadeOut)
		{
			float alpha = GetComponent<GUIText>().color.a - Time.deltaTime * 2f;
			Color color = GetComponent<GUIText>().color;
			color.a = alpha;
			GetComponent<GUIText>().color = color;
			float blackAlpha = GetComponent<GUIText>().color.a * 2f;
			Color blackColor = blackText.GetComponent<GUIText>().color;
			blackColor.a = blackAlpha;
			blackText.GetComponent<GUIText>().color = blackColor;
			if (!(GetComponent<GUIText>().color.a > 0f))
			{
				fadeOut = false;
				// Clearing inProgress only here keeps a new request from restarting the fade
				// mid-cycle.
				inProgress = false;
			}
		}
	}

	public virtual IEnumerator waitForFadeOut()
	{
		yield return new WaitForSeconds(2f);
		fadeOut = true;
	}

	public virtual void savedGameFade()
	{
		if (!inProgress)
		{
			fadeIn = true;
			inProgress = true;
		}
	}
}
