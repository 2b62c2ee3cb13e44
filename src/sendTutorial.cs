using System;
using UnityEngine;

[Serializable]
public class sendTutorial : MonoBehaviour
{
	public int tutorialType;

	public float delay;

	public sendTutorial()
	{
	}

	public virtual void Start()
	{
		GameObject gameObject = GameObject.Find("tutorialBox");
		if(gameObject != null)
			gameObject.SendMessage("setTutorial", new Vector2(tutorialType, delay), SendMessageOptions.DontRequireReceiver);
	}
}
