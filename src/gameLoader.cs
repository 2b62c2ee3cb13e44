/*
 * Disables screen sleep, then immediately loads the main menu scene.
 */
using UnityEngine;

public class gameLoader : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = 0;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.LoadLevel("mainMenu");
	}
	
}
