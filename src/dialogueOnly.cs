using UnityEngine;

/// <summary>
/// A character that only talks. With the player in its trigger, the talk key sends its lines to
/// "dialogueBox" as elderDeer does. While disabled (savedPassenger, robberFollow) no talk starts.
/// </summary>
[System.Serializable]
public class dialogueOnly : MonoBehaviour {

	public string[] dialogue;

	private GameObject target;
	private bool playerHere;
	private bool isTalking;
	private bool mobilePressed;

	public virtual void Update () {
		// The same keys, and a touch in the same middle third of the screen, as elderDeer.
		bool touched = false;
		for(int i = 0; i < Input.touchCount; i++)
			if(Input.touches[i].position.x > Screen.width/3 && Input.touches[i].position.x < Screen.width/3*2)
				touched = true;
		bool pressed = Input.GetButtonDown("key1down") || Input.GetAxis("p1vertical") > 0.75f || Input.GetAxis("win-dpad-vert") > 0.75f || Input.GetAxis("lin-dpad-vert") > 0.75f || Input.GetKeyDown(KeyCode.Joystick1Button6) || (touched && !mobilePressed);
		mobilePressed = Input.touchCount > 0;
		if(pressed && playerHere && !isTalking)
		{
			isTalking = true;
			GameObject dialogueBox = GameObject.Find("dialogueBox");
			dialogueBox.SendMessage("startDialogue", dialogue, SendMessageOptions.DontRequireReceiver);
			dialogueBox.SendMessage("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnTriggerEnter (Collider other) {
		if(other.tag == "Player" || other.tag == "invisible")
		{
			target = other.gameObject;
			playerHere = true;
		}
	}

	public virtual void OnTriggerExit (Collider other) {
		if(other.tag == "Player" || other.tag == "invisible")
			playerHere = false;
	}

	public virtual void stoppedTalking () {
		isTalking = false;
		// A robber starts following the player once he has had his say (robberFollow.startFollow).
		SendMessage("startFollow", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void cutShort () {
		isTalking = false;
	}
}
