/*
 * Turns a save slot texture into a button. Pressing darkens it, and any left-button release
 * restores it. A release while the pointer is still over the slot broadcasts choseSlot to the menu
 * with the slot number, which is 1 to 3 from the object name.
 */
using System;
using UnityEngine;

[Serializable]
public class saveSlotMouse : MonoBehaviour
{
	public GameObject menu;

	private bool over;

	private int slotNum;

	public virtual void Start()
	{
		if (transform.name == "Save 1")
		{
			slotNum = 1;
		}
		if (transform.name == "Save 2")
		{
			slotNum = 2;
		}
		if (transform.name == "Save 3")
		{
			slotNum = 3;
		}
	}

	public virtual void OnMouseEnter()
	{
		over = true;
	}

	public virtual void OnMouseExit()
	{
		over = false;
	}

	public virtual void OnMouseDown()
	{
		GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			if (over)
			{
				menu.BroadcastMessage("choseSlot", slotNum, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
