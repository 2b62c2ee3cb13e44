/*
 * On contact with a collider tagged Player or invisible, switches the target object on or off,
 * then disables this component.
 */
using UnityEngine;

[System.Serializable]
public class activateTrigger : MonoBehaviour {
	
	public GameObject target;	
	
	public bool activateOnEnter;
	public bool deactivateOnEnter;
	
	public virtual void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" || other.tag == "invisible") {
			if(activateOnEnter) {
				target.SetActive(true);
			}
			// With both flags set, deactivation runs last, so the target ends up inactive.
			if (deactivateOnEnter) {
				target.SetActive(false);
			}
			
			this.enabled = false;
		}
	}
	
}
