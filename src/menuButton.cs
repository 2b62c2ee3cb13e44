/*
 * Makes a GUITexture act as a main-menu button. It tracks hover, darkens on press, and on release
 * over the button runs the action of each enabled flag: broadcasting to the menu or options
 * objects, loading the multiplayer scene or quitting.
 */
using UnityEngine;

[System.Serializable]
public class menuButton : MonoBehaviour
{
	
	public bool continueButton;
	public bool newGameButton;
	public bool multiplayerButton;
	public bool optionsButton;
	public bool quitButton;
	
	public GameObject menu;
	public GameObject options;
	
	private bool over;

	public virtual void  OnMouseEnter (){
		over = true;
	}
	
	public virtual void  OnMouseExit (){
		over = false;
	}
	
	public virtual void  OnMouseDown (){
		GetComponent<GUITexture>().color = new Vector4(0.25f,0.25f,0.25f,1.0f);
	}
	
	public virtual void  Update (){
		// Any left-button release, even off the button, restores the normal tint, but the action
		// needs the pointer still over it.
		if(Input.GetMouseButtonUp(0))
		{	
			GetComponent<GUITexture>().color = new Vector4(0.5f,0.5f,0.5f,1.0f);
			
			if(over)
			{
				if(continueButton)
				menu.BroadcastMessage("gotLoadGameButton", SendMessageOptions.DontRequireReceiver);
				if(newGameButton)
				menu.BroadcastMessage("gotNewGameButton", SendMessageOptions.DontRequireReceiver);
				if(multiplayerButton)
				Application.LoadLevel("multiplayerMenu");
				if(optionsButton)
				{
					menu.BroadcastMessage("usingOptions", SendMessageOptions.DontRequireReceiver);
					options.BroadcastMessage("turnOnOptions", SendMessageOptions.DontRequireReceiver);
				}
				if(quitButton)
				Application.Quit();
			}
		}
	}
}
