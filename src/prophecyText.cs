/*
 * Fills the attached GUIText with a fixed multi-line passage once at start, then scrolls it upward
 * every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class prophecyText : MonoBehaviour
{
	public virtual void Start()
	{
		GetComponent<GUIText>().text = "Under clouded stars, a tragic event will take place.\n\n" + "A human is transformed into one of our own race.\n\n" + "An old man he will seek, whom will guide him to skill.\n\n" + "A mother with children that have fallen ill.\n\n" + "Her suffering shall repair with ghostly relations.\n\n" + "Through the darkened moors he will tramp.\n\n" + "To bring the people their salvation.\n\n" + "The Elders will warn of an armored monstrosity.\n\n" + "He must prepare for that day of ferocity.\n\n" + "The Sister of magic, alone in her cave.\n\n" + "Will unlock an entrance hidden in shade.\n\n" + "The foulest of odors will be dispelled and\n" + "gifts will be given.\n\n" + "A contraption under the dark waters will then be risen.\n\n" + "The helpless will be led to safety in the snows\n" + "as the strength is given.\n\n" + "And the winged one will deliver the transhuman to\n" + "his fate under the stars.\n\n" + "The old world will become new and the\n" + "light of the sun shall shine upon the Elders\n" + "granting them a renewed life spirit.\n\n" + "The chosen one will rise.\n\n";
	}

	public virtual void Update()
	{
		// Rises by deltaTime/14 each frame, which is 1 unit every 14 seconds; in the viewport
		// coordinates a GUIText is placed in, that is one screen height per 14 seconds at any
		// frame rate.
		float y = transform.position.y + Time.deltaTime / 14f;
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
	}
}
