/*
 * Turns a left click on this object into one or more manager messages, chosen by the three flags
 * set in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class connectionMouse : MonoBehaviour {

	public bool isHost = false;
	public bool isClient = false;
	public bool isStart = false;
	public GameObject manager;
	private bool over = false;

public void OnMouseEnter(){
	over = true;
}

public void OnMouseExit(){
	over = false;
}

public void Update(){
	// The flags are checked independently, so an object with several flags set sends each matching
	// message on the same click.
	if (Input.GetMouseButtonUp(0) && over){
		if(isHost){
    		manager.SendMessage("gotStart", SendMessageOptions.DontRequireReceiver);
    	}
    	if(isClient){
    		manager.SendMessage("gotCheck" , SendMessageOptions.DontRequireReceiver);
    	}
    	if(isStart){
    		manager.SendMessage("gotLoadGame", SendMessageOptions.DontRequireReceiver);
    	}
    }
 }
}
