/*
 * Moves a side-scrolling player character through a CharacterController, reading keys and a
 * gamepad while a joystick is connected, and an on-screen touch joystick with jump, skill and
 * swipe zones otherwise. Each frame, Update applies gravity to vel.y and moves the controller with
 * an x speed blended by Mathf.Lerp from oldVel.x toward vel.x. goTime is the blend factor. Input
 * handlers, the attack coroutines and the trigger callbacks change motion by setting that trio.
 * Start waits 4.25 seconds before granting canControl, which gates keyboard and gamepad input.
 * Other objects drive it through messages such as energyAmount, died, resumeLife and
 * stopAnimalPlayer.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animalPlayerControls : MonoBehaviour {

	/// <summary>
	/// Multiplied by 50, or by 25 while jump is held and rising, and divided by underwaterHeight,
	/// to give downward acceleration per second.
	/// </summary>
	public float gravity = 1.25f;
	public float runSpeed = 14;
	public float jumpHeight = 24;
	public float attackSpeed = 18;
	public float attackDuration = 0.2f;
	public bool canAttack;
	public bool stillAttack;
	public bool canDoubleJump;
	public bool isCarnivore;
	public bool attackOnTouch;
	
	public AudioClip jumpSound;
	public AudioClip attackSound;
	public GameObject dust;
	public GameObject iceSound;
	
	CharacterController controller;
	
	/// <summary>
	/// Lerp factor from oldVel.x to vel.x. It grows by deltaTime*transSpeed, and Lerp clamps it at
	/// 1, so the blend completes after 1/transSpeed seconds.
	/// </summary>
	float goTime;
	/// <summary>
	/// 4 normally and 0.5 on ice, so reaching a new speed takes 0.25 s on ground but 2 s on ice.
	/// </summary>
	float transSpeed = 4;
	
	float runCounter;
	/// <summary>
	/// runSpeed as it was at Start; restored whenever movement stops.
	/// </summary>
	float origSpeed;
	
	/// <summary>
	/// Horizontal velocity captured at the last change of target; it is the start point of the
	/// blend.
	/// </summary>
	Vector3 oldVel;
	/// <summary>
	/// Target velocity. y is integrated directly each frame, while x is only reached through the
	/// blend.
	/// </summary>
	Vector3 vel;
	/// <summary>
	/// Set once per direction change so that vel and goTime are not reset every frame while input
	/// is held; the attack code also reads them to pick a direction.
	/// </summary>
	bool left;
	bool right;
	
	/// <summary>
	/// Lets a ceiling bump be handled at most once per 0.1 s.
	/// </summary>
	bool canCeiling = true;
	bool canControl;
	bool isRunning;
	bool isAttacking;
	bool dir = true;
	bool soundPlaying;
	bool canSecondJump;
	
	/// <summary>
	/// Set only by energyAmount; every attack needs at least 3.
	/// </summary>
	float energy = 10;
	
	bool onRamp;
	
	/// <summary>
	/// 1 on land and 3.5 inside the "underwater" trigger; run speed, jump speed and gravity are all
	/// divided by it.
	/// </summary>
	float underwaterHeight = 1;
	bool isDead;
	
	bool usingController;
	/// <summary>
	/// Seconds airborne. A jump is still allowed while it is below 0.15, and each jump sets it to
	/// 0.15 to use that grace up.
	/// </summary>
	float jumpCounter;
	
	GameObject joyOut;
	GameObject joyIn;
	
	GameObject jumpButton;
	GameObject skillButton;
	
	int saveNum;
	
	bool holdingJump;
	/// <summary>
	/// Cleared for 0.25 s after a hit is sent, so one overlap does not hit every physics step.
	/// </summary>
	bool canHit = true;
	bool onIce;
	bool obeliskTouched;
	bool usingSwipe;
	bool usingButton;
	
	float touchCounter;
	Vector3 startTouch;
	Vector3 endTouch;
	
	/// <summary>
	/// Limits the touch skill button to one attack per touch until that touch ends.
	/// </summary>
	bool didSkillButton;
	
	/// <summary>
	/// Records whether the on-screen buttons are shown, so SetActive is called only when connection
	/// state changes.
	/// </summary>
	bool buttonsActive = true;
	bool connected;
    /// <summary>
    /// Polls the joystick list every 2 seconds for the object's lifetime; connected then chooses
    /// which input block Update runs.
    /// </summary>
    public IEnumerator CheckForControllers () {
		while (true) {
			var controllers = Input.GetJoystickNames();
			
			if ( controllers.Length > 0 ) {
				connected = true;
				if ( buttonsActive == true ) {
					buttonsActive = false;
					skillButton.SetActive(false);
					jumpButton.SetActive(false);
				}
			} else {
				connected = false;
				if ( buttonsActive == false ) {
					buttonsActive = true;
					jumpButton.SetActive(true);
				}
			}
			yield return new WaitForSeconds(2);
		}
	}
	public IEnumerator Start () {
		
		// Swipe is chosen when swipeSet is 0, but buttonSet equal to 1 is checked afterwards and
		// wins.
		if ( PlayerPrefs.GetInt("swipeSet") == 0 ) {
			usingSwipe = true;
			usingButton = false;
		}
		if ( PlayerPrefs.GetInt("buttonSet") == 1 ) {
			usingSwipe = false;
			usingButton = true;
		}
		
		saveNum = PlayerPrefs.GetInt("saveNum");
		
		// Resets the luck value for the current save slot on every spawn.
		PlayerPrefs.SetInt("luck"+saveNum,0);
		
		joyOut = GameObject.Find("GUI/joystickouter");
		joyIn = GameObject.Find("GUI/joystickinner");
		
		jumpButton = GameObject.Find("GUI/jump-mobile");
		skillButton = GameObject.Find("GUI/skill-mobile");
		StartCoroutine ( CheckForControllers() );
		var reincarnationType = PlayerPrefs.GetInt("reincarnationType"+saveNum);
		StartCoroutine ( checkReincarnationAchievement(reincarnationType) );
		
		var cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// Hands this transform to the gameplay camera as its target.
		cam.SendMessage("getTarget",transform,SendMessageOptions.DontRequireReceiver);
		
		origSpeed = runSpeed;
		// Assigned before the first yield, so it is ready before the first Update reads it.
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	
		BroadcastMessage("getSpeed",runSpeed,SendMessageOptions.DontRequireReceiver);
		
		if ( isCarnivore == true )
			PlayerPrefs.SetInt("isCarnivore"+saveNum,1);
		else
			PlayerPrefs.SetInt("isCarnivore"+saveNum,0);
		
		// Input stays gated by canControl and the tag is not "Player" until this delay ends.
		yield return new WaitForSeconds(4.25f);
		
		getControl();
		transform.tag = "Player";
	}
	
	public void Update () {
	
		//escape android buttons
		if ( Input.GetKeyDown("escape") ) Application.Quit();
		if ( Input.GetKeyDown(KeyCode.Escape) ) Application.Quit();
		
		// Pins depth so the character stays on one plane whatever the collisions push it to.
		var pos = transform.position;
		pos.z = 0.5f;
		transform.position = pos;
		
		if ( controller.isGrounded ) {
			// A small downward speed keeps the controller pressed onto the ground so isGrounded
			// stays true next frame.
			vel.y = -0.2f;
			jumpCounter = 0;
		} else {
			// Halving gravity while jump is held and rising gives a variable jump height. With
			// gravity 1.25 on land, that is 31.25 instead of 62.5 units/s².
			if ( holdingJump == true && vel.y > 0 )
				vel.y -= gravity*25/underwaterHeight * Time.deltaTime;
			else
				vel.y -= gravity*50/underwaterHeight * Time.deltaTime;
			// In water the fall speed is capped at 4 units/s.
			if ( underwaterHeight != 1 && vel.y < -4 ) vel.y = -4;
			jumpCounter += Time.deltaTime;
		}
		
		// On hitting a ceiling, upward speed is replaced by a small fall; canCeiling stops this
		// from repeating until ceilingHit clears it.
		if ( (controller.collisionFlags & CollisionFlags.CollidedAbove) != 0 && canCeiling == true ) {
			canCeiling = false;
			vel.y = -1.25f;
			StartCoroutine ( ceilingHit() );
		}
		
		if ( isAttacking == false ) {
			if ( canControl == true ) {
				
				if ( connected == true ) {
					if ( Input.GetButton ("key1left") || Input.GetAxis("p1horizontal") < 0 ) {
						if ( soundPlaying == false && controller.isGrounded ) {
							GetComponent<AudioSource>().Play();
							soundPlaying = true;
						}
						// Only the first frame of a direction sets the target. For example,
						// runSpeed 14 in water becomes 14/3.5 = 4.
						if ( left == false ) {
							left = true;
							right = false;
							oldVel = controller.velocity;
							vel = new Vector3(-runSpeed/underwaterHeight, vel.y , 0);
							goTime = 0;
						}
					}
					if ( Input.GetButton ("key1right") || Input.GetAxis("p1horizontal") > 0 ) {
						if ( soundPlaying == false && controller.isGrounded ) {
							GetComponent<AudioSource>().Play();
							soundPlaying = true;
						}
						if ( right == false ) {
							left = false;
							right = true;
							oldVel = controller.velocity;
							vel = new Vector3(runSpeed/underwaterHeight, vel.y , 0);
							goTime = 0;
						}
					}
				
					// The vel.x check keeps a zero axis from resetting the blend every idle frame.
					if ( Input.GetButtonUp ("key1left") || Input.GetButtonUp ("key1right") || ( Input.GetAxis("p1horizontal") == 0 && connected == true ) )  {
	    					if ( vel.x != 0 ) {
	    					GetComponent<AudioSource>().Pause();
	    					soundPlaying = false;
						runCounter = 0;
						runSpeed = origSpeed;
						isRunning = false;
						left = false;
						right = false;
						oldVel = controller.velocity;
						vel = new Vector3(0, vel.y ,0);
						goTime = 0;
						}
					}
			
					if ( Input.GetButtonDown("key1jump") || Input.GetButtonDown("p1jump") ) {
						holdingJump = true;
						// Checked before the ground jump so that a second press in the air uses
						// the double jump. In water every press jumps regardless of ground or
						// counter.
						if ( ( canDoubleJump == true && canSecondJump == true ) || underwaterHeight != 1 ) {
							canSecondJump = false;
							jumpCounter = 0.15f;
							jump();
							BroadcastMessage("resetJump");
						}
						// A ground jump, or one within 0.15 s of leaving the ground, sets
						// canSecondJump so one more air jump is allowed.
						if ( controller.isGrounded || !(jumpCounter >= 0.15f)) {
							jumpCounter = 0.15f;
							jump();
							canSecondJump = true;
						}
					}
					if ( Input.GetButtonUp("key1jump") || Input.GetButtonUp("p1jump") ) {
						
						holdingJump = false;
						
					}
					
					if ( ( Input.GetButtonDown("key1skill") && canAttack == true ) || ( Input.GetButtonDown("p1skill") && canAttack == true ) ) {
						
						if ( isAttacking == false) {
							
							// A moving attack needs a held direction, while a still attack does
							// not; both cost nothing here beyond the energy check.
							if ( ( stillAttack == false && left == true ) || ( stillAttack == false && right == true ) ) {
								if ( energy >= 3 ) {
									GetComponent<AudioSource>().PlayOneShot(attackSound);
									isAttacking = true;
									StartCoroutine ( setAttack() );
								}
							}
							if ( stillAttack == true && energy >= 3) {
								
								GetComponent<AudioSource>().PlayOneShot(attackSound);
								isAttacking = true;
								StartCoroutine ( setStillAttack() );
							}
						}
					}
				}
			} else {
				// Clearing the flags makes the next input after control returns set vel again.
				left = false;
				right = false;
			}
		}
		
		if ( connected == false ) {
			if ( Input.touchCount > 0 ) {
				for ( var i = 0; i < Input.touches.Length; i++ ) {
					// Joystick zone is the left 40% and bottom half of the screen. Positions are
					// divided by screen size because the GUITexture transforms use 0..1 screen
					// coordinates.
					if ( Input.touches[i].position.x < Screen.width/2.5f && Input.touches[i].position.y < Screen.height/2 ) {
						usingController = true;
						// A new touch recentres the outer ring under the finger, and the inner
						// knob then follows the finger every frame.
						if ( Input.touches[i].phase == TouchPhase.Began ) {
							var outPos = joyOut.transform.position;
							outPos.x = Input.touches[i].position.x/Screen.width;
							joyOut.transform.position = outPos;
							
							var outPos2 = joyOut.transform.position;
							outPos2.y = Input.touches[i].position.y/Screen.height;
							joyOut.transform.position = outPos2;
						
							var inColor = joyIn.GetComponent<GUITexture>().color;
							inColor.a = 0.25f;
							joyIn.GetComponent<GUITexture>().color = inColor;
							
							var outColor = joyOut.GetComponent<GUITexture>().color;
							outColor.a = 0.25f;
							joyOut.GetComponent<GUITexture>().color = outColor;
						}
						var inPos = joyIn.transform.position;
						inPos.x = Input.touches[i].position.x/Screen.width;
						joyIn.transform.position = inPos;
						var inPos2 = joyIn.transform.position;
						inPos2.y = Input.touches[i].position.y/Screen.height;
						joyIn.transform.position = inPos2;
					}
				
				}
			}
			
			// Direction comes only from which side of the ring the knob is on, with no dead zone.
			if ( joyIn.transform.position.x < joyOut.transform.position.x ) {
				if ( soundPlaying == false && controller.isGrounded ) {
					GetComponent<AudioSource>().Play();
					soundPlaying = true;
				}
				if ( left == false ) {
					left = true;
					right = false;
					oldVel = controller.velocity;
					vel = new Vector3(-runSpeed/underwaterHeight, vel.y , 0);
					goTime = 0;
				}
			}
			if ( joyIn.transform.position.x > joyOut.transform.position.x ) {
				if ( soundPlaying == false && controller.isGrounded ) {
					GetComponent<AudioSource>().Play();
					soundPlaying = true;
				}
				if ( right == false ) {
					left = false;
					right = true;
					oldVel = controller.velocity;
					vel = new Vector3(runSpeed/underwaterHeight, vel.y , 0);
					goTime = 0;
				}
			}
			
			if ( Input.touchCount > 0 ) {
				for ( var k = 0; k < Input.touches.Length; k++ ) {
					// Jump zone is the right sixth and bottom quarter of the screen.
					if ( Input.touches[k].position.x > Screen.width/6*5 && Input.touches[k].position.y < ( Screen.height/4 ) ) {
						if ( Input.touches[k].phase == TouchPhase.Began ) {
							holdingJump = true;
							var jumpColor = jumpButton.GetComponent<GUITexture>().color;
							jumpColor.a = 0.25f;
							jumpButton.GetComponent<GUITexture>().color = jumpColor;
							if ( ( canDoubleJump == true && canSecondJump == true ) || underwaterHeight != 1 ) {
								jump();
								canSecondJump = false;
								BroadcastMessage("resetJump");
							}
							if ( controller.isGrounded || !(jumpCounter >= 0.15f)) {
								jump();
								jumpCounter = 0.15f;
								canSecondJump = true;
							}
						}
						if ( Input.touches[k].phase == TouchPhase.Ended ) holdingJump = false;
					}
				}
			}
			// Movement stops when no finger is down, or when the one finger, read through
			// mousePosition, is right of the left third. The knob is then snapped back to the ring
			// centre.
			if ( Input.touchCount == 0 || ( Input.touchCount == 1 && Input.mousePosition.x > Screen.width/3 ) ) {
				if ( vel.x != 0 ) {
					var inColor = joyIn.GetComponent<GUITexture>().color;
					inColor.a = 0;
					joyIn.GetComponent<GUITexture>().color = inColor;
					
					var outColor = joyOut.GetComponent<GUITexture>().color;
					outColor.a = 0;
					joyOut.GetComponent<GUITexture>().color = outColor;
					usingController = false;
					GetComponent<AudioSource>().Pause();
					soundPlaying = false;
					runCounter = 0;
					runSpeed = origSpeed;
					isRunning = false;
					left = false;
					right = false;
					oldVel = controller.velocity;
					vel = new Vector3(0, vel.y ,0);
					goTime = 0;
					
					var inPos = joyIn.transform.position;
					inPos.x = joyOut.transform.position.x;
					joyIn.transform.position = inPos;
					
					var inPos2 = joyIn.transform.position;
					inPos2.y = joyOut.transform.position.y;
					joyIn.transform.position = inPos2;
					
				}
			}
			if ( Input.touchCount > 0 ) {
				if ( usingSwipe == true ) {
					for( var f = 0; f < Input.touches.Length; f++ ) {
						// Dividing by touchCount keeps the per-frame total near deltaTime however
						// many fingers are down.
						touchCounter += Time.deltaTime/Input.touchCount;
						if ( Input.touches[f].phase == TouchPhase.Began ) {
							touchCounter = 0;
							startTouch = Input.touches[f].position;
							
							// Touches starting in the left quarter get the full 0.2 at once, so
							// joystick drags never count as swipes.
							if ( Input.touches[f].position.x < Screen.width/4 ) touchCounter = 0.2f;
							
						}
						if ( Input.touches[f].phase == TouchPhase.Ended ) {
							endTouch = Input.touches[f].position;
							if ( touchCounter < 0.2f ) {
								var changeX = endTouch.x-startTouch.x;
								if ( changeX < 0 ) changeX *= -1;
								bool gotSwipe = false;
								// A swipe must end within 0.2 s and move more than 75 px sideways
								// but less than a third of the screen width, for example 360 px on
								// a 1080-wide screen.
								if ( endTouch.x < startTouch.x-75 && changeX < Screen.width/3 ) {
									gotSwipe = true;
									left = true;
									right = false;
								}
								if ( endTouch.x > startTouch.x+75 && changeX < Screen.width/3 ) {
									gotSwipe = true;
									left = false;
									right = true;
								}
								// A downward swipe over 100 px clears direction, so only the still
								// attack can follow from it.
								if ( endTouch.y < startTouch.y-100 ) {
									print("got swipe down");
									gotSwipe = true;
									left = false;
									right = false;
								}
								if ( gotSwipe == true && isAttacking == false ) {
									
								if ( ( stillAttack == false && left == true ) || ( stillAttack == false && right == true ) ) {
									if ( energy >= 3 ) {
										GetComponent<AudioSource>().PlayOneShot(attackSound);
										isAttacking = true;
										StartCoroutine ( setAttack() );
									}
								}
								if ( stillAttack == true && energy >= 3) {
									
									GetComponent<AudioSource>().PlayOneShot(attackSound);
									isAttacking = true;
									StartCoroutine ( setStillAttack() );
								}
							}
							}
						}
					}
				}
				if ( usingButton == true ) {
					for( var fa = 0; fa < Input.touches.Length; fa++ ) {
						// Skill zone is the right sixth, between a quarter and three fifths of
						// screen height.
						if ( Input.touches[fa].position.x > Screen.width/6*5 && Input.touches[fa].position.y > Screen.height/4 && Input.touches[fa].position.y < Screen.height/5*3 ) {
						
							if ( isAttacking == false && didSkillButton == false ) {
								var skillColor = skillButton.GetComponent<GUITexture>().color;
								skillColor.a = 0.25f;
								skillButton.GetComponent<GUITexture>().color = skillColor;
								didSkillButton = true;
							if ( ( stillAttack == false && left == true ) || ( stillAttack == false && right == true ) ) {
								if ( energy >= 3 ) {
									GetComponent<AudioSource>().PlayOneShot(attackSound);
									isAttacking = true;
									StartCoroutine ( setAttack() );
								}
							}
							if ( stillAttack == true && energy >= 3) {
								GetComponent<AudioSource>().PlayOneShot(attackSound);
								isAttacking = true;
								StartCoroutine ( setStillAttack() );
							}
							}
							if ( Input.touches[fa].phase == TouchPhase.Ended ) didSkillButton = false;
						}
					}
					
				}
			}
		}
		// On ice the slow blend makes movement slide. The ice sound runs only while |vel.x| is
		// above 1.
		if ( onIce == true ) {
			transSpeed = 0.5f;
			if ( !iceSound.GetComponent<AudioSource>().isPlaying )
				if ( vel.x < -1 || vel.x > 1 )
					iceSound.GetComponent<AudioSource>().Play();
			if ( iceSound.GetComponent<AudioSource>().isPlaying )
				if ( vel.x > -1 && vel.x < 1 )
					iceSound.GetComponent<AudioSource>().Stop();
		} else if ( canControl == true ) {
			transSpeed = 4;
			if ( iceSound.GetComponent<AudioSource>().isPlaying ) iceSound.GetComponent<AudioSource>().Stop();
		}
		
		float hor;
		// Analog stick magnitude scales the target speed with a floor of 0.4, so an axis of -0.2
		// moves at 40% of vel.x; other input uses 1.
		if ( Input.GetAxis("p1horizontal") != 0 ) {
			hor = Input.GetAxis("p1horizontal");
			if ( hor < 0 ) hor *= -1;
			if ( hor < 0.4f ) hor = 0.4f;
		} else
			hor = 1;
		
		// Checked every frame, so horizontal movement stays blocked once stopAnimalPlayer has run.
		if ( obeliskTouched == true ) {
			canControl = false;
			oldVel.x = controller.velocity.x;
			vel.x = 0;
		}
		goTime += Time.deltaTime*transSpeed;
		// Example: oldVel.x 0, vel.x 14, transSpeed 4; after 0.125 s goTime is 0.5 and the
		// character moves at 7 units/s.
		controller.Move( new Vector3(Mathf.Lerp(oldVel.x,vel.x*hor,goTime)*Time.deltaTime, vel.y*Time.deltaTime, 0 ) );
		if ( Input.GetAxis("p1horizontal") != 0 || Input.GetButtonDown("p1jump") ) usingController = true; else usingController = false;
	}
	
	/// <summary>
	/// Pauses the footstep loop, sets upward speed from jumpHeight scaled by water, grants 1 exp by
	/// broadcast and spawns dust one unit below.
	/// </summary>
	public void jump () {
		GetComponent<AudioSource>().Pause();
		soundPlaying = false;
		vel.y = jumpHeight/underwaterHeight;
		BroadcastMessage("gotExp",1,SendMessageOptions.DontRequireReceiver);
		GetComponent<AudioSource>().PlayOneShot(jumpSound);
		Instantiate(dust,transform.position - new Vector3(0,1,0), Quaternion.Euler(0,0,0));
	}
	
	/// <summary>
	/// Receiver for the energy value pushed by another component; attacks compare against it.
	/// </summary>
	public void energyAmount ( float amount ) {
		energy = amount;
	}
	
	/// <summary>
	/// Does nothing once died has run, so death cannot be undone through this call.
	/// </summary>
	public void getControl () {
		if ( isDead == false )
			canControl = true;
	}
	
	public IEnumerator ceilingHit () {
		yield return new WaitForSeconds(0.1f);
		canCeiling = true;
	}
	
	/// <summary>
	/// goTime 1 skips the blend, so the dash speed applies at once. Land speed is attackSpeed/0.75,
	/// e.g. 18 gives 24; in water it is 18/2.625, about 6.86. Afterwards it stops and clears
	/// direction so held input re-triggers movement.
	/// </summary>
	public IEnumerator setAttack () {
	
		goTime = 1;
		
		BroadcastMessage("attacked",attackDuration,SendMessageOptions.DontRequireReceiver);
		
		if ( left == true ) {
			oldVel = controller.velocity;
			vel = new Vector3(-attackSpeed/(underwaterHeight*0.75f), vel.y , 0);
		}
		if ( right == true ) {
			oldVel = controller.velocity;
			vel = new Vector3(attackSpeed/(underwaterHeight*0.75f), vel.y , 0);
		}
		yield return new WaitForSeconds(attackDuration);
		isAttacking = false;
		
		goTime = 0;
		
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y, 0);
		
		left = false;
		right = false;
	}
	
	/// <summary>
	/// Halts horizontal motion for attackDuration. Afterwards oldVel is zeroed too, so no leftover
	/// speed is blended back in.
	/// </summary>
	public IEnumerator setStillAttack () {
		
		goTime = 0;
		
		BroadcastMessage("attacked",attackDuration,SendMessageOptions.DontRequireReceiver);
		
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y , 0);
		
		
		yield return new WaitForSeconds(attackDuration);
		
		isAttacking = false;
		
		goTime = 0;
		
		oldVel = new Vector3(0, vel.y , 0);
		vel = new Vector3(0, vel.y , 0);
		
		left = false;
		right = false;
	}
	
	public void OnTriggerEnter (Collider other) {
		
		// Entering water cuts vertical speed to an eighth; OnTriggerExit multiplies by 3.5 when
		// leaving. Triggers are matched by object name, not tag.
		if ( other.name == "underwater" ) {
			underwaterHeight = 3.5f;
			vel.y *= 0.125f;
		}
		
		if ( other.name == "ice" )
			onIce = true;
		
	}
	
	/// <summary>
	/// Runs for every overlapping collider each physics step; canHit limits hits to one per 0.25 s,
	/// sent while attacking or always for attackOnTouch animals.
	/// </summary>
	public void OnTriggerStay (Collider other) {
	
		if ( canHit == true ) {
			if ( other.tag == "Enemy" || other.tag == "Friendly" ) {
				if ( isAttacking == true || attackOnTouch == true ) {
					canHit = false;
					StartCoroutine ( sendAttack(other.gameObject) );
					StartCoroutine ( resetAttack() );
				}
			}
		}
		if ( other.tag == "Ramp" ) {
			if ( controller.isGrounded == true )
				onRamp = true;
		}
		
		
		
		if ( other.tag == "Friendly" ) {
			// Eating needs the down key or the touch knob below the ring centre, and only
			// carnivores send eatMeat, passing this object.
			if ( Input.GetButtonDown("key1down") || joyIn.transform.position.y < joyOut.transform.position.y ) {
				if ( isCarnivore == true ) {
					other.BroadcastMessage("eatMeat",this.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	public void OnTriggerExit (Collider other) {
	
		if ( other.tag == "Ramp" ) onRamp = false;
		if ( other.name == "underwater" ) {
			underwaterHeight = 1;
			vel.y *= 3.5f;
		}
		
		if ( other.name == "ice" )
			onIce = false;
	}
	
	/// <summary>
	/// The hit lands halfway through the attack. The null check covers a target destroyed during
	/// the wait. Zero or negative x velocity reports hitFromLeft. For all targets but the two named
	/// ghosts, the player then stops, blending from halfway.
	/// </summary>
	public IEnumerator sendAttack ( GameObject other ) {
		yield return new WaitForSeconds(attackDuration/2);
		
		if ( other != null ) {
			
			other.BroadcastMessage("gotHit",1, SendMessageOptions.DontRequireReceiver);
			
			if ( controller.velocity.x > 0 ) {
				other.BroadcastMessage("hitFromRight",SendMessageOptions.DontRequireReceiver);
			} else {
				other.BroadcastMessage("hitFromLeft",SendMessageOptions.DontRequireReceiver);
			}
			
			if ( other.name != "Ghost1(Clone)" && other.name != "Ghost2(Clone)" ) {
				vel = new Vector3(0, vel.y , 0);
				oldVel = controller.velocity;
				goTime = 0.5f;
			}
		}
	}
	
	public IEnumerator resetAttack () {
		yield return new WaitForSeconds(0.25f);
		canHit = true;
	}
	
	/// <summary>
	/// Pauses all control permanently; getControl, resumeLife and eatAnimation all refuse to
	/// restore control once isDead is set.
	/// </summary>
	public void died () {
		isDead = true;
		transform.tag = "invisible";
		canControl = false;
		oldVel = controller.velocity;
		vel = new Vector3(0, vel.y ,0);
		goTime = 0;
		GetComponent<AudioSource>().Pause();
	}
	
	public void resumeLife () {
		if ( isDead == false )
			canControl = true;
	}
	
	/// <summary>
	/// Freezes the player for 0.25 s while eating, but only when grounded; in the air nothing
	/// happens.
	/// </summary>
	public IEnumerator eatAnimation () {
		if ( controller.isGrounded == true ) {
			canControl = false;
			oldVel = controller.velocity;
			goTime = 0;
			vel = new Vector3(0,0,0);
			yield return new WaitForSeconds(0.25f);
			if ( isDead == false )
				canControl = true;
		}
	}
	
	/// <summary>
	/// Delayed 6 s, past the 4.25 s start delay, before asking the achievement manager to check the
	/// reincarnation type.
	/// </summary>
	public IEnumerator checkReincarnationAchievement ( int type ) {
		yield return new WaitForSeconds(6);
		var achieve = GameObject.Find("achievementManager");
		achieve.SendMessage("checkReincarnationAchieve",type,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Sets a flag that nothing here clears, so horizontal control stays off for the rest of this
	/// object's life.
	/// </summary>
	public void stopAnimalPlayer () {
		obeliskTouched = true;
		goTime = 0;
	}
}
