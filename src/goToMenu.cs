/*
 * Clicking this object while the game is paused (timeScale 0) returns to the main menu.
 */
using System;

using UnityEngine;

[System.Serializable]
public class goToMenu : MonoBehaviour
	{
		bool over;
		
		public virtual void OnMouseEnter ()
		{
			over = true;
		}

		public virtual void OnMouseExit ()
		{
			over = false;
		}
	
		public virtual void OnMouseUp ()
		{
			if (over && UnityEngine.Time.timeScale == 0)
			{
				UnityEngine.GameObject genObj = UnityEngine.GameObject.Find ("Generators");
				if (genObj != null)
				{
					// Generators and its children save terrain data before the level change
					// unloads them; without that object, saving is skipped.
					genObj.BroadcastMessage ("saveTerrainData", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
				UnityEngine.Application.LoadLevel ("mainMenu");
			}
		}
		
		public virtual void Main ()
		{
		}
	}
