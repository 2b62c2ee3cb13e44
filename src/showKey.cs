using System;
using UnityEngine;

[Serializable]
public class showKey : MonoBehaviour {

	public GameObject key;
	private bool keyOn;
	private float origX;
	private bool canUseKey = true;

	// when you walk by, a little key will appear above your head
	public void Start () {
		// Keeps the key's original width so it can be mirrored later without losing its size.
		origX = key.transform.localScale.x;
		key.GetComponent<Renderer>().enabled = false;
	}
	
	public void Update () {
		// if you enter the key trigger, if you are the player, then it will say "press to use"
		if(canUseKey == true){
			// Renderer is only toggled when its state differs from keyOn, so each change happens
			// once rather than every frame.
			if(keyOn == true && key.GetComponent<Renderer>().enabled == false){
				key.GetComponent<Renderer>().enabled = true;
			}
			if(keyOn == false && key.GetComponent<Renderer>().enabled == true){
				key.GetComponent<Renderer>().enabled = false;
			}
		}
		// if you are not allowed to use it, just turn it off
		else if(key.GetComponent<Renderer>().enabled == true){
			key.GetComponent<Renderer>().enabled = false;
		}
 

		// if you press any useability button, it will go away (this is kind of hacky, I couldn't call the playerkeyboardmove)
		if(Input.GetButtonDown("key1down") && keyOn == true){
			keyOn = false;
		}
		
		// Mirrors the key with this object's facing, so a flipped parent doesn't draw the key
		// backwards.
		if(transform.localScale.x >= 0){
			Vector3 keyScale = key.transform.localScale;
			keyScale.x = origX;
			key.transform.localScale = keyScale;
		}
		else{
			Vector3 keyScale = key.transform.localScale;
			keyScale.x = -origX;
			key.transform.localScale = keyScale;
		}
	}

 public void OnTriggerEnter(Collider other){
	// The "invisible" tag counts as the player here, so the prompt still shows while invisible.
	if(other.tag == "Player" || other.tag == "invisible"){
		keyOn = true;
	}
 }

 public void OnTriggerExit(Collider other){
	if(other.tag == "Player" || other.tag == "invisible"){
		keyOn = false;
	}
 }

 /// <summary>
 /// Disabling this script stops Update from touching the destroyed key.
 /// </summary>
 public void deleteKey(){
 	Destroy(key);
	enabled = false;
 }

 public void deactivateKey(){
	canUseKey = false;
 }

 public void activateKey(){
	canUseKey = true;
 }

}
