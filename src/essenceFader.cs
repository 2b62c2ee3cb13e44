/*
 * Fades the alpha of the attached GUITexture up to a cap of 0.5 or down to 0, one step per frame
 * in Update, in the direction picked by the last fade call. Each call also sets the fade rate,
 * which both directions share.
 */
using System;
using UnityEngine;

[Serializable]
public class essenceFader : MonoBehaviour
{
	private bool fadingIn;

	private bool fadingOut;

	/// <summary>
	/// Alpha moves by 1/fadeSpeed per second: at 3 a fade from 0 to 0.5 takes 1.5 s, and at 0.75 it
	/// takes 0.375 s.
	/// </summary>
	private float fadeSpeed = 3f;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (fadingIn)
		{
			Color color = base.GetComponent<GUITexture>().color;
			color.a = base.GetComponent<GUITexture>().color.a + Time.deltaTime / fadeSpeed;
			base.GetComponent<GUITexture>().color = color;
			if (base.GetComponent<GUITexture>().color.a > 0.5f)
			{
				Color color2 = base.GetComponent<GUITexture>().color;
				color2.a = 0.5f;
				base.GetComponent<GUITexture>().color = color2;
			}
		}
		if (fadingOut)
		{
			Color color3 = base.GetComponent<GUITexture>().color;
			color3.a = base.GetComponent<GUITexture>().color.a - Time.deltaTime / fadeSpeed;
			base.GetComponent<GUITexture>().color = color3;
			if (base.GetComponent<GUITexture>().color.a < 0f)
			{
				Color color4 = base.GetComponent<GUITexture>().color;
				color4.a = 0f;
				base.GetComponent<GUITexture>().color = color4;
			}
		}
	}

	public virtual void fadeIn()
	{
		fadeSpeed = 3f;
		fadingIn = true;
		fadingOut = false;
	}

	public virtual void fadeOut()
	{
		fadeSpeed = 3f;
		fadingOut = true;
		fadingIn = false;
	}

	public virtual void fastFadeIn()
	{
		fadeSpeed = 0.75f;
		fadingIn = true;
		fadingOut = false;
	}

	public virtual void fastFadeOut()
	{
		fadeSpeed = 0.75f;
		fadingOut = true;
		fadingIn = false;
	}

	public virtual void Main()
	{
	}
}
