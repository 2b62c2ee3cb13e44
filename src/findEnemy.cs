/*
 * Reports each Enemy-tagged collider that enters this trigger to newTarget handlers on this object
 * or its parents.
 */
using UnityEngine;

[System.Serializable]
public class findEnemy : MonoBehaviour {
	
	public virtual void  Start () {
	
	}
	
	public virtual void Update () {
	
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.tag == "Enemy")
			SendMessageUpwards("newTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
