/*
 * Runs the in-game pause menu. A pause key or the controller start button calls doPause, which
 * stops time with a zero timeScale, asks the Generators object to save terrain data, shows the
 * overlay textures and broadcasts lockInventory through the parent's hierarchy. A second press, or
 * choosing resume, undoes each of these steps. While paused, Update moves a cursor between entries
 * 0 and 1, recolours them through updateButtons, and confirms with resumeGame or loadMenu. Other
 * objects gate all of this through canUse, using pauseOff and the pauseOn coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class pauseManager : MonoBehaviour
{
	public GUITexture resume;

	public GUITexture menu;

	public GUITexture quit;

	public GUITexture darken;

	private bool paused;

	/// <summary>
	/// Edge latches for the vertical axis: a held stick moves the cursor only one step, and each
	/// latch rearms only once the axis comes back across zero.
	/// </summary>
	private bool canMoveDown = true;

	private bool canMoveUp = true;

	/// <summary>
	/// Menu cursor, kept between 0 and 1; it is not reset on unpause, so the next pause reopens on
	/// the last entry.
	/// </summary>
	private int controllerPos;

	private bool canUse;

	private int saveNum;

	private bool usingPause;

	public virtual void Start()
	{
		// Read once; the slot number is appended to every per-save PlayerPrefs key used by
		// loadMenu and quitGame.
		saveNum = PlayerPrefs.GetInt("saveNum");
		resume.enabled = false;
		menu.enabled = false;
		quit.enabled = false;
		darken.enabled = false;
		canUse = true;
	}

	public virtual void Update()
	{
		if (canUse)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("p") || Input.GetKeyDown("escape"))
			{
				doPause();
			}
			if (Input.GetButtonDown("p1start"))
			{
				// Recolours for the remembered cursor before opening, so the highlight matches
				// when the menu is reached from a controller.
				updateButtons();
				doPause();
			}
			if (paused)
			{
				if (Input.GetButtonDown("key1jump"))
				{
					if (controllerPos > 0)
					{
						controllerPos--;
					}
					updateButtons();
				}
				if (Input.GetButtonDown("key1down"))
				{
					if (controllerPos < 1)
					{
						controllerPos++;
					}
					updateButtons();
				}
				if (Input.GetAxis("p1vertical") > 0f && canMoveDown)
				{
					canMoveDown = false;
					if (controllerPos < 1)
					{
						controllerPos++;
					}
					updateButtons();
				}
				if (Input.GetAxis("p1vertical") <= 0f)
				{
					canMoveDown = true;
				}
				if (Input.GetAxis("p1vertical") < 0f && canMoveUp)
				{
					canMoveUp = false;
					if (controllerPos > 0)
					{
						controllerPos--;
					}
					updateButtons();
				}
				if (Input.GetAxis("p1vertical") >= 0f)
				{
					canMoveUp = true;
				}
				// Confirm acts on the cursor: 0 resumes and 1 returns to the main menu.
				if (Input.GetButtonDown("key1skill") || Input.GetButtonDown("p1jump") || Input.GetKeyDown(KeyCode.Return))
				{
					if (controllerPos == 0)
					{
						resumeGame();
					}
					if (controllerPos == 1)
					{
						loadMenu();
					}
				}
				if (Input.GetButtonDown("p1power"))
				{
					resumeGame();
				}
			}
		}
	}

	public virtual void doPause()
	{
		if (!paused)
		{
			// usingPause is set and cleared together with paused, so in practice this check blocks
			// pausing while canUse is false.
			if (!usingPause && canUse)
			{
				Time.timeScale = 0f;
				GameObject generators = GameObject.Find("Generators");
				if (generators != null)
				{
					generators.BroadcastMessage("saveTerrainData", true, SendMessageOptions.DontRequireReceiver);
				}
				usingPause = true;
				paused = true;
				turnOn();
				// The parent object must exist here; the broadcast reaches every component under
				// it that has lockInventory.
				base.transform.parent.BroadcastMessage("lockInventory", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Time.timeScale = 1f;
			usingPause = false;
			paused = false;
			turnOff();
			base.transform.parent.BroadcastMessage("unlockInventory", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void turnOn()
	{
		resume.enabled = true;
		menu.enabled = true;
		quit.enabled = true;
		darken.enabled = true;
	}

	public virtual void turnOff()
	{
		resume.enabled = false;
		menu.enabled = false;
		quit.enabled = false;
		darken.enabled = false;
	}

	public virtual void updateButtons()
	{
		if (controllerPos == 0)
		{
			resume.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			menu.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
			quit.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
		}
		if (controllerPos == 1)
		{
			resume.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
			menu.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			quit.color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
		}
	}

	public virtual void resumeGame()
	{
		Time.timeScale = 1f;
		usingPause = false;
		paused = false;
		turnOff();
		base.transform.parent.BroadcastMessage("unlockInventory", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void loadMenu()
	{
		// The live position is copied into the save keys only in gameMode 1; with saveNum 2, for
		// example, this writes saveX2 from playerX2.
		int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);
		if (gameMode == 1)
		{
			PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
			PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
			PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
		}
		Application.LoadLevel("mainMenu");
	}

	public virtual void quitGame()
	{
		int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);
		if (gameMode == 1)
		{
			PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
			PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
			PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
		}
		Application.Quit();
		print("quit happened");
	}

	// Waits a frame, so that the key which closed the journal is not read here as well.
	public virtual IEnumerator pauseOn()
	{
		yield return null;
		canUse = true;
	}

	public virtual void pauseOff()
	{
		canUse = false;
	}
}
