/*
 * When a Player- or invisible-tagged collider enters this trigger, hands that object to the
 * eagle's getPlayer handler.
 */
using UnityEngine;

[System.Serializable]
public class eagleGrabTrigger : MonoBehaviour {

	public GameObject eagle;

	public virtual void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" || other.tag == "invisible")
			eagle.SendMessage("getPlayer", other.gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
