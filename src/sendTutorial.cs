/*
 * At start, sends the object named tutorialBox a Vector2 holding tutorialType as x and delay as y,
 * and does nothing if no such object exists.
 */
using System;
using UnityEngine;

[Serializable]
public class sendTutorial : MonoBehaviour
{
	public int tutorialType;

	public float delay;

	public virtual void Start()
	{
		GameObject tutorialBox = GameObject.Find("tutorialBox");
		if(tutorialBox != null)
			tutorialBox.SendMessage("setTutorial", new Vector2(tutorialType, delay), SendMessageOptions.DontRequireReceiver);
	}
}
