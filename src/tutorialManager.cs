/*
 * Shows timed two-line hints over a translucent box. setTutorial picks the text by hint number,
 * Update fades the box and both lines in, setFadeOut holds them for five seconds, and Update then
 * fades them out. The shared flags fadeIn, fadeOut and canFade pass control between these steps,
 * and canFade lets only one hint run at a time. A background poll keeps connected current so each
 * hint can pick controller or touch wording, and some hints queue a follow-up hint through
 * prePrepTutorial.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tutorialManager : MonoBehaviour
{
	public GUIText line1;
	public GUIText line2;
	private bool fadeIn, fadeOut, canFade;
	/// <summary>
	/// Refreshed every two seconds by CheckForControllers and read only when a hint's text is
	/// chosen.
	/// </summary>
	private bool connected;

	/// <summary>
	/// canFade starts true so the first trigger can show a hint; it goes false while a hint waits
	/// or is up and only returns to true when the fade-out finishes or forceOff runs.
	/// </summary>
	public tutorialManager()
	{
		canFade = true;
	}

	public virtual void Start()
	{
		StartCoroutine(CheckForControllers());

		// A stored 1 switches the whole object off for this session. Any other value, including 0
		// for a missing key, keeps it active.
		int setTutorial = PlayerPrefs.GetInt("tutorialSet"); //if we already went through the tutorial, remove this
		if (setTutorial == 1)
			gameObject.SetActive(false);
	}

	public virtual IEnumerator CheckForControllers()
	{
		while (true)
		{
			//see if a controller is connected, otherwise default to keyboard
			string[] controllers = Input.GetJoystickNames ();
			if (controllers.Length > 0)
				connected = true;
			else
				connected = false;
				
			// The two-second wait keeps the joystick query from running every frame.
			yield return new WaitForSeconds(2);
		}
	}

	public virtual void Update()
	{		
		//fade in tutorial
		if (fadeIn)
		{
			//alpha background
			float a = GetComponent<GUITexture>().color.a + (Time.deltaTime * 1.5f);
			// The box gains 1.5 alpha per second, so from 0 it reaches the 0.5 stop after about
			// 0.33 s.
			Color c = GetComponent<GUITexture>().color;
			c.a = a;
			GetComponent<GUITexture>().color = c;
			
			//alpha line1
			float b = line1.GetComponent<GUIText>().color.a + (Time.deltaTime * 3);
			// line1 rises at 3 per second, so it is near full alpha when the box reaches 0.5.
			Color d = line1.GetComponent<GUIText>().color;
			d.a = b;
			line1.GetComponent<GUIText>().color = d;
			
			//alpha line2
			float e = line1.GetComponent<GUIText>().color.a;
			// line2 copies line1's new alpha rather than fading on its own, which keeps both lines
			// in step.
			Color f = line2.GetComponent<GUIText>().color;
			f.a = e;
			line2.GetComponent<GUIText>().color = f;
			
			// Clearing fadeIn here ends this block, so setFadeOut is started once per hint.
			if (GetComponent<GUITexture>().color.a >= .5f)
			{
				fadeIn = false;
				StartCoroutine(setFadeOut());
			}
		}
		
		//fade out tutorial
		if (fadeOut)
		{
			//alpha background
			float a = GetComponent<GUITexture>().color.a - (Time.deltaTime * 1.5f);
			// Uses the same rates in reverse: the box falls from 0.5 to 0 in about 0.33 s while
			// line1 falls from about 1 over the same time.
			Color c = GetComponent<GUITexture>().color;
			c.a = a;
			GetComponent<GUITexture>().color = c;
			
			//alpha line1
			float b = line1.GetComponent<GUIText>().color.a - (Time.deltaTime * 3);
			Color d = line1.GetComponent<GUIText>().color;
			d.a = b;
			line1.GetComponent<GUIText>().color = d;
			
			//alpha line2
			float e = line1.GetComponent<GUIText>().color.a;
			Color f = line2.GetComponent<GUIText>().color;
			f.a = e;
			line2.GetComponent<GUIText>().color = f;
			
			if (GetComponent<GUITexture>().color.a <= 0)
			{
				fadeOut = false;
				// Reopens setTutorial for the next hint.
				canFade = true;
			}
		}
	}
	
	/// <summary>
	/// type.x is the hint number and type.y a delay in seconds before it shows. An x of 0, or
	/// canFade being false, makes the call do nothing. Numbers outside 1 to 12 still set fadeIn
	/// with whatever text was last shown.
	/// </summary>
	public virtual IEnumerator setTutorial(Vector2 type)
	{
		if (canFade && type.x != 0)
		{
			// canFade is cleared before the delay, so a hint arriving during it is dropped.
			canFade = false;
			if (type.y != 0)
				yield return new WaitForSeconds(type.y);

			bool usingSwipe = false;
			bool usingButton = false;
			// swipeSet 0 selects swipe and buttonSet 1 overrides it. If neither holds, both stay
			// false and hint 2 without a controller leaves the old text in place.
			if (PlayerPrefs.GetInt("swipeSet") == 0)
			{
				usingSwipe = true;
				usingButton = false;
			}
			if (PlayerPrefs.GetInt("buttonSet") == 1)
			{
				usingSwipe = false;
				usingButton = true;
			}
			
			//setup for adding tutorials
			if (type.x == 1) //controller menu
			{
				// Queues hint 5 six seconds from now. The current hint takes about 0.33 s in, 5 s
				// held and 0.33 s out, so canFade is true again before hint 5 asks. Hints 5, 7 and
				// 9 chain the same way, to 6, 8 and 10.
				prePrepTutorial(5);
				if (connected)
				{
					line1.GetComponent<GUIText>().text = "Press Y to open inventory";
					line2.GetComponent<GUIText>().text = "and manage items and powers.";
				}
				else
				{
					line1.GetComponent<GUIText>().text = "Press stats in the top left";
					line2.GetComponent<GUIText>().text = "corner to open inventory.";
				}
			}
			
			// Without braces, this if covers only the following if/else, which holds all of hint
			// 2's text.
			if (type.x == 2) //controller attack
				if (connected)
				{
					line1.GetComponent<GUIText>().text = "To attack, move toward an";
					line2.GetComponent<GUIText>().text = "enemy and press the X Button.";
				}
				else
				{
					if (usingSwipe)
					{
						line1.GetComponent<GUIText>().text = "To attack, swipe left or";
						line2.GetComponent<GUIText>().text = "right in middle of screen.";
					}
					if (usingButton)
					{
						GameObject.Find("GUI/skill-mobile").SendMessage("doFlash", SendMessageOptions.DontRequireReceiver);
						line1.GetComponent<GUIText>().text = "To attack, move toward an";
						line2.GetComponent<GUIText>().text = "enemy and press S button.";
					}
				}
			
			if (type.x == 3) //controller eat
			{
				if (connected)
					line1.GetComponent<GUIText>().text = "Press down on controller to";
				else
					line1.GetComponent<GUIText>().text = "Tap middle of screen";
				line2.GetComponent<GUIText>().text = "eat food and replenish hunger.";
			}
			
			if (type.x == 4) //controller interact
			{
				if (connected)
					line1.GetComponent<GUIText>().text = "Press down on controller to";
				else
					line1.GetComponent<GUIText>().text = "Tap middle of screen";
				line2.GetComponent<GUIText>().text = "interact with others.";
			}
			
			if (type.x == 5) //assigning items in inventory
			{
				prePrepTutorial(6);
				line1.GetComponent<GUIText>().text = "Assign items and powers to 1-6";
				line2.GetComponent<GUIText>().text = "slots in inventory.";
			}
			
			if (type.x == 6) //using items and powers
			{
				if (connected)
					line1.GetComponent<GUIText>().text = "Use bumpers to select items";
				else
					line1.GetComponent<GUIText>().text = "Press 1-6 to select items and";
				
				if (connected)
					line2.GetComponent<GUIText>().text = "and powers. Press B to use.";
				else
				{
					GameObject.Find("GUI/power-mobile").SendMessage("doTextureFlash", SendMessageOptions.DontRequireReceiver);
					line2.GetComponent<GUIText>().text = "powers. Press button to use.";
				}
			}
			
			if (type.x == 7) //baby respawning
			{
				prePrepTutorial(8);
				line1.GetComponent<GUIText>().text = "You respawn as the baby if you";
				line2.GetComponent<GUIText>().text = "die! Keep them alive!";
			}
			
			if (type.x == 8) //making child sit
			{
				if (connected)
				{
					line1.GetComponent<GUIText>().text = "Press down with controller next";
					line2.GetComponent<GUIText>().text = "to a baby to make them sit.";
				}
				else
				{
					line1.GetComponent<GUIText>().text = "While next to a baby, tap middle";
					line2.GetComponent<GUIText>().text = "of screen to make them sit";
				}
			}

			if (type.x == 9) //power placement
			{
				prePrepTutorial(10);
				line1.GetComponent<GUIText>().text = "Assign powers to one of the";
				line2.GetComponent<GUIText>().text = "assign slots in inventory.";
			}
			
			if (type.x == 10) //using powers
			{
				if (connected)
					line1.GetComponent<GUIText>().text = "Use bumpers to select powers,";
				else
					line1.GetComponent<GUIText>().text = "Click gold arrow below, select";
				
				if (connected)
					line2.GetComponent<GUIText>().text = "then Press B to use.";
				else
					line2.GetComponent<GUIText>().text = "slot to choose items/powers.";
			}
			
			if (type.x == 11) //picking up relic
			{
				line1.GetComponent<GUIText>().text = "You found your first relic!";
				line2.GetComponent<GUIText>().text = "These can be placed in altars.";
			}
			
			if (type.x == 12) //respawn in deer
			{
				line1.GetComponent<GUIText>().text = "You'll respawn once a player";
				line2.GetComponent<GUIText>().text = "mates with a deer.";
			}
			
			//set to fade in
			fadeIn = true;
		}
	}
	
	/// <summary>
	/// The five-second wait is how long a hint stays fully shown before Update fades it out.
	/// </summary>
	public virtual IEnumerator setFadeOut()
	{
		//once fully alpha, wait a bit and fade back out
		yield return new WaitForSeconds(5.0f);
		fadeOut = true;
	}
	
	/// <summary>
	/// Hides any hint at once. A setFadeOut or prepPostTutorial coroutine already waiting keeps
	/// running, so it can still start a fade-out or a queued hint afterwards.
	/// </summary>
	public virtual void forceOff()
	{
		fadeIn = false;
		fadeOut = false;
		canFade = true;
		
		//make alpha 0 on main box
		float a = 0;
		Color c = GetComponent<GUITexture>().color;
		c.a = a;
		GetComponent<GUITexture>().color = c;
		
		//make alpha 0 on line1
		float b = 0;
		Color d = line1.GetComponent<GUIText>().color;
		d.a = b;
		line1.GetComponent<GUIText>().color = d;
		
		//make alpha 0 on line2
		float e = 0;
		Color f = line2.GetComponent<GUIText>().color;
		f.a = e;
		line2.GetComponent<GUIText>().color = f;
	}
	
	public virtual void prePrepTutorial(int type)
	{
		StartCoroutine(prepPostTutorial(type));
	}
	
	public virtual IEnumerator prepPostTutorial(int type)
	{
		yield return new WaitForSeconds(6.0f);
		// A delay of 0 shows the queued hint without a further wait. If another hint is up then,
		// canFade is false and this one is dropped.
		StartCoroutine(setTutorial(new Vector2(type,0)));
	}
}
