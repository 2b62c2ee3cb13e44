//gameModeMouse.cs
//controls the gui for the initial game mode menu

using UnityEngine;

/// <summary>
/// Makes this GUITexture a button that darkens on mouse press and, on left-button release while the
/// cursor is over it, broadcasts gameModeSelected with this object's name to menu.
/// </summary>
public class gameModeMouse : MonoBehaviour
{
	public GameObject menu;

	private bool over;

	void OnMouseEnter()
	{
		over = true;
	}

	void OnMouseExit()
	{
		over = false;
	}

	void OnMouseDown()
	{
		GetComponent<GUITexture>().color = new Vector4(0,0.25f,0.5f,0.25f);
	}

	void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			GetComponent<GUITexture>().color = new Vector4(0.5f,0.5f,0.5f,0.5f);
			if(over == true)
			{
				menu.BroadcastMessage("gameModeSelected",transform.name,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
