/*
 * Starts the attached AudioSource playing delay seconds after startup.
 */
using UnityEngine;
using System.Collections;

public class delayMusic : MonoBehaviour {
	
	public float delay = 1;
	
	public IEnumerator Start ()
	{
		yield return new WaitForSeconds (delay);
		GetComponent<AudioSource>().Play();
	}
}
