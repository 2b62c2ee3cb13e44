//guiFader.cs
//Currently fades only notification bar and world text.

using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a GUITexture, or a GUIText when isText is set, in and out. Start zeroes the alpha and
/// waits startDelay seconds, and then Update raises the alpha to 0.5 for a texture or 1 for text.
/// doFadeOut holds it for timeOnScreen seconds, and then Update fades it to zero and destroys the
/// game object. With canFadeOut false the component disables itself instead, leaving the element
/// visible.
/// </summary>
public class guiFader : MonoBehaviour
{
	public bool isText;
	public float timeOnScreen = 4;
	public float fadeSpeed = 1;
	public float startDelay;
	public bool canFadeOut = true;

	private bool fadeIn;
	private bool fadeOut;

	IEnumerator Start()
	{
		if(isText == false)
		{
			Color c = GetComponent<GUITexture>().color;
			c.a = 0;
			GetComponent<GUITexture>().color = c;
		}
		else
		{
			Color c2 = GetComponent<GUIText>().color;
			c2.a = 0;
			GetComponent<GUIText>().color = c2;
		}
		yield return new WaitForSeconds(startDelay);
		fadeIn = true;
	}

	void Update()
	{
		if(fadeIn == true)
		{
			if(isText == false)
			{
				// Alpha rises at fadeSpeed/2 per second: with fadeSpeed 1 a texture reaches 0.5 in
				// one second and text reaches 1 in two.
				float a = GetComponent<GUITexture>().color.a+(Time.deltaTime/2*fadeSpeed);
				Color c = GetComponent<GUITexture>().color;
				c.a = a;
				GetComponent<GUITexture>().color = c;
				if(GetComponent<GUITexture>().color.a >= 0.5f)
				{
					// fadeIn is cleared before the coroutine starts so the fade-out is scheduled
					// only once.
					fadeIn = false;
					StartCoroutine(doFadeOut());
				}
			}
			else
			{
				float a2 = GetComponent<GUIText>().color.a+(Time.deltaTime/2*fadeSpeed);
				Color c2 = GetComponent<GUIText>().color;
				c2.a = a2;
				GetComponent<GUIText>().color = c2;
				if(GetComponent<GUIText>().color.a >= 1)
				{
					fadeIn = false;
					StartCoroutine(doFadeOut());
				}
			}
		}
		if(fadeOut == true)
		{
			if(isText == false)
			{
				float a3 = GetComponent<GUITexture>().color.a-(Time.deltaTime/2*fadeSpeed);
				Color c3 = GetComponent<GUITexture>().color;
				c3.a = a3;
				GetComponent<GUITexture>().color = c3;
				if(GetComponent<GUITexture>().color.a <= 0)
				{
					fadeOut = false;
					Destroy(this.gameObject);
				}
			}
			else
			{
				float a4 = GetComponent<GUIText>().color.a-(Time.deltaTime/2*fadeSpeed);
				Color c4 = GetComponent<GUIText>().color;
				c4.a = a4;
				GetComponent<GUIText>().color = c4;
				if(GetComponent<GUIText>().color.a <= 0)
				{
					fadeOut = false;
					Destroy(this.gameObject);
				}
			}
		}
	}

	public IEnumerator doFadeOut()
	{
		if(canFadeOut == true)
		{
			yield return new WaitForSeconds(timeOnScreen);
			fadeOut = true;
		}
		else
		{
			//for the storyline images
			this.enabled = false;
		}
	}
}
