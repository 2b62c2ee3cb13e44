/*
 * On player contact, sets the target's train-loop animation speed to 0 or 1; stopping is applied
 * first, so starting wins if both flags are set.
 */
using UnityEngine;

public class trainTrigger : MonoBehaviour {

public bool starts;
public bool stops;

public GameObject target;
private bool isTriggered;

public void OnTriggerEnter(Collider other) {
	if(other.tag == "Player" || other.tag == "invisible") {
	if(stops)
	target.GetComponent<Animation>()["train-loop"].speed = 0;
	
	if(starts)
	target.GetComponent<Animation>()["train-loop"].speed = 1;
	}
}
}
