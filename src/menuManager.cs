/*
 * Drives a title menu from the keyboard, gamepad axes and buttons, and messages sent in from other
 * objects. It moves between screens held in flags: usingMenu for the main buttons, continueMode or
 * newGameMode for save-slot picking, choosingMode for game-mode picking, and inOptions. Update
 * reads input each frame, moves one of three cursors (controllerPos, saveSlotPos, choosePos) and
 * recolours the matching GUITextures: pressing a confirm input shows a pressed tint and releasing
 * it commits the choice. A confirmed slot is either loaded, or reset through newGame after a mode
 * is picked; newGame rewrites the slot's XML file and its PlayerPrefs keys. Both paths store the
 * slot in "saveNum" and ask the fader object to load a scene, while a coroutine polls for
 * joysticks every two seconds and gates most highlight redraws.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;


public class menuManager : MonoBehaviour
{
	
	public string loadLevelName = "mainLevel";
	
	public string startLevelName = "nightScene";
	
	public GameObject continueButton;
	
	public GameObject newGameButton;
	
	public GameObject multiplayerButton;
	
	public GameObject optionsButton;
	
	public GameObject quitButton;
	
	public GameObject fader;
	
	public GameObject options;
	
	public GUITexture title;
	
	private Texture blankGfx;
    
    /// <summary>
    /// Main-menu cursor: 0 is continue, 1 is new game and 2 is options; Update keeps it between
    /// posLimit and 2.
    /// </summary>
    private int controllerPos;
	
	private int playerBlock;
	
	private float startTimer = 0;
	
	/// <summary>
	/// Each flag lets one analog step through per push: it is cleared when the axis moves past zero
	/// in its direction and set again only once the axis comes back, so holding the stick moves the
	/// cursor once rather than every frame.
	/// </summary>
	private bool canMoveUp = true;
    private bool canMoveDown = true;
    private bool canMoveLeft = true;
    private bool canMoveRight = true;
	
	/// <summary>
	/// Lowest value controllerPos can be moved down to; it starts at 0, so the continue button is
	/// reachable.
	/// </summary>
	private int posLimit;
	
	/// <summary>
	/// True while the main buttons are shown and take input; turnOffMenu and turnOnMenu keep it in
	/// step with the buttons' visibility.
	/// </summary>
	private bool usingMenu = true;
	
	/***BABY ADDITIONS***/
	
	public GameObject saveSlot1; //Grey Backdrop
	public GameObject saveSlot2; //Grey Backdrop
	public GameObject saveSlot3; //Grey Backdrop
	public Texture saveWhite; //White Outline
	public Texture saveBlue; //Blue Outline
	/// <summary>
	/// True while the slot screen is shown: useContinueMode and useNewGameMode each set one of
	/// continueMode and newGameMode and clear the other. Either flag makes Update route left/right
	/// moves and confirms to the save slots.
	/// </summary>
	private bool usingSaveSlots = false;
	/// <summary>
	/// Highlighted save slot, from 1 to 3; backToMenu does not reset it, so the cursor returns
	/// where it was left.
	/// </summary>
	private int saveSlotPos = 1;
	private bool continueMode = false;
	private bool newGameMode = false;
	/// <summary>
	/// Slot number carried from the slot screen into the mode screen; it becomes the suffix of the
	/// "gameMode" key and the argument to newGame.
	/// </summary>
	private int chosenSlot = 0;
	
	/***GAME MODE ADDITIONS***/
	
	public GUITexture normalButton;
	public GUITexture hardButton;
	private bool choosingMode = false;
	/// <summary>
	/// Highlighted mode, 1 or 2; on commit, 1 stores gameMode 1 and 2 stores gameMode 0.
	/// </summary>
	private int choosePos = 1;
	
	/***OPTIONS MENU ADDITIONS***/
	private bool inOptions = false;
	public GUITexture backButton;
	
	/// <summary>
	/// Set by CheckForControllers; when it is false, the refresh blocks at the end of the
	/// state-change methods skip redrawing highlights.
	/// </summary>
	private bool connected;
	
	/// <summary>
	/// Runs for the life of the component: each pass sets connected from whether GetJoystickNames
	/// returned any entries, then waits two seconds, so a pad that is plugged in or pulled out is
	/// noticed within that delay.
	/// </summary>
	public virtual IEnumerator CheckForControllers()
	{
		while(true)
		{
			string[] controllers = Input.GetJoystickNames();
			if(controllers.Length > 0)
			{
				connected = true;
			}
			else
			{
				connected = false;
			}
			
			yield return new WaitForSeconds(2.0f);
		}
		
	}
	
	public virtual void Start()
	{
		
		float targetFramerate = 60;
		
		// Started first so that connected gets its first value on this frame.
		StartCoroutine(CheckForControllers());
		
	// LIMIT FRAMERATE !!!
			
			
			
			
			
		Application.targetFrameRate = (int)targetFramerate;
		
		// Resets time to normal speed in case the scene was entered with time paused or scaled.
		Time.timeScale = 1;
		
		
	// START POSITIONS
		newGameButton.transform.position = new Vector3(0.5f, 0.3f, 0);
        
        // GUITexture positions are viewport fractions, centred at x 0.5: continue at 0.4, new game
        // at 0.3, options at 0.2 and quit at 0.1, top to bottom in the same order as controllerPos
        // 0, 1 and 2.
        continueButton.transform.position = new Vector3(0.5f, 0.4f, 0);
        
        optionsButton.transform.position = new Vector3(0.5f, 0.2f, 0);
        
        quitButton.transform.position = new Vector3(0.5f, 0.1f, 0);
		
		multiplayerButton.SetActive(false);
		
		// Hides the two mode buttons and clears choosingMode, so the first confirm is handled by
		// the main menu.
		turnOffChoose();
		
		backButton.GetComponent<GUITexture>().enabled = false;
		
	}
	
	public virtual void Update() 
	{
		
		
		// The Menu key quits at once, whatever screen is showing.
		if(Input.GetKey(KeyCode.Menu)){
			
			Application.Quit();
			
		}
		
		
		
		
		// On press, each active screen draws its pressed tint: blue at alpha 0.25 for buttons, a
		// darker grey for slots. Nothing is committed until release.
		if(Input.GetButtonDown("p1jump") || Input.GetButtonDown("key1skill") || Input.GetKeyDown(KeyCode.Return))
		{
			if(choosingMode)
			{
				selectedChoose();
			}
			if(usingMenu)
			{
				selectedButton();
			}
			if(continueMode || newGameMode)
			{
				selectedSave();
			}
		}
		
		// Release commits the choice. The blocks are tested in a fixed order and each reads the
		// flags as they stand at that moment, so a screen opened by one block is not acted on
		// until the next release. For example, releasing on controllerPos 0 runs useContinueMode
		// last, which sets continueMode, but the slot check above has already run, so no slot is
		// picked in the same frame. Reordering these blocks would chain screens on one release.
		if(Input.GetButtonUp("p1jump") || Input.GetButtonUp("key1skill") || Input.GetKeyUp(KeyCode.Return))
		{
			if(choosingMode)
			{
				// Restores the non-pressed highlight before the mode is stored and the new game
				// starts.
				updateChoose();
				
				if(choosePos == 1)
				{
					PlayerPrefs.SetInt("gameMode" + chosenSlot, 1);
				}
				if(choosePos == 2)
				{
					PlayerPrefs.SetInt("gameMode" + chosenSlot, 0);
				}
				
				newGame(chosenSlot);
			}
			if(continueMode || newGameMode)
			{
				// Uses the slot under the cursor; choseSlot may switch on choosingMode, whose
				// check above has already been passed this frame.
				choseSlot(saveSlotPos);
			}
			if(usingMenu)
			{
				updateSelected();
				
				if(controllerPos == 0)
				{
					useContinueMode();
				}
				if(controllerPos == 1)
				{
					useNewGameMode();
				}
				if(controllerPos == 2)
				{
					// Sends turnOnOptions to every component on the options object and its
					// children; if nothing receives it, nothing happens and no error is logged.
					options.BroadcastMessage("turnOnOptions", SendMessageOptions.DontRequireReceiver);
					turnOffMenu(false);
				}
			}
		}
		
		// A negative vertical axis decrements the cursor; canMoveUp blocks repeats until the axis
		// returns to zero or above.
		if(Input.GetAxis("p1vertical") < 0)
        {
			if(canMoveUp)
        	{
            	canMoveUp = false;
				
				if(choosingMode)
				{
					if(choosePos > 1)
					{
						choosePos -= 1;
					}
					updateChoose();
				}
				
            	if(usingMenu)
				{
					// The lower bound is posLimit, so with posLimit 0 a cursor at 0 stays at 0.
					if(controllerPos > posLimit)
					{
						controllerPos -= 1;
					}
					updateSelected();
				}
				
			}
        }
		
		// Re-arms the step only once the stick is released. The strict tests for moving and the
		// non-strict tests for re-arming share zero, so a centred axis re-arms both directions.
		if(Input.GetAxis("p1vertical") >= 0)
		{
			canMoveUp = true;
		}
		
		// Keyboard step with the same clamps as the axis; GetButtonDown fires once per press, so
		// it needs no re-arm flag.
		if(Input.GetButtonDown("key1jump"))
		{
			if(choosingMode)
			{
				if(choosePos > 1)
				{
					choosePos -= 1;
				}
				
				updateChoose();
			}
				
            if(usingMenu)
			{
				if(controllerPos > posLimit)
				{
					controllerPos -= 1;
				}					
				updateSelected();
			}
		}
		
		
		
		if(Input.GetAxis("p1vertical") > 0)
		{
			if(canMoveDown)
        	{
            	canMoveDown = false;
				
				if(choosingMode)
				{
					if(choosePos < 2)
					{
						choosePos += 1;
					}
					updateChoose();
				}
				
            	if(usingMenu)
				{
					// The upper bound of 2 stops the cursor at options.
					if(controllerPos < 2)
					{
						controllerPos += 1;
					}
					updateSelected();
				}
			}
		}
		
		if(Input.GetAxis("p1vertical") <= 0)
		{
			canMoveDown = true;
		}
		
		
		if(Input.GetButtonDown("key1down"))
		{	
			if(choosingMode)
			{
				if(choosePos < 2)
				{
					choosePos += 1;
				}
				
				updateChoose();
			}
				
            if(usingMenu)
			{
				if(controllerPos < 2)
				{
					controllerPos += 1;
				}
				updateSelected();
			}
            	
				
		}
		
		
		// Escape backs out of the slot screen or the mode screen to the main menu and has no
		// effect on other screens.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(continueMode || newGameMode)
			{
				backToMenu();
			}
			
			if(choosingMode)
			{
				// turnOffChoose clears choosingMode before backToMenu runs, so backToMenu's redraw
				// does not touch the hidden mode buttons.
				turnOffChoose();
				backToMenu();
			}
		}
		
		// Same back-out for the gamepad's p1power button.
		if(Input.GetButtonDown("p1power"))
		{
			if(continueMode || newGameMode)
			{
				backToMenu();
			}
			
			if(choosingMode)
			{
				turnOffChoose();
				backToMenu();
			}
		}
		
		//SAVE SLOT UPDATES
		
		if(Input.GetAxis("p1horizontal") < 0)
        {
			// The horizontal axis moves the slot cursor, clamped to 1 to 3; canMoveLeft and
			// canMoveRight are re-armed below just as for vertical movement.
			if(canMoveLeft)
        	{
            	canMoveLeft = false;
				
				if(continueMode || newGameMode)
				{
					if(saveSlotPos > 1)
					{
						saveSlotPos -= 1;
					}
					updateSavePos();
				}
				
			}
        }
		
		if(Input.GetAxis("p1horizontal") >= 0)
		{
			canMoveLeft = true;
		}
		
		if(Input.GetButtonDown("key1left"))
		{
			if(continueMode || newGameMode)
			{
				if(saveSlotPos > 1)
				{
					saveSlotPos -= 1;
				}
				updateSavePos();
			}
				
            
		}
		
		
		
		if(Input.GetAxis("p1horizontal") > 0)
		{
			if(canMoveRight)
        	{
            	canMoveRight = false;
				
				if(continueMode || newGameMode)
				{
					if(saveSlotPos < 3)
					{
						saveSlotPos += 1;
					}
					updateSavePos();
				}
			}
		}
		
		if(Input.GetAxis("p1horizontal") <= 0)
		{
			canMoveRight = true;
		}
		
		
		if(Input.GetButtonDown("key1right"))
		{	
			if(continueMode || newGameMode)
			{
				if(saveSlotPos < 3)
				{
					saveSlotPos += 1;
				}
				updateSavePos();
			}
				
            	
				
		}
		
		
		
		
		
	}
	
	
	
	/// <summary>
	/// Back action for callers outside Update; unlike Escape, it also leaves options through
	/// quitOptions.
	/// </summary>
	public virtual void pressedBackButton()
	{
		if(continueMode || newGameMode)
		{
			backToMenu();
		}
		
		if(choosingMode)
		{
			turnOffChoose();
			backToMenu();
		}
		
		if(inOptions)
		{
			quitOptions();
		}
	}
	
	/// <summary>
	/// Hides the menu and its title and sets inOptions, so pressedBackButton knows to leave
	/// options.
	/// </summary>
	public virtual void usingOptions()
	{
		turnOffMenu(false);
		inOptions = true;
	}
	
	public virtual void quitOptions()
	{
		// Broadcasts backToMenu to the options object and its children; this class's own
		// backToMenu is not called here.
		options.BroadcastMessage("backToMenu", SendMessageOptions.DontRequireReceiver);
		inOptions = false;
	}
	
	/// <summary>
	/// Takes the mode by name: "normal" stores 1 in the slot's gameMode key and "hardcore" stores
	/// 0, then the new game starts; any other name does nothing.
	/// </summary>
	public virtual void gameModeSelected(string name)
	{
		if(name == "normal")
		{
			choosePos = 1;
			updateChoose();
			PlayerPrefs.SetInt("gameMode" + chosenSlot, 1);
        	newGame(chosenSlot);
		}
		if(name == "hardcore")
		{
			choosePos = 2;
			updateChoose();
			PlayerPrefs.SetInt("gameMode" + chosenSlot, 0);
        	newGame(chosenSlot);
		}
	}
	
	/// <summary>
	/// Opens the slot screen for loading. turnOffMenu(true) runs before continueMode is set, so its
	/// own redraw sees no slot mode; the refresh at the end then draws the slot cursor through
	/// updateSavePos.
	/// </summary>
	public virtual void useContinueMode()
	{
		turnOffMenu(true);
		continueMode = true;
		newGameMode = false;
		
		// Each slot object gets turnOnSlot with 0 here, and with 1 from useNewGameMode.
		saveSlot1.SendMessage("turnOnSlot", 0, SendMessageOptions.DontRequireReceiver);
		saveSlot2.SendMessage("turnOnSlot", 0, SendMessageOptions.DontRequireReceiver);
		saveSlot3.SendMessage("turnOnSlot", 0, SendMessageOptions.DontRequireReceiver);
		
		if(connected)
		{
			if(choosingMode)
			{
				updateChoose();
			}
				
            if(usingMenu)
			{
				updateSelected();
			}
				
            if(continueMode || newGameMode)
			{
				updateSavePos();
			}
		}
		
	}
	
	public virtual void useNewGameMode()
	{
		turnOffMenu(true);
		continueMode = false;
		newGameMode = true;
		
		saveSlot1.SendMessage("turnOnSlot", 1, SendMessageOptions.DontRequireReceiver);
		saveSlot2.SendMessage("turnOnSlot", 1, SendMessageOptions.DontRequireReceiver);
		saveSlot3.SendMessage("turnOnSlot", 1, SendMessageOptions.DontRequireReceiver);
		
		if(connected)
		{
			if(choosingMode)
			{
				updateChoose();
			}
				
            if(usingMenu)
			{
				updateSelected();
			}
				
            if(continueMode || newGameMode)
			{
				updateSavePos();
			}
		}
	}
	
	/// <summary>
	/// Returns from the slot screen: shows the main buttons, clears both slot flags and sends
	/// turnOffSlot to each slot object. turnOnMenu runs while a slot flag may still be set, so its
	/// refresh can repaint the slots just before they are turned off.
	/// </summary>
	public virtual void backToMenu()
	{
		turnOnMenu();
		continueMode = false;
		newGameMode = false;
		
		saveSlot1.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
		saveSlot2.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
		saveSlot3.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
		
		if(connected)
		{
			if(choosingMode)
			{
				updateChoose();
			}
			
			if(usingMenu)
			{
				updateSelected();
			}
			
			if(continueMode || newGameMode)
			{
				updateSavePos();
			}
		}
	}
	
	/// <summary>
	/// Enables all five button textures and the title and hides the back button; the refresh at the
	/// end redraws the highlight from controllerPos, which keeps its last value.
	/// </summary>
	public virtual void turnOnMenu()
	{
		usingMenu = true;
		
		continueButton.GetComponent<GUITexture>().enabled = true;
        
        newGameButton.GetComponent<GUITexture>().enabled = true;
        
        multiplayerButton.GetComponent<GUITexture>().enabled = true;
        
        optionsButton.GetComponent<GUITexture>().enabled = true;
        
        quitButton.GetComponent<GUITexture>().enabled = true;
		
		title.GetComponent<GUITexture>().enabled = true;
		
		backButton.GetComponent<GUITexture>().enabled = false;
		
		if(connected)
		{
			if(choosingMode)
			{
				updateChoose();
			}
			
			if(usingMenu)
			{
				updateSelected();
			}
			
			if(continueMode || newGameMode)
			{
				updateSavePos();
			}
		}
	}
	
	/// <summary>
	/// keepTitle set to true leaves the title visible, as the slot screens do; set to false it
	/// hides the title too, as options does.
	/// </summary>
	public virtual void turnOffMenu(bool keepTitle)
	{
		usingMenu = false;
		
		continueButton.GetComponent<GUITexture>().enabled = false;
        
        newGameButton.GetComponent<GUITexture>().enabled = false;
        
        multiplayerButton.GetComponent<GUITexture>().enabled = false;
        
        optionsButton.GetComponent<GUITexture>().enabled = false;
        
        quitButton.GetComponent<GUITexture>().enabled = false;
		
		if(keepTitle == false)
		{
			title.GetComponent<GUITexture>().enabled = false;
		}
		
		backButton.GetComponent<GUITexture>().enabled = true;
		
		if(connected)
		{
			if(choosingMode)
			{
				updateChoose();
			}
			
			if(usingMenu)
			{
				updateSelected();
			}
			
			if(continueMode || newGameMode)
			{
				updateSavePos();
			}
		}
	}
	
	public virtual void updateChoose()
	{
		// Both buttons go grey first, then the one at choosePos turns blue at alpha 0.5; a
		// choosePos outside 1 to 2 leaves both grey.
		normalButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		hardButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		if(choosePos == 1)
		{
			normalButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.5f);
		}
		if(choosePos == 2)
		{
			hardButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.5f);
		}
	}
	
	/// <summary>
	/// Pressed tint: the same blue at alpha 0.25 on the chosen button only; the other button keeps
	/// its current colour.
	/// </summary>
	public virtual void selectedChoose()
	{
		if(choosePos == 1)
		{
			normalButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.25f);
		}
		if(choosePos == 2)
		{
			hardButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.25f);
		}
	}
	
	/// <summary>
	/// choseSlot sets choosingMode before calling this; the two fields are GUITexture references,
	/// so enabling them shows the buttons directly.
	/// </summary>
	public virtual void turnOnChoose()
	{
		choosingMode = true;
		
		normalButton.enabled = true;
		hardButton.enabled = true;
		
		if(connected)
		{
			if(choosingMode)
			{
				updateChoose();
			}
			
			if(usingMenu)
			{
				updateSelected();
			}
			
			if(continueMode || newGameMode)
			{
				updateSavePos();
			}
		}
	}
	
	public virtual void turnOffChoose()
	{
		choosingMode = false;
		
		normalButton.enabled = false;
		hardButton.enabled = false;
	}
	
	/// <summary>
	/// Resets all five buttons to grey at 0.5 in every channel, then colours the one at
	/// controllerPos blue; a position outside 0 to 2 leaves everything grey.
	/// </summary>
	public virtual void updateSelected()
	{
		
		continueButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		newGameButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		multiplayerButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		optionsButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		quitButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		
		if(controllerPos == 0)
		{
			continueButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.5f);
		}
		if(controllerPos == 1)
		{
			newGameButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.5f);
		}
		if(controllerPos == 2)
		{
			optionsButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.5f);
		}
		
	}
	
	/// <summary>
	/// Greys all five buttons without highlighting any.
	/// </summary>
	public virtual void unSelectAll()
	{
		
		continueButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		newGameButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		multiplayerButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		optionsButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		quitButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
	}
	
	/// <summary>
	/// Pressed tint for the main buttons, blue at alpha 0.25. Positions 0 to 2 map as in
	/// updateSelected; 3 also lights options and 4 lights quit.
	/// </summary>
	public virtual void selectedButton()
	{
		continueButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		newGameButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		multiplayerButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		optionsButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		quitButton.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		
		if(controllerPos == 0)
		{
			continueButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.25f);
		}
		if(controllerPos == 1)
		{
			newGameButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.25f);
		}
		if(controllerPos == 2)
		{
			optionsButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.25f);
		}
		if(controllerPos == 3)
		{
			optionsButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.25f);
		}
		if(controllerPos == 4)
		{
			quitButton.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1.0f, 0.25f);
		}
		
	}
	
	/// <summary>
	/// Pressed look for slots: the chosen slot drops to grey 0.25 and the others return to 0.5; its
	/// texture stays as updateSavePos set it.
	/// </summary>
	public virtual void selectedSave()
	{
		if(saveSlotPos == 1)
		{
			saveSlot1.GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
			saveSlot2.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			saveSlot3.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		}
		if(saveSlotPos == 2)
		{
			saveSlot1.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			saveSlot2.GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
			saveSlot3.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		}
		if(saveSlotPos == 3)
		{
			saveSlot1.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			saveSlot2.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			saveSlot3.GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
		}
	}
	
	/// <summary>
	/// Every slot is reset to grey and the saveWhite texture, then the slot at saveSlotPos gets
	/// saveBlue. With saveSlotPos from 1 to 3, exactly one slot shows blue.
	/// </summary>
	public virtual void updateSavePos()
	{
		saveSlot1.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		saveSlot2.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		saveSlot3.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
		
		saveSlot1.GetComponent<GUITexture>().texture = saveWhite;
		saveSlot2.GetComponent<GUITexture>().texture = saveWhite;
		saveSlot3.GetComponent<GUITexture>().texture = saveWhite;
		
		if(saveSlotPos == 1)
		{
			saveSlot1.GetComponent<GUITexture>().texture = saveBlue;
		}
		
		if(saveSlotPos == 2)
		{
			saveSlot2.GetComponent<GUITexture>().texture = saveBlue;
		}
		
		if(saveSlotPos == 3)
		{
			saveSlot3.GetComponent<GUITexture>().texture = saveBlue;
		}
	}
	
	/// <summary>
	/// Acts on a confirmed slot. In continue mode the slot is loaded only when its playerBlock is
	/// above 0 and choseHuman is 0; otherwise it goes to mode choice and a fresh game. A slot that
	/// was never saved reads playerBlock 0, since PlayerPrefs.GetInt returns 0 for a missing key,
	/// and one just made by newGame reads -1, so both go to mode choice.
	/// </summary>
	public virtual void choseSlot(int num)
	{
		if(continueMode)
		{
			int block = PlayerPrefs.GetInt("playerBlock" + num);
			int humanChosen = PlayerPrefs.GetInt("choseHuman" + num);
		
			if(block > 0 && humanChosen == 0)
			{
				loadGame(num);
			}
			else
			{
				// Both slot flags are cleared here, so the newGameMode branch below does not run a
				// second time for the same slot.
				chosenSlot = num;
				choosingMode = true;
				continueMode = false;
				newGameMode = false;
			
				saveSlot1.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
				saveSlot2.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
				saveSlot3.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
			
				turnOnChoose();
			}
		}
		
		if(newGameMode)
		{
			chosenSlot = num;
			choosingMode = true;
			continueMode = false;
			newGameMode = false;
			
			saveSlot1.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
			saveSlot2.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
			saveSlot3.SendMessage("turnOffSlot", SendMessageOptions.DontRequireReceiver);
			
			turnOnChoose();
		}
		
		if(connected)
		{
			if(choosingMode)
			{
				updateChoose();
			}
			
			if(usingMenu)
			{
				updateSelected();
			}
			
			if(continueMode || newGameMode)
			{
				updateSavePos();
			}
		}
	}
	
	/// <summary>
	/// Stores the slot as saveNum, then asks the fader to fade to loadLevelName. SendMessage
	/// without DontRequireReceiver logs an error if the fader has no fadeToLoad.
	/// </summary>
	public virtual void loadGame(int num)
	{
		PlayerPrefs.SetInt("saveNum", num);
		fader.SendMessage("fadeToLoad", loadLevelName);
	}
	
	/// <summary>
	/// Resets slot num and starts its scene. Per-slot data uses keys ending in the slot number, so
	/// "health" with slot 2 gives "health2"; settings keys such as "shadowSet" have no suffix and
	/// are shared by all slots.
	/// </summary>
	public virtual void newGame( int num )
	{
		
		/***BABY ADDITION***/
		PlayerPrefs.SetInt("saveNum", num);
		
		// The file is "SaveData", then the slot number, then ".xml", under persistentDataPath;
		// slot 3 gives SaveData3.xml.
		string path = Application.persistentDataPath;
		string file = "SaveData" + num + ".xml";

			// xml !!!
		
		if(File.Exists(Application.persistentDataPath + "/SaveData" + num + ".xml"))
		{
			// Only logs whether an earlier file exists; the file is replaced either way below.
			print ("file found");
		}
		else
		{
			print ("file not found");
		}
		
		StreamWriter sr= null;
		
		FileInfo xyz = new FileInfo(path + "/" + file);
		
		// FileInfo.Delete does nothing when the file is absent, so a first-time slot goes straight
		// on to CreateText.
		xyz.Delete();
		
		// CreateText makes a new empty file; three entries numbered 0 to 2 follow, each a type
		// plus x, y and z, with x at 0, 37 and 74.
		sr = xyz.CreateText();
		
		/***BABY ADDITION***/
		sr.WriteLine("<0><type>orchard-save-large01(Clone)</type><x>0</x><y>0</y><z>0</z></0>");  // count 0
		sr.WriteLine("<1><type>orchard-lesscommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>");
		sr.WriteLine("<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>");

				
		// Closing flushes the writer; before this, the written text is not guaranteed to be on
		// disk.
		sr.Close();
		
		
		/***BABY ADDITION***/
		int shadowSet = PlayerPrefs.GetInt("shadowSet");
		int dofSet = PlayerPrefs.GetInt("dofSet");
		int bloomSet = PlayerPrefs.GetInt("bloomSet");
		int sunshaftSet = PlayerPrefs.GetInt("sunshaftSet");
		int contrastSet = PlayerPrefs.GetInt("contrastSet");
		int vignetteSet = PlayerPrefs.GetInt("vignetteSet");
		int grainSet = PlayerPrefs.GetInt("grainSet");
		int tutorialSet = PlayerPrefs.GetInt("tutorialSet");
		float volumeSet = PlayerPrefs.GetFloat("volumeSet");
	          
		// playerBlock -1 makes choseSlot send this slot to mode choice rather than load it, until
		// a value above 0 is stored.
		PlayerPrefs.SetInt("playerBlock" + num, -1);
		PlayerPrefs.SetInt("health" + num, 10);
		
		PlayerPrefs.SetFloat("hunger" + num, 10);
		PlayerPrefs.SetFloat("energy" + num, 10);
		PlayerPrefs.SetInt("experience" + num, 0);
		PlayerPrefs.SetInt("currentBlock" + num, 0);
		
		PlayerPrefs.SetInt("deerType" + num, 0);

		PlayerPrefs.SetInt("questNum" + num, 0);
		PlayerPrefs.SetInt("questStage" + num, 0);
		PlayerPrefs.SetInt("lastKill" + num, 0);
		
		PlayerPrefs.SetInt("altarStage" + num, 0);
		PlayerPrefs.SetInt("relicStage" + num, 0);
		
		PlayerPrefs.SetInt("reincarnationType" + num, 0);
		
		PlayerPrefs.SetString("lastWeatherUsed" + num, "");
			
		PlayerPrefs.SetString("currentBiome" + num, "");
		
		PlayerPrefs.SetInt("biomeCount" + num, 0);
		PlayerPrefs.SetInt("saveCount" + num, 0);
		PlayerPrefs.SetInt("elderCount" + num, 0);
		PlayerPrefs.SetInt("uncommonCount" + num, 0);
		PlayerPrefs.SetInt("questCount" + num, 0);
		PlayerPrefs.SetInt("altarCount" + num, 0);
		
		PlayerPrefs.SetFloat("lastPosX" + num, 0);
		PlayerPrefs.SetFloat("lastPosY" + num, 0);
		
		PlayerPrefs.SetFloat("darkKarma" + num, 0);
		PlayerPrefs.SetFloat("lightKarma" + num, 0);
		PlayerPrefs.SetInt("darkPowerRank" + num, 0);
		PlayerPrefs.SetInt("lightPowerRank" + num, 0);
		PlayerPrefs.SetInt("powerLimit" + num, 0);
		
		PlayerPrefs.SetInt("dashPower" + num, 0);
		PlayerPrefs.SetInt("jumpPower" + num, 0);
		PlayerPrefs.SetInt("razorPower" + num, 0);
		PlayerPrefs.SetInt("antlerPower" + num, 0);
		
		PlayerPrefs.SetFloat("playerX" + num, 0);
		PlayerPrefs.SetFloat("playerY" + num, 0);
		
		PlayerPrefs.SetInt("days" + num, 0);
		
		PlayerPrefs.SetFloat("saveX" + num, 0);
		PlayerPrefs.SetFloat("saveY" + num, 0);
		PlayerPrefs.SetInt("saveBlock" + num, 0);
		
		PlayerPrefs.SetInt("matchesPickup" + num, 0);
		
		PlayerPrefs.SetInt("choseHuman" + num, 0);
		PlayerPrefs.SetInt("babyDeerCount" + num, 0);
		
		PlayerPrefs.SetInt("falconNumber" + num, 0);
		
		PlayerPrefs.SetInt("foodAchieve" + num, 0);
		PlayerPrefs.SetInt("cowsKilled" + num, 0);
		PlayerPrefs.SetInt("friendlyDeerKilled" + num, 0);
		PlayerPrefs.SetInt("hunterFreezeCount" + num, 0);
		PlayerPrefs.SetInt("turnipCount" + num, 0);
		PlayerPrefs.SetInt("eggCount" + num, 0);
		PlayerPrefs.SetInt("cabbageCount" + num, 0);
		PlayerPrefs.SetInt("mushroomCount" + num, 0);
		PlayerPrefs.SetInt("daysWithoutKilling" + num, 0);
		PlayerPrefs.SetInt("foxFireKilled" + num, 0);
		
		PlayerPrefs.SetFloat("sunPos" + num, 0);
		PlayerPrefs.SetFloat("sunGoTime" + num, 0);
		PlayerPrefs.SetString("sunDay" + num, "");
		PlayerPrefs.SetString("sunNight" + num, "");
		
		PlayerPrefs.SetFloat("moonPos" + num, 0);
		PlayerPrefs.SetFloat("moonGoTime" + num, 0);
		PlayerPrefs.SetString("moonDay" + num, "");
		PlayerPrefs.SetString("moonNight" + num, "");
		
		PlayerPrefs.SetInt("firstBaby" + num, 0);
		PlayerPrefs.SetInt("firstPower" + num, 0);
		PlayerPrefs.SetInt("gameFinished" + num, 0);
		
		PlayerPrefs.SetInt("deerSaved" + num, 0);
		
		// Fifteen numbered pairs of Id and Amount keys; with slot 2, i = 0 gives slot1Id2 and i =
		// 14 gives slot15Amount2.
		for(int i=0; i<15; i++)
		{
			PlayerPrefs.SetInt("slot" + (i+1) + "Id" + num, 0);
			PlayerPrefs.SetInt("slot" + (i+1) + "Amount" + num, 0);
		}
		
		// Six assign pairs, assign1 to assign6, with keys built the same way.
		for(int i=0; i<6; i++)
		{
			PlayerPrefs.SetInt("assign" + (i+1) + "Id" + num, 0);
			PlayerPrefs.SetInt("assign" + (i+1) + "Amount" + num, 0);
		}
		
		PlayerPrefs.SetFloat("startTime" + num, 0);
		
		PlayerPrefs.SetInt("rescueDeer" + num, 0);
		PlayerPrefs.SetInt("isCarnivore" + num, 0);
		
		PlayerPrefs.SetInt("luck" + num, 0);
		PlayerPrefs.SetInt("killedInSpikes" + num, 0);
		
		PlayerPrefs.SetInt("lifeEssence" + num, 0);
		PlayerPrefs.SetInt("lastKill" + num, 0);
		
		PlayerPrefs.SetInt("isBeginning" + num, 0);
		PlayerPrefs.SetInt("witchHazel" + num, 0);
		
		PlayerPrefs.SetInt("congregation" + num, 0);
		PlayerPrefs.SetInt("leapoffaith" + num, 0);
		PlayerPrefs.SetInt("monocle" + num, 0);
		PlayerPrefs.SetInt("risenSub" + num, 0);
		PlayerPrefs.SetInt("skunksGone" + num, 0);
		PlayerPrefs.SetInt("familyPicture" + num, 0);
		PlayerPrefs.SetInt("rescueDeer" + num, 0);
		
		// Writes back, unchanged, the settings read before the per-slot reset, so they leave this
		// method with the values they had on entry.
		PlayerPrefs.SetInt("shadowSet", shadowSet);
		PlayerPrefs.SetInt("dofSet", dofSet);
		PlayerPrefs.SetInt("bloomSet", bloomSet);
		PlayerPrefs.SetInt("sunshaftSet", sunshaftSet);
		PlayerPrefs.SetInt("contrastSet", contrastSet);
		PlayerPrefs.SetInt("vignetteSet", vignetteSet);
		PlayerPrefs.SetInt("grainSet", grainSet);
		PlayerPrefs.SetInt("tutorialSet", tutorialSet);
		PlayerPrefs.SetFloat("volumeSet", volumeSet);
		
		// Global flag with no slot suffix, set on every new game.
		PlayerPrefs.SetInt("firstTimeLoaded", 1);

        // Starts the scene named by startLevelName, "nightScene" unless changed in the Inspector,
        // rather than the loadLevelName used for a loaded slot.
        fader.SendMessage("fadeToLoad", startLevelName);
		
				
	}
	
	/// <summary>
	/// Same path as choosing new game by keyboard or pad, for callers outside Update.
	/// </summary>
	public virtual void gotNewGameButton()
	{
		useNewGameMode();
	}
	
	/// <summary>
	/// Same path as choosing continue by keyboard or pad, for callers outside Update.
	/// </summary>
	public virtual void gotLoadGameButton()
	{
		useContinueMode();
	}

}
