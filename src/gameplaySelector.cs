//gameplaySelector.cs
//controls the animal's skills using the gui slots as input methods

using System.Collections;
using UnityEngine;

/// <summary>
/// Tracks which of six item slots is selected and sends the selected slot's skill to the player.
/// Number keys, bumpers and switchAssign move assignSlot and the selector, and each such change
/// calls resetBar, which raises the bar and restarts a three-second timer. Once that timer runs
/// out, Update slides the bar back down and, if no controller is attached, asks itemBarButton to
/// show its button. updateSlotId fills the id and amount arrays that travel with the power message,
/// and a coroutine polls joystick names each second to keep connected current.
/// </summary>
public class gameplaySelector : MonoBehaviour
{
	public GUITexture selector;
	public GUITexture[] slots;
	public GUIText[] amounts;
	public GUITexture mobilePowerButton;
	public GameObject itemBarButton;

	/// <summary>
	/// 1-based (1–6); every array lookup subtracts 1.
	/// </summary>
	private int assignSlot = 1;
	/// <summary>
	/// Starting at 3 lets the bar begin sliding to its resting place on the first frame instead of
	/// after a three-second wait.
	/// </summary>
	private float counter = 3;
	private float goTime;
	private float[] slotId;
	private float[] slotAmount;
	private GameObject player;
	private int reincarnationType;
	private bool canUsePower = true;
	private bool mobilePositionState = true;
	private int saveNum;
	private bool showingButton;
	private bool connected = false;

	void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		slotId = new float[] {0,0,0,0,0,0};
		slotAmount = new float[] {0,0,0,0,0,0};
		// The player is looked up by name only in offline play; otherwise it stays null until
		// getPlayer supplies it, and the power checks below skip on null.
		if(!Network.isServer && !Network.isClient)
		{
			player = GameObject.Find("Player");
		}
		// Only a value of 0 allows powers to fire, by touch or by button.
		reincarnationType = PlayerPrefs.GetInt("reincarnationType"+saveNum);
		
		mobilePowerButton.texture = slots[assignSlot-1].texture;
	}

	//Determines whether a controller is plugged in or not.
	IEnumerator CheckForControllers ()
	{
		// Runs for the object's lifetime with a one-second wait, started from Awake, and logs only
		// when the connected state changes.
		while(true)
		{
			string[] controllers = Input.GetJoystickNames();
			
			// Check if the controller state has changed
			if (!connected && controllers.Length > 0)
			{
				// The controller has been connected
				connected = true;
				Debug.Log("Connected");
			}
			else if (connected && controllers.Length == 0)
			{
				// The controller has been disconnected
				connected = false;
				Debug.Log("Disconnected");
			}
			yield return new WaitForSeconds(1);
		}
	}

	void Awake ()
	{
		StartCoroutine(CheckForControllers());
	}

	void Update()
	{
	//Algorithms to determine which skill in inventory slots is being pressed
	//This is so that holding a button won't actively fire the weapon for melees and missiles
	//it will only fire once when pressed.

		if(Time.timeScale == 1)//only works when the game isn't paused
		{
			if(Input.touchCount > 0) //touch screen input
			{
				foreach(Touch touch in Input.touches)
				{
					// The touch zone is the bottom quarter of the screen between 2/3 and 4/5 of
					// its width, using integer division: width 1000 gives 666 to 800, and height
					// 600 gives y below 150.
					if((touch.position.x > Screen.width/3*2) && (touch.position.x < Screen.width/5*4) && (touch.position.y < Screen.height/4))
					{
						// Acting only on TouchPhase.Began means a held touch fires once; the
						// message carries the 1-based slot number and that slot's id.
						if(touch.phase == TouchPhase.Began && reincarnationType == 0 && canUsePower == true && player!=null)
						{
							player.BroadcastMessage("checkAssignType",new Vector2(assignSlot,slotId[assignSlot-1]),SendMessageOptions.DontRequireReceiver);
						}
					}
					// Sent for any ending touch anywhere on screen, whether or not canUsePower is
					// set.
					if(touch.phase == TouchPhase.Ended && reincarnationType == 0 && player!=null)
					{
						player.BroadcastMessage("mobilePowerButtonUp",new Vector2(assignSlot,slotId[assignSlot-1]),SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			if(Input.GetButtonDown("key1power") || Input.GetButtonDown("p1power"))
			{
				if(reincarnationType == 0 && canUsePower == true && player!=null)
				{
					player.BroadcastMessage("checkAssignType",new Vector2(assignSlot,slotId[assignSlot-1]),SendMessageOptions.DontRequireReceiver);
				}
			}
			if(Input.GetKeyDown("1"))
			{
				assignSlot = 1;
				Vector3 pos = selector.transform.position;
				pos.x = slots[0].transform.position.x;
				selector.transform.position = pos;
				resetBar();
			}
			if(Input.GetKeyDown("2"))
			{
				assignSlot = 2;
				Vector3 pos2 = selector.transform.position;
				pos2.x = slots[1].transform.position.x;
				selector.transform.position = pos2;
				resetBar();
			}
			if(Input.GetKeyDown("3"))
			{
				assignSlot = 3;
				Vector3 pos3 = selector.transform.position;
				pos3.x = slots[2].transform.position.x;
				selector.transform.position = pos3;
				resetBar();
			}
			if(Input.GetKeyDown("4"))
			{
				assignSlot = 4;
				Vector3 pos4 = selector.transform.position;
				pos4.x = slots[3].transform.position.x;
				selector.transform.position = pos4;
				resetBar();
			}
			if(Input.GetKeyDown("5"))
			{
				assignSlot = 5;
				Vector3 pos5 = selector.transform.position;
				pos5.x = slots[4].transform.position.x;
				selector.transform.position = pos5;
				resetBar();
			}
			if(Input.GetKeyDown("6"))
			{
				assignSlot = 6;
				Vector3 pos6 = selector.transform.position;
				pos6.x = slots[5].transform.position.x;
				selector.transform.position = pos6;
				resetBar();
			}
			// The slot index is clamped to 1–6, but resetBar still runs at either end, so pressing
			// past the edge still raises the bar.
			if(Input.GetButtonDown("p1leftbumper") || Input.GetButtonDown("key1barleft"))
			{
				if(assignSlot > 1)
				{
					assignSlot--;
					Vector3 pos7 = selector.transform.position;
					pos7.x = slots[assignSlot-1].transform.position.x;
					selector.transform.position = pos7;
				}
				resetBar();
			}
			if(Input.GetButtonDown("p1rightbumper") || Input.GetButtonDown("key1barright"))
			{
				if(assignSlot < 6)
				{
					assignSlot++;
					Vector3 pos8 = selector.transform.position;
					pos8.x = slots[assignSlot-1].transform.position.x;
					selector.transform.position = pos8;
				}
				resetBar();
			}
		}
		else
		{
			// While timeScale is not 1, the bar is held at its lowered position of -0.1.
			Vector3 position = transform.position;
			position.y = -0.1f;
			transform.position = position;
		}
	//animates the itemBar from the bottom of the screen to the top
		counter += Time.deltaTime; //3 seconds allows the player to concentrate on the game for a bit
		if(counter > 3)
		{
			goTime += Time.deltaTime;
			Vector3 posV = transform.position;
			// The lerp starts from the current y each frame, so the slide eases out and reaches
			// -0.1 once goTime hits 1.
			posV.y = Mathf.Lerp(transform.position.y,-0.1f,goTime);
			transform.position = posV;
			// The button request goes out once per reset, half a second into the slide, and only
			// when no controller is connected.
			if(showingButton != true && goTime >= 0.5f && connected == false)
			{
				itemBarButton.SendMessage("showButton",SendMessageOptions.DontRequireReceiver);
				showingButton = true;
			}
		}
		
		// The mobile button mirrors the selected slot's texture, except while it shows the texture
		// named button-mobile; a null texture is refilled too.
		if(mobilePowerButton.texture != null) //fixes a corner case in which the player creates the mobilePowerButton by removing the itemBar
		{
			if(mobilePowerButton.texture.name != "button-mobile")
			{
				mobilePowerButton.texture = slots[assignSlot-1].texture;
			}
		}
		else
		{
			mobilePowerButton.texture = slots[assignSlot-1].texture;
		}
	}

	/// <summary>
	/// Raises the bar to y 0.065 and restarts the three-second delay and the button request.
	/// </summary>
	public void resetBar() //when the itemBar is interacted with, give some time for the player to concentrate
	{
		Vector3 position = transform.position;
		position.y = 0.065f;
		transform.position = position;
		counter = 0;
		goTime = 0;
		showingButton = false;
	}

	public void updateSlotId(Vector3 param)
	{
		// param.x is a 0-based slot index, y the id and z the count; a count shown as text only
		// when above 1, and any index above 5 throws.
		slotId[(int)param.x] = param.y;
		slotAmount[(int)param.x] = param.z;
		if(param.z > 1)
		{
			amounts[(int)param.x].GetComponent<GUIText>().text = slotAmount[(int)param.x].ToString();
		}
		else
		{
			amounts[(int)param.x].GetComponent<GUIText>().text = null;
		}
	}

	public void switchAssign(string name)
	{
		if(name == "slot1")
		{
			assignSlot = 1;
			Vector3 pos2 = selector.transform.position;
			pos2.x = slots[0].transform.position.x;
			selector.transform.position = pos2;
			resetBar();
		}
		if(name == "slot2")
		{
			assignSlot = 2;
			Vector3 pos3 = selector.transform.position;
			pos3.x = slots[1].transform.position.x;
			selector.transform.position = pos3;
			resetBar();
		}
		if(name == "slot3")
		{
			assignSlot = 3;
			Vector3 pos4 = selector.transform.position;
			pos4.x = slots[2].transform.position.x;
			selector.transform.position = pos4;
			resetBar();
		}
		if(name == "slot4")
		{
			assignSlot = 4;
			Vector3 pos5 = selector.transform.position;
			pos5.x = slots[3].transform.position.x;
			selector.transform.position = pos5;
			resetBar();
		}
		if(name == "slot5")
		{
			assignSlot = 5;
			Vector3 pos6 = selector.transform.position;
			pos6.x = slots[4].transform.position.x;
			selector.transform.position = pos6;
			resetBar();
		}
		if(name == "slot6")
		{
			assignSlot = 6;
			Vector3 pos7 = selector.transform.position;
			pos7.x = slots[5].transform.position.x;
			selector.transform.position = pos7;
			resetBar();
		}
	}

	public void buttonPressed()
	{
		resetBar();
	}

	public IEnumerator playerIsToad()
	{
		// Powers stay blocked for ten seconds; when calls overlap, the first to finish turns them
		// back on.
		canUsePower = false;
		yield return new WaitForSeconds(10);
		canUsePower = true;
	}

	public void dropItemBar()
	{
		mobilePositionState = false;
	}

	public void recoverItemBar()
	{
		mobilePositionState = true;
	}

	public void getPlayer(GameObject other)
	{
		player = other;
	}
}
