/*
 * Fills the attached GUIText with a fixed credits list once at start; Update is empty.
 */
using UnityEngine;

[System.Serializable]
public class creditsText : MonoBehaviour {

	public virtual void Start ()
	{
		// Newlines are embedded so the text breaks into lines on its own.
		GetComponent<GUIText>().text = "Programming: Sam Rowe\n" + "Design and Art: Dana Pike\n" + "Art: Lee Hart\n" + "Music: Robin Vale\n" + "Level Design: Chris Lane\n" + "Animation: Pat Reed\n" + "Animation: Jordan Gale\n" + "Happy Janitor: Casey Holt\n\n" + "Special thanks to our families and\n" + "our fans for making this game possible!";
	}

	public virtual void Update ()
	{
		
	}
}
