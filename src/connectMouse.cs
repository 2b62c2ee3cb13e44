/*
 * Reports a left click on this object to the manager by sending it the object's name through
 * connectSlot.
 */
using System;
using UnityEngine;

[Serializable]
public class connectMouse : MonoBehaviour {

	public GameObject manager;
	private bool over = false;

public void OnMouseEnter(){
	over = true;
}

public void OnMouseExit(){
	over = false;
}

public void Update(){
	// The click counts only when the button is released while the cursor is over this object's
	// collider.
	if (Input.GetMouseButtonUp(0) && over){
    	manager.SendMessage("connectSlot", gameObject.name , SendMessageOptions.DontRequireReceiver);
    }
 }
}
