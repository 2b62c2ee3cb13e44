/*
 * Shows a disconnect message worded by whether this instance is the server or a client, then
 * returns to the main menu on a confirm key, jump, skill or power button, or a left click.
 */
using UnityEngine;

public class disconnectedManager : MonoBehaviour {

	private float counter = 0.0f;
	
	public void Start () {
	if (Network.isServer)
		GetComponent<GUIText>().text = "Disconnected.\nLost connection to client.";
	else
		GetComponent<GUIText>().text = "Disconnected.\nLost connection to server.";
	}

	// Update is called once per frame
	public void Update () 
	{
		// Presses in the first second are ignored, so the message stays up at least that long.
		counter += Time.deltaTime;
		
		if (counter > 1)
		{
		if (Input.GetKeyDown(KeyCode.Return)|| Input.GetKeyDown(KeyCode.Space)
			|| Input.GetButtonDown("p1jump")||  Input.GetButtonDown("p1skill")
			|| Input.GetButtonDown("p1power")||  Input.GetMouseButtonDown(0)
			)	
			Application.LoadLevel("mainMenu");
		}
	}
}
