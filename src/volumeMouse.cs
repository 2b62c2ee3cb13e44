/*
 * Lets the object be dragged sideways with the left mouse button. Dragging starts only when the
 * press begins over it and continues until release anywhere.
 */
using UnityEngine;

[System.Serializable]
public class volumeMouse : MonoBehaviour
{
	private bool over, draggingVolume;
	
	public virtual void OnMouseEnter()
	{
		over = true;
	}

	public virtual void OnMouseExit()
	{
		over = false;
	}

	public virtual void Update()
	{		
		if (Input.GetMouseButtonDown(0) && over)
			draggingVolume = true;
		if (Input.GetMouseButtonUp(0))
			draggingVolume = false;
		
		if (draggingVolume)
		{
			// x is the mouse's fraction of screen width, clamped below to 0.3875 and above to
			// 0.6125. For example, 200 on a 1000-pixel screen gives 0.2, which is raised to
			// 0.3875.
			float volume = Input.mousePosition.x / Screen.width;
			Vector3 pos = transform.position;
			pos.x = volume;
			transform.position = pos;
			
			if (Input.mousePosition.x / Screen.width < 0.3875f)
			{
				pos = transform.position;
				pos.x = 0.3875f;
				transform.position = pos;
			}
			
			if (Input.mousePosition.x /Screen.width > 0.6125f)
			{
				pos = transform.position;
				pos.x = 0.6125f;
				transform.position = pos;
			}
		}
	}
}
