/*
 * When a Player- or invisible-tagged collider touches it, this object tells its parents
 * lostFlower, then destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class stealFlower : MonoBehaviour {


 public void OnTriggerEnter(Collider other){
	if(other.tag == "Player" || other.tag == "invisible"){
		SendMessageUpwards("lostFlower", SendMessageOptions.DontRequireReceiver);
		
		Destroy(gameObject);
	}
 }
}
