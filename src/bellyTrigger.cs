/*
 * Sends startRise up the parent chain when a Player- or invisible-tagged collider enters this
 * trigger, and stopRise when it leaves.
 */
using UnityEngine;

[System.Serializable]
public class bellyTrigger : MonoBehaviour {
	
	public virtual void OnTriggerEnter(Collider other) {
		
		if(other.tag=="Player" || other.tag=="invisible") {
			SendMessageUpwards("startRise", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	public virtual void OnTriggerExit(Collider other) {
		
		if(other.tag=="Player" || other.tag=="invisible") {
			SendMessageUpwards("stopRise", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
}
