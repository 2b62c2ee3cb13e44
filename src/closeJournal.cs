/*
 * Clicking this object broadcasts checkInventoryState from its grandparent down, then sends
 * turnOffJournal to itself and its ancestors.
 */
using UnityEngine;

[System.Serializable]
public class closeJournal : MonoBehaviour {
	private bool over;

	public virtual void OnMouseEnter () 
	{
		over = true;
	}

	public virtual void OnMouseExit () 
	{
		over = false;
	}

	public virtual void OnMouseDown () 
	{
		transform.parent.transform.parent.BroadcastMessage("checkInventoryState", SendMessageOptions.DontRequireReceiver);
		SendMessageUpwards("turnOffJournal", SendMessageOptions.DontRequireReceiver);
	}
}
