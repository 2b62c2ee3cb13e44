/*
 * Keeps its audio object alive across scene loads and fades its volume out, destroying the object
 * at zero. The fade starts when musicFade is called, or when a level loads more than 0.25 seconds
 * after startup.
 */
using UnityEngine;
using System.Collections;

public class musicSceneFade : MonoBehaviour {
	
	public float speed = 1;
	
	private bool fadeOut;
	
	private bool canFade;
	
	public IEnumerator Start ()
	{
		DontDestroyOnLoad(gameObject);
		yield return new WaitForSeconds (0.25f);
		canFade = true;
	}
	
	public void Update ()
	{
		if (fadeOut)
		{
			// With speed 1, full volume empties in one second.
			GetComponent<AudioSource>().volume -= Time.deltaTime * speed;
			if (GetComponent<AudioSource>().volume <= 0)
			{
				Destroy(gameObject);
			}
		}
	}
	
	public void OnLevelWasLoaded (int level)
	{
		if (canFade)
		{
			fadeOut = true;
		}
	}
	
	public void musicFade ()
	{
		fadeOut = true;
	}
}
