/*
 * Sends gotTamed to whatever enters the trigger, and the trigger only works for the first half
 * second.
 */
using UnityEngine;
using System.Collections;

public class tameAnimal : MonoBehaviour {

	public IEnumerator Start () {
		yield return new WaitForSeconds(0.5f);
		GetComponent<Collider>().enabled = false;
	}

	public void OnTriggerEnter (Collider other) {
		other.BroadcastMessage("gotTamed", SendMessageOptions.DontRequireReceiver);
	}

}
