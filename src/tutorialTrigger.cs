/*
 * When an object tagged Player or invisible enters, sends this trigger's hint number and delay to
 * the object named tutorialBox, then destroys itself so it fires once.
 */
using UnityEngine;

[System.Serializable]
public class tutorialTrigger : MonoBehaviour
{
	public int tutorialType;
	public float delay;
	
	public virtual void Start()
	{
		
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "invisible")
		{
			GameObject tutorialBox = GameObject.Find("tutorialBox");
			if (tutorialBox != null)
			{
				tutorialBox.SendMessage("setTutorial",new Vector2(tutorialType,delay), SendMessageOptions.DontRequireReceiver); //start tutorial
				Destroy(gameObject);
			}
		}
	}
}
