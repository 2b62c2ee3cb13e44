/*
 * Sends the named message to the target when a player or invisible body enters; by default this
 * happens once, because the component disables itself.
 */
using UnityEngine;

public class messageTrigger : MonoBehaviour {

public string message;
public GameObject targetObject;
public bool oneTimeUse = true;

public void OnTriggerEnter(Collider other) {
	if((other.tag == "Player" || other.tag == "invisible") && (enabled || !oneTimeUse)) {
	if(targetObject != null)
	targetObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	
	if(oneTimeUse)
	this.enabled = false;
	}
}
}
