/*
 * Fades the renderer's material alpha to zero and then destroys the object, or only hides it and
 * stops updating when completeDestroy is off. The fade starts after delay seconds, or, when
 * waitForMessage is set, only once doCustomFade is called.
 */
using UnityEngine;
using System.Collections;

public class delayFade : MonoBehaviour {
	
	public float delay = 2;
	public float fadeSpeed = 2;
	public bool completeDestroy = true;
	public bool waitForMessage = false;
	
	private bool canFade;
	
	public IEnumerator Start ()
	{
		yield return new WaitForSeconds (delay);
		if (!waitForMessage)
		{
			canFade = true;
		}
	}
	
	public void Update ()
	{
		if (canFade)
		{
			// fadeSpeed is the seconds a fade from full alpha takes; with fadeSpeed 2 alpha drops
			// 0.5 per second.
			float nextAlpha = GetComponent<Renderer>().material.color.a - Time.deltaTime / fadeSpeed;
			Color nextColor = GetComponent<Renderer>().material.color;
			nextColor.a = nextAlpha;
			GetComponent<Renderer>().material.color = nextColor;
			
			if (GetComponent<Renderer>().material.color.a <= 0)
			{
				if (completeDestroy)
				{
					Destroy(gameObject);
				}
				else
				{
					GetComponent<Renderer>().enabled = false;
					// Turning the component off stops further fading once the renderer is hidden.
					enabled = false;
				}
			}
		}
	}
	
	public void doCustomFade ()
	{
		canFade = true;
	}
}
