/*
 * Turns a click on this GUITexture into an updateCheckbox message carrying controllerPos,
 * darkening the box while the button is held.
 */
using UnityEngine;

[System.Serializable]
public class checkboxMouse : MonoBehaviour {
	public int controllerPos;
	
	private bool over;

	public virtual void OnMouseEnter () 
	{
		over = true;
	}
	
	public virtual void OnMouseExit () 
	{
		over = false;
	}
	
	public virtual void Update ()
	{
		if(Input.GetMouseButtonDown(0) && over) {
			GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
		}
		
		// On any release the pressed tint returns to normal, but the message goes out only if the
		// pointer is still over the box.
		if(Input.GetMouseButtonUp(0)) {
			
			if(GetComponent<GUITexture>().color == new Color(0.25f, 0.25f, 0.25f, 0.5f))
				GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			
			if(over)
				gameObject.SendMessageUpwards("updateCheckbox", controllerPos, SendMessageOptions.DontRequireReceiver);
		}
	}
}
