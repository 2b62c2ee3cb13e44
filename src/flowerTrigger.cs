/*
 * Picks up a flower: a Player or invisible-tagged collider entering it notifies triggerObject,
 * spawns an effect and destroys this object.
 */
using UnityEngine;

public class flowerTrigger : MonoBehaviour {

	public GameObject triggerObject;
	public GameObject takeParticle;

	public virtual void Start () {
	
	}

	public virtual void Update () {
	
	}

	public virtual void OnTriggerEnter (Collider other){

		if((other.tag == "Player")||(other.tag == "invisible")){

			// Receivers without holdingFlower ignore the broadcast.
			triggerObject.BroadcastMessage ("holdingFlower", SendMessageOptions.DontRequireReceiver);

			Instantiate(takeParticle, transform.position, Quaternion.Euler(0,0,0));

			Destroy(gameObject);
		}

	}

}
