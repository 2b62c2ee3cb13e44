/*
 * Moves a player tagged Player or invisible to the destination object. The move happens on one of
 * three inputs: an up input while the player stands in this trigger, a tap in the middle third of
 * the screen, or simply entering when enterOnTouch is set. Trigger enter and exit keep target and
 * playerHere current and show or hide a bobbing arrow; an outside door also copies the live
 * position into the save slot when its game mode is 1. doTeleport fades the screen, notifies the
 * player and the generators, waits, moves the player and camera, then fades back. A half-second
 * cooldown is restarted by resetUseDoor, which is also sent to the destination object.
 */
using UnityEngine;
using System.Collections;

public class doorTeleporter : MonoBehaviour {
	public GameObject destination;
	public GameObject arrow;
	public bool outsideDoor;
	public bool insideDoor;
	public bool enterOnTouch;
	private bool arrowOn = false;
	private bool mobilePressed = false;
	/// <summary>
	/// Key and pad input is ignored while this is false; Update sets it true once useCounter passes
	/// 0.5 s.
	/// </summary>
	private bool canUseDoor = false;
	private float useCounter = 0.0f;
	private bool playerHere = false;
	private GameObject target;
	
	void  Start (){
		// The door's own mesh is never shown; the arrow becomes visible only while a player is
		// inside the trigger.
		GetComponent<Renderer>().enabled = false;
		arrow.GetComponent<Renderer>().enabled = false;
	}
	void  Update (){
		if(arrowOn == true){
			// Bobs the arrow between local y 1.5 - 1/6 and 1.5 + 1/6 (about 1.33 to 1.67), roughly
			// 1.3 cycles per second.
			float sineCurve = 1.5f + Mathf.Sin(8*Time.time)/6;
			Vector3 arrowPos = arrow.transform.localPosition;
			arrowPos.y = sineCurve;
			arrow.transform.localPosition = arrowPos;
		}
		if(canUseDoor == false){
			useCounter += Time.deltaTime;
			if(useCounter > 0.5f){
				canUseDoor = true;
			}
		}
		if(Input.touchCount > 0){
			// mobilePressed stays true until every finger lifts, so one held touch starts at most
			// one teleport.
			if(mobilePressed == false){
				//mobile controls
				foreach(Touch touch in Input.touches){
					//left
					if(touch.position.x > Screen.width / 3){
						//right
						if(touch.position.x < Screen.width / 3 * 2){
							//middle
							if(touch.phase == TouchPhase.Began){
								// The touch path skips the canUseDoor and timeScale checks and
								// goes through doDoor.
								if(target != null && playerHere == true){
									mobilePressed = true;
									StartCoroutine(doDoor(target));
								}
							}
						}
					}
				}
			}
		} else {
			mobilePressed = false;
		}
	}
	void OnTriggerStay (Collider other){
		// Key and pad input works only at timeScale 1, so a paused game ignores the door.
		if(Time.timeScale == 1 && canUseDoor == true){
			// Axis checks stay true every frame the stick is held; doTeleport calls resetUseDoor
			// at once, so later frames wait out the cooldown again.
			if(Input.GetButtonDown("key1down") || Input.GetAxis("p1vertical") > 0.75f||Input.GetAxis("win-dpad-vert") > 0.75f||Input.GetAxis("lin-dpad-vert") > 0.75f||Input.GetKeyDown(KeyCode.Menu)){
				if(other.tag == "Player" || other.tag == "invisible"){
					StartCoroutine(doTeleport(other.gameObject));
				}
			}
			// The controller's left-stick Y axis uses a lower 0.5 threshold than the other axes.
			if(OuyaSDK.OuyaInput.GetAxis(0,OuyaSDK.OuyaController.AXIS_LS_Y) > 0.5f){
				if(other.tag == "Player" || other.tag == "invisible"){
					StartCoroutine(doTeleport(other.gameObject));
				}
			}
		}
	}
	IEnumerator doDoor(GameObject other){
		// The destination's cooldown is restarted before the 0.1 s wait and again inside
		// doTeleport after the move.
		destination.SendMessage("resetUseDoor",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(doTeleport(other));
	}
	void resetUseDoor(){
		canUseDoor = false;
		useCounter = 0.0f;
	}
	void OnTriggerEnter (Collider other){
		if(other.tag == "Player" || other.tag == "invisible"){
			// With enterOnTouch set, the teleport starts and the code below still marks the player
			// as present.
			if(enterOnTouch == true){
				StartCoroutine(doTeleport(other.gameObject));
			}
			arrowOn = true;
			arrow.GetComponent<Renderer>().enabled = true;
			if(outsideDoor == true){
				//saves the game
				int saveNum = PlayerPrefs.GetInt("saveNum");
				int mode = PlayerPrefs.GetInt("gameMode"+saveNum);
				if(mode == 1){
					PlayerPrefs.SetFloat("saveX"+saveNum,PlayerPrefs.GetFloat("playerX"+saveNum));
					PlayerPrefs.SetFloat("saveY"+saveNum,PlayerPrefs.GetFloat("playerY"+saveNum));
					PlayerPrefs.SetInt("saveBlock"+saveNum,PlayerPrefs.GetInt("playerBlock"+saveNum));
					var gui = GameObject.Find("GUI");
					gui.BroadcastMessage("savedGameFade",SendMessageOptions.DontRequireReceiver);
				}
			}
			playerHere = true;
			target = other.gameObject;
		}
	}
	void OnTriggerExit (Collider other){
		if(other.tag == "Player" || other.tag == "invisible"){
			arrowOn = false;
			arrow.GetComponent<Renderer>().enabled = false;
			playerHere = false;
			target = null;
		}
	}
	IEnumerator doTeleport (GameObject other){
		resetUseDoor();
		var fader = GameObject.Find("GUI/essenceFader");
		var cam = GameObject.Find("001 - Camera/Gameplay Camera");
		var generator = GameObject.Find("Generators");
		fader.SendMessage("fastFadeIn",SendMessageOptions.DontRequireReceiver);
		other.BroadcastMessage("usedDoor",SendMessageOptions.DontRequireReceiver);
		if(insideDoor == true){
			generator.BroadcastMessage("wentOutdoors",SendMessageOptions.DontRequireReceiver);
		}
		if(outsideDoor == true){
			generator.BroadcastMessage("wentIndoors",SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(0.375f);
		// The player lands one unit above the destination's pivot, after the 0.375 s wait that
		// follows the fade-in message.
		other.transform.position = (destination.transform.position+new Vector3(0,1,0));
		destination.SendMessage("resetUseDoor",SendMessageOptions.DontRequireReceiver);
		// The camera is snapped to the player's new x and y; its z is kept.
		Vector3 camPosX = cam.transform.position;
		camPosX.x = other.transform.position.x;
		cam.transform.position = camPosX;
		Vector3 camPosY = cam.transform.position;
		camPosY.y = other.transform.position.y;
		cam.transform.position = camPosY;
		fader.SendMessage("fastFadeOut",SendMessageOptions.DontRequireReceiver);
	}
}
