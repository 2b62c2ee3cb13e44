/*
 * Reports mouse activity on one power icon to its ancestors by id. Hover changes and clicks send
 * checkPowerInfo, a press while hovered sends takePower, and a release while hovered sends
 * removePower with the object's name instead of the id.
 */
using System;
using UnityEngine;

[Serializable]
public class powerSelect : MonoBehaviour
{
	public int id;

	private bool over;

	public virtual void OnMouseEnter()
	{
		over = true;
		SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnMouseExit()
	{
		over = false;
		SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnMouseDown()
	{
		// A press over the icon also triggers the branch in Update, so checkPowerInfo can arrive
		// twice for one click.
		SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0) && over)
		{
			SendMessageUpwards("takePower", id, SendMessageOptions.DontRequireReceiver);
			SendMessageUpwards("checkPowerInfo", id, SendMessageOptions.DontRequireReceiver);
		}
		if (Input.GetMouseButtonUp(0) && over)
		{
			SendMessageUpwards("removePower", gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
