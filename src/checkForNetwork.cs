/*
 * Destroys this object at start whenever the game is running as a network client.
 */
using System;
using UnityEngine;

[Serializable]
public class checkForNetwork : MonoBehaviour {

	 public void Start () {
 		if(Network.isClient){
 			Destroy(gameObject);
 		}
 	}
}
