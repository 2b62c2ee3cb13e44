/*
 * Reports mouse activity on this object to its ancestors by message, always passing the object's
 * name; a missing receiver is not an error.
 */
using UnityEngine;

[System.Serializable]
public class assign : MonoBehaviour {
	private bool over;

	public virtual void OnMouseEnter () 
	{
		over = true;
		gameObject.SendMessageUpwards ("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnMouseExit () 
	{
		over = false;
	}

	public virtual void OnMouseDown () 
	{
		gameObject.SendMessageUpwards ("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update ()
	{
		// Polled each frame while hovered: a press sends takeAssign then checkForInfo, and a
		// release sends setAssign, even if the press began off this object.
		if(Input.GetMouseButtonDown(0) && over){
			gameObject.SendMessageUpwards("takeAssign", gameObject.name, SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessageUpwards("checkForInfo", gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
		
		if(Input.GetMouseButtonUp(0) && over)
			gameObject.SendMessageUpwards("setAssign", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
}
