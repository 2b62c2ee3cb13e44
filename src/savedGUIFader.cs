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

	public savedGUIFader()
	{
	}

	/// <summary>
	/// Both texts start fully transparent.
	/// </summary>
	public virtual void Start()
	{
		float num = 0f;
		Color color = GetComponent<GUIText>().color;
		float num3 = (color.a = num);
		Color color3 = (GetComponent<GUIText>().color = color);
		num = 0f;
		color = blackText.color;
		float num5 = (color.a = num);
		Color color5 = (blackText.color = color);
	}

	public virtual void Update()
	{
		float num;
		Color color;
		float num3;
		Color color3;
		float num5;
		Color color5;
		float num7;
		Color color7;
		if (fadeIn)
		{
			// Fades in over half a second; the black copy's alpha runs at double, reaching full at
			// half the fade.
			num = GetComponent<GUIText>().color.a + Time.deltaTime * 2f;
			color = GetComponent<GUIText>().color;
			float num12 = (color.a = num);
			Color color11 = (GetComponent<GUIText>().color = color);
			num3 = GetComponent<GUIText>().color.a * 2f;
			color3 = blackText.GetComponent<GUIText>().color;
			float num15 = (color3.a = num3);
			Color color14 = (blackText.GetComponent<GUIText>().color = color3);
			if (!(GetComponent<GUIText>().color.a < 1f))
			{
				fadeIn = false;
				// After full opacity, holds 2 seconds before fading back out.
				StartCoroutine_Auto(waitForFadeOut());
			}
		}
		if (fadeOut)
		{
			num5 = GetComponent<GUIText>().color.a - Time.deltaTime * 2f;
			color5 = GetComponent<GUIText>().color;
			float num18 = (color5.a = num5);
			Color color17 = (GetComponent<GUIText>().color = color5);
			num7 = GetComponent<GUIText>().color.a * 2f;
			color7 = blackText.GetComponent<GUIText>().color;
			float num21 = (color7.a = num7);
			Color color20 = (blackText.GetComponent<GUIText>().color = color7);
			if (!(GetComponent<GUIText>().color.a > 0f))
			{
				fadeOut = false;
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
		// Ignores new requests until the fade-out finishes, so repeated saves don't restart it.
		if (!inProgress)
		{
			fadeIn = true;
			inProgress = true;
		}
	}
}
