/*
 * When the robber is killed, this turns on the dialogueOnly component and then disables itself.
 */
using UnityEngine;

public class savedPassenger : MonoBehaviour {

public void robberKilled() {
dialogueOnly dialog = GetComponent<dialogueOnly>();
dialog.enabled = true;
this.enabled = false;
}
}
