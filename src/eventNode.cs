/*
 * Waits for a collider tagged triggerTag. On contact it calls lostObject on the manager passed in
 * through eventObject, then destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class eventNode : MonoBehaviour {
	
	public string triggerTag = "triggerobject";
	
	private GameObject eventTarget;
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void eventObject(GameObject manager) {
		eventTarget = manager;
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if(other.tag == triggerTag) {
			// eventTarget is set only by eventObject, so the manager's Start must run before any
			// contact.
			eventTarget.SendMessage("lostObject", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
}
