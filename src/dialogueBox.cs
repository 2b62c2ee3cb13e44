using UnityEngine;

/// <summary>
/// The box on "dialogueBox" that a speaker (elderDeer, dialogueOnly) sends its lines to. It shows one line
/// at a time in its GUIText and steps on the talk key. At the end it sends stoppedTalking to the speaker
/// and to the player; the cancel button breaks the talk off and sends cutShort to the speaker instead.
/// </summary>
[System.Serializable]
public class dialogueBox : MonoBehaviour {

	private string[] lines;
	private int line;
	private GameObject speaker;
	private bool talking;
	private bool wasPressed;

	public virtual void Start () {
		GetComponent<GUIText>().text = "";
	}

	public virtual void startDialogue (string[] dialogue) {
		lines = dialogue;
		line = 0;
		talking = true;
		// The press that opened the talk has to be let go before it steps to the next line.
		wasPressed = true;
		GetComponent<GUIText>().text = lines[0];
	}

	public virtual void finishedObject (GameObject obj) {
		speaker = obj;
	}

	// Read after the speakers' Update, so the press that ends a talk cannot open it again in that frame.
	public virtual void LateUpdate () {
		if(!talking)
			return;
		bool pressed = Input.GetButton("key1down") || Input.GetKey(KeyCode.Joystick1Button6) || Input.GetAxis("p1vertical") > 0.75f || Input.GetAxis("win-dpad-vert") > 0.75f || Input.GetAxis("lin-dpad-vert") > 0.75f || Input.touchCount > 0;
		if(Input.GetButtonDown("key1skill") || Input.GetButtonDown("p1power"))
			endDialogue("cutShort");
		else if(pressed && !wasPressed)
		{
			line++;
			if(line < lines.Length)
				GetComponent<GUIText>().text = lines[line];
			else
				endDialogue("stoppedTalking");
		}
		wasPressed = pressed;
	}

	void endDialogue (string message) {
		talking = false;
		GetComponent<GUIText>().text = "";
		speaker.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		GameObject.FindGameObjectWithTag("Player").SendMessage("stoppedTalking", SendMessageOptions.DontRequireReceiver);
	}
}
