/*
 * Moves one player character with Unity's CharacterController along a plane held at z = 0.5. Each
 * frame, Update adds gravity to vel.y and turns keyboard, gamepad or touch input into a target
 * horizontal speed in vel. It then moves by lerping from oldVel.x toward that target as goTime
 * climbs at transSpeed per second. Turns, attacks, knockbacks, water and items all restart that
 * blend the same way: they copy the controller's velocity into oldVel, set a new vel and reset
 * goTime. Coroutines time the attacks and stuns. Powers and per-save flags live in PlayerPrefs
 * under keys ending in saveNum.
 */
using UnityEngine;
using System.Collections;
public class playerControls : MonoBehaviour {
	/// <summary>
	/// Gravity is scaled before use. On land and rising with jump held, vel.y loses gravity*25 per
	/// second; otherwise it loses gravity*50. With 1.25 that is 31.25 or 62.5 units/s², and both
	/// are divided by underwaterHeight.
	/// </summary>
	public float gravity = 1.25f;
	public float runSpeed = 14;
	public float jumpHeight = 24;
	private CharacterController controller;
	/// <summary>
	/// Blend factor from oldVel.x to the target x speed. Mathf.Lerp clamps it to 0..1. At
	/// transSpeed 4 a blend ends after 0.25 s, and at 0.5 on ice after 2 s. Setting it to 1 makes
	/// the new speed apply at once.
	/// </summary>
	private float goTime = 0;
	/// <summary>
	/// Rate at which goTime rises: 4 normally, 0.5 on ice, 1 during knockbacks.
	/// </summary>
	private float transSpeed = 4;
	public AudioClip jumpSound;
	public AudioClip dashSound;
	public AudioClip useItemSound;
	public GameObject dust;
	public GameObject featherParticle;
	public GameObject lotusParticle;
	public GameObject coffeeParticle;
	public GameObject bubbleParticle;
	public GameObject iceSound;
	public bool useCheats;
	private float runCounter;
	private float origSpeed;
	private Vector3 oldVel;
	private Vector3 vel;
	private bool left;
	private bool right;
	private bool canCeiling = true;
	private bool canControl;
	private bool isRunning;
	private bool isAttacking;
	private bool dir = true;
	private bool soundPlaying;
	private bool canSecondJump;
	private bool inQuickSand;
	/// <summary>
	/// Set only through energyAmount. A dash needs at least 3, while a small attack or razor needs
	/// at least 2. Nothing here lowers it.
	/// </summary>
	private float energy = 10;
	private bool onRamp;
	/// <summary>
	/// Power levels copied from PlayerPrefs by addPower or the cheat key. Any nonzero value means
	/// the power is owned.
	/// </summary>
	private int dashPower;
	private int jumpPower;
	private int antlerPower;
	private int razorPower;
	private bool usingFeather;
	private float featherCounter;
	private bool usingCoffee;
	private float coffeeCounter;
	/// <summary>
	/// Speed factor of 1, or 1.5 while coffee lasts. It is applied when keys, gamepad or the touch
	/// stick pick a new direction.
	/// </summary>
	private float coffeeSpeed = 1;
	private bool usingLotus;
	private float lotusCounter;
	private bool usingWings;
	private float wingsCounter;
	private bool usingLuck;
	private float luckCounter;
	private bool isInvisible;
	private float invisibleCounter;
	/// <summary>
	/// 1 on land and 3.5 in water or quicksand. It divides gravity, jump height and run speeds, so
	/// a 14 run becomes 4 and a 14 jump becomes 4.
	/// </summary>
	private float underwaterHeight = 1;
	private bool isDead;
	private bool usingController;
	private RaycastHit hit;
	private bool canTeleport = true;
	/// <summary>
	/// Seconds spent airborne, zeroed while grounded. A normal jump is still accepted within 0.15 s
	/// of leaving the ground.
	/// </summary>
	private float jumpCounter;
	private bool pressedMobileJump;
	/// <summary>
	/// Age of the current touch, used to decide whether a touch that ends counts as a quick swipe
	/// (under 0.2 s).
	/// </summary>
	private float touchCounter = 0;
	private Vector3 startTouch;
	private Vector3 endTouch;
	private bool usingRazor;
	private bool isToad;
	private bool eagleGrabbed;
	private bool holdingJump;
	private bool onIce;
	private int saveNum;
	private float venomCounter;
	private bool usingVenom;
	/// <summary>
	/// Seconds without any collider straight below. Past 1 s the generators are asked to reposition
	/// the player.
	/// </summary>
	private float worldFallCount;
	private bool usingInventory;
	private bool usingMac;
	private bool usingWindows;
	private bool usingLinux;
	private bool usingSwipe;
	private bool usingButton;
	private GameObject joyOut;
	private GameObject joyIn;
	private GameObject powerButton;
	private GameObject jumpButton;
	private GameObject skillButton;
	private bool didSkillButton;
	/// <summary>
	/// Whether the mobile power and jump buttons are shown. CheckForControllers hides them while a
	/// gamepad is attached and shows them again after it leaves.
	/// </summary>
	private bool buttonsActive = true;

	/// <summary>
	/// True while Input.GetJoystickNames reports any entry. While true, Update skips all touch
	/// handling and the quit keys.
	/// </summary>
	private bool connected;
	
	/// <summary>
	/// Copies owned by a remote peer disable themselves, so only the owner reads input, takes the
	/// camera and resets this machine's saved flags. Control arrives after 4.25 s; the touch GUI
	/// objects are looked up only then.
	/// </summary>
	IEnumerator Start (){
			// A missing key also reads as 0, so swipe skills are the default. Any other value
			// selects the on-screen skill button.
			if(PlayerPrefs.GetInt("swipeSet") == 0) {
				usingSwipe = true;
				usingButton = false;
			}else {
				usingSwipe = false;
				usingButton = true;
			}

			// A Mac reads the d-pad as buttons 7 and 8, Windows and Linux as an axis of their own.
			usingMac = Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor;
			usingWindows = Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor;
			usingLinux = Application.platform == RuntimePlatform.LinuxPlayer;
			StartCoroutine(CheckForControllers());

			if((Network.isServer || Network.isClient) && !GetComponent<NetworkView>().isMine) {
				enabled = false;
			}
			// Number of the active save slot. It is appended to every PlayerPrefs key this class
			// reads or writes.
			saveNum = PlayerPrefs.GetInt("saveNum");
			if(enabled) {
				PlayerPrefs.SetInt("isCarnivore" + saveNum,0);
			}
			Input.multiTouchEnabled = true;
			GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
			if(enabled) {
				// Only the local owner hands its transform to the gameplay camera as the follow
				// target.
				cam.SendMessage("getTarget",transform,SendMessageOptions.DontRequireReceiver);
			}
			// Provisional, since checkDeerStats after the wait replaces runSpeed and origSpeed for
			// deer types 0 to 5.
			origSpeed = runSpeed;

			controller = (CharacterController)GetComponent(typeof(CharacterController));
			BroadcastMessage("getSpeed",runSpeed,SendMessageOptions.DontRequireReceiver);
		
			yield return new WaitForSeconds(4.25f);
			getControl();
			transform.tag = "Player";
			// Deer stats go first and powers second, so base speed and jump come from the deer
			// type before power flags load.
			checkDeerStats();
			addPower();
			if(enabled) {
				PlayerPrefs.SetInt("luck" + saveNum,0);
				PlayerPrefs.SetInt("killedInSpikes" + saveNum,0);
			}
			
			joyOut = GameObject.Find("GUI/joystickouter");
			joyIn = GameObject.Find("GUI/joystickinner");

			powerButton = GameObject.Find("GUI/power-mobile");
			jumpButton = GameObject.Find("GUI/jump-mobile");
			skillButton = GameObject.Find("GUI/skill-mobile");
	}

	/// <summary>
	/// Polls forever, every 2 s. Before Start has found the buttons, the null checks keep the hide
	/// branch from running, so buttonsActive stays true.
	/// </summary>
	IEnumerator CheckForControllers() {
		while(true) {
			string[] controllers = Input.GetJoystickNames();
			if(controllers.Length > 0) {
				connected = true;
				if(buttonsActive && powerButton != null && jumpButton != null) {
					buttonsActive = false;
					powerButton.SetActive(false);
					jumpButton.SetActive(false);
				}
			}else {
				connected = false;
				if(!buttonsActive) {
					buttonsActive = true;
					powerButton.SetActive(true);
					jumpButton.SetActive(true);
				}
			}
			yield return new WaitForSeconds(2);
		}
	}

	void Update (){
			if(!eagleGrabbed) {
				if(!controller.isGrounded) {
					jumpCounter += Time.deltaTime;
					if(usingLotus) {
						// Holding jump while rising halves gravity, so a longer press jumps
						// higher. With lotus the two rates drop to 15 and 30 times gravity.
						if(holdingJump && (vel.y> 0)) {
							vel.y -= (gravity * 15)/underwaterHeight * Time.deltaTime;
						}else {
							vel.y -= (gravity * 30)/underwaterHeight * Time.deltaTime;
						}
					}else {
						if(holdingJump && (vel.y> 0)) {

							vel.y -= (gravity*25)/underwaterHeight * Time.deltaTime;
						}else {
							vel.y -= (gravity * 50)/underwaterHeight * Time.deltaTime;
						}
					}
					// Fall speed caps: -50 always, -4 in water or quicksand, -4 with the feather,
					// -10 with wings and -0.5 in quicksand. They apply in that order, so the
					// tightest one wins.
					if(vel.y < -50) {
						vel.y = -50;
					}
					if(underwaterHeight != 1) {
						if(vel.y < -4) {
							vel.y = -4;
						}
					}
					if(usingFeather) {
						if(vel.y < -4) {
							vel.y = -4;
						}
					}
					if(usingWings) {
						if(vel.y < -10) {
							vel.y = -10;
						}
					}
					if(inQuickSand) {
						if(vel.y < -0.5) {
							oldVel.y = -0.5f;
							vel.y = -0.5f;
						}
					}
				}else {
					// A small steady downward speed keeps the controller pressing into the floor,
					// so isGrounded stays true on the next Move.
					vel.y = -1;
					jumpCounter = 0;

				}
			}
		
			// While the inventory is open, the else branch at the end stops footsteps and
			// horizontal movement instead.
			if(!usingInventory) {
					if (isToad) {
						runSpeed = 10;
					}
					// Footsteps loop only on the ground at near full speed. With runSpeed 14,
					// |velocity.x| must exceed 13.
					if((controller.velocity.x > (runSpeed - 1) && controller.isGrounded) || (controller.velocity.x < (-runSpeed + 1) && controller.isGrounded)) {
						if(!GetComponent<AudioSource>().isPlaying) {
							GetComponent<AudioSource>().Play();
						}
					}else {
						if(GetComponent<AudioSource>().isPlaying) {
							GetComponent<AudioSource>().Stop();
						}
					}
					// A downward ray of unlimited length that hits nothing means the character has
					// left the level. After a full second of that, the generators reposition the
					// player.
					if(Physics.Raycast(transform.position,-transform.up,out hit)) {
						worldFallCount = 0;
					}else {
						worldFallCount += Time.deltaTime;
						if(worldFallCount > 1) {
							GameObject generators = GameObject.Find("Generators");
							if(generators != null) {
								generators.BroadcastMessage("repositionPlayer");
							}
							worldFallCount = 0;
						}
					}
					if(useCheats) {
						if(Input.GetKeyDown("h")) {
							PlayerPrefs.SetInt("dashPower" + saveNum,1);
							PlayerPrefs.SetInt("razorPower" + saveNum,1);

							PlayerPrefs.SetInt("antlerPower" + saveNum,1);
							PlayerPrefs.SetInt("jumpPower" + saveNum,1);
							dashPower = 1;
							razorPower = 1;
							jumpPower = 1;
							antlerPower = 1;
						}
						if(Input.GetKeyDown("p")) {
							PlayerPrefs.SetInt("darkPowerRank" + saveNum,5);
							PlayerPrefs.SetInt("lightPowerRank" + saveNum,5);
						}
					}
					// Pins depth every frame, so collisions can never push the character off its
					// plane.
					Vector3 pos = transform.position;
					pos.z = .5f;
					transform.position = pos;
					// Each item effect counts up by frame time and switches off past its limit.
					// Limits are 20 s for feather, lotus, coffee and wings, 60 s for invisibility,
					// 45 s for venom and 30 s for luck.
					if(usingFeather) {
						featherCounter += Time.deltaTime;
						if(featherCounter > 20) {
							usingFeather = false;
							featherParticle.GetComponent<ParticleSystem>().Stop();
						}
					}
					if(isInvisible) {
						invisibleCounter += Time.deltaTime;
						if(invisibleCounter > 60) {
							isInvisible = false;
							BroadcastMessage("removeMoonflower",SendMessageOptions.DontRequireReceiver);
						}
					}
					if(usingLotus) {
						lotusCounter += Time.deltaTime;
						if(lotusCounter > 20) {
							usingLotus = false;
							lotusParticle.GetComponent<ParticleSystem>().Stop();
						}
					}
					if(usingVenom) {
						venomCounter += Time.deltaTime;
						if(venomCounter > 45) {
							usingVenom = false;
						}
					}
					if(usingCoffee) {
						coffeeCounter += Time.deltaTime;
						if(coffeeCounter > 20) {
							usingCoffee = false;
							coffeeSpeed = 1;
							// When coffee ends, a held direction is re-targeted to plain runSpeed
							// and the blend restarts from the current speed.
							if(left) {
								oldVel = controller.velocity;
								vel = new Vector3(-runSpeed,vel.y,0);
							}
							if(right) {
								oldVel = controller.velocity;
								vel = new Vector3(runSpeed,vel.y,0);
							}
							if(!left && !right) {
								oldVel = controller.velocity;
								vel = new Vector3(0,vel.y,0);
							}
							goTime = 0;
							coffeeParticle.GetComponent<ParticleSystem>().Stop();
						}
					}
					if(usingLuck) {
						luckCounter += Time.deltaTime;
						if(luckCounter > 30) {
							usingLuck = false;
							PlayerPrefs.SetInt("luck" + saveNum,0);
						}
					}
					if(usingWings) {
						wingsCounter += Time.deltaTime;
						if(wingsCounter > 20) {
							usingWings = false;
						}

					}
					// A ceiling hit sets a small downward speed at most once per 0.1 s through the
					// canCeiling latch. A parented character is also unparented and nudged 0.1
					// down.
					if((controller.collisionFlags & CollisionFlags.Above) != 0) {
						if(canCeiling) {
							canCeiling = false;
							vel.y = -1.25f;
							StartCoroutine(ceilingHit());
						}
						if(transform.parent != null) {
							transform.parent = null;
							Vector3 temp = transform.position;
							temp.y = transform.position.y - .1f;
							transform.position =  temp;
						}
					}
					// During an attack all input is skipped, so the coroutine's velocity stands
					// until it clears isAttacking.
					if(!isAttacking) {
					if(canControl) {
						if(Input.GetButton("key1left") || Input.GetAxis("p1horizontal") < 0 || ((Input.GetKey(KeyCode.Joystick1Button7) && usingMac) || (Input.GetAxis("win-dpad-horiz") < 0) && usingWindows|| (Input.GetAxis("lin-dpad-horiz") < 0) && usingLinux)){
							usingController = true;
							if(!soundPlaying) {
								if(controller.isGrounded) {
									soundPlaying = true;
								}
							}
							// The target and blend reset only when the direction changes. Holding
							// a key keeps goTime climbing. Example: runSpeed 14 with coffee gives
							// a target of -21 on land and -6 in water.
							if(!left) {
								left = true;
								right = false;
								oldVel = controller.velocity;

								vel = new Vector3(-runSpeed * coffeeSpeed/underwaterHeight,vel.y,0);
								goTime = 0;
							}
						}
						if(Input.GetButton("key1right") || Input.GetAxis("p1horizontal") > 0 ||((Input.GetKey(KeyCode.Joystick1Button8) && usingMac) || (Input.GetAxis("win-dpad-horiz") > 0) && usingWindows|| (Input.GetAxis("lin-dpad-horiz") > 0) && usingLinux)){
							if(!soundPlaying) {
								if(controller.isGrounded) {
									soundPlaying = true;
								}
								
							}
							if(!right) {
								left = false;
								right = true;
								oldVel = controller.velocity;
								vel = new Vector3(runSpeed * coffeeSpeed/underwaterHeight,vel.y,0);
								goTime = 0;
							}
						}
						// With a gamepad connected, all axes at zero also count as a release, unless a key or a Mac's d-pad is held.
						if(Input.GetButtonUp("key1left") || Input.GetButtonUp("key1right") || ((Input.GetAxis("p1horizontal") == 0 && connected && Input.GetAxis("win-dpad-horiz") == 0 && Input.GetAxis("lin-dpad-horiz") == 0 && !Input.GetButton("key1left") && !Input.GetButton("key1right") && !(usingMac && (Input.GetKey(KeyCode.Joystick1Button7) || Input.GetKey(KeyCode.Joystick1Button8)))))) {
							// The vel.x check makes a release run once, not every frame with
							// nothing pressed.
							if(vel.x != 0) {
								soundPlaying = false;
								runCounter = 0;
								runSpeed = origSpeed;
								isRunning = false;
								left = false;
								right = false;
								oldVel = controller.velocity;
								vel = new Vector3(0,vel.y,0);
								goTime = 0;
							}
						}
						if(Input.GetButtonDown("key1jump") || Input.GetButtonDown("p1jump")) {
							usingController = true;
							holdingJump = true;
							if(usingWings) {
								wingsJump();
							}
							// This check runs before the ground check. It gives one air jump with
							// the jump power, and unlimited presses while underwaterHeight is not
							// 1. A toad never arms canSecondJump, so it has no air jump.
							if((canSecondJump && jumpPower != 0) || (underwaterHeight != 1)) {
								jump();
								canSecondJump = false;
								BroadcastMessage("resetJump");
							}
							if(controller.isGrounded || (jumpCounter < 0.15f)) {
								jump();
								if(!isToad) {
									canSecondJump = true;
								}
							}
						}
						if(Input.GetButtonUp("key1jump") || Input.GetButtonUp("p1jump")) {
							holdingJump = false;
						}
						if(Input.GetButtonDown("key1skill") || Input.GetButtonDown("p1skill")) {
							if(!isAttacking && !isToad) {
								// Moving gives a dash with the dash power, or a grounded small
								// attack without it. Standing still in the air gives a razor drop.
								// Toads and ongoing attacks get nothing.
								if(left || right) {
									if(energy >= 3 && dashPower != 0) {
										GetComponent<AudioSource>().PlayOneShot(dashSound);
										isAttacking = true;
										StartCoroutine(setDash());
									}
									if(energy >= 2 && dashPower == 0 && controller.isGrounded) {
										GetComponent<AudioSource>().PlayOneShot(dashSound);
										isAttacking = true;
										StartCoroutine(setSmallAttack());
									}
								}else if(energy >= 2 && !controller.isGrounded && razorPower != 0){
									GetComponent<AudioSource>().PlayOneShot(dashSound);
									isAttacking = true;
									StartCoroutine(setRazor());
								}
							}
						}
						//MOBILE CONTROLS
						if(!connected) {
							// Menu and Escape quit only while no gamepad is connected.
							if(Input.GetKeyDown(KeyCode.Menu)) {
								print("quit happened");
								Application.Quit();
							}
							if(Input.GetKeyDown(KeyCode.Escape)) {
								print("quit happened");
								Application.Quit();
							}
					
							//joystick
							if(Input.touchCount > 0) {
								foreach(Touch touch in Input.touches) {
									// The stick area is the left 40% of the width and the lower
									// half of the height. GUITexture positions are in 0..1 screen
									// units, so pixel positions are divided by screen size. Began
									// moves the ring under the finger, and the knob then follows
									// it.
									if(touch.position.x < Screen.width/2.5f) {
										if(touch.position.y < Screen.height/2) {
											usingController = true;
											if(touch.phase == TouchPhase.Began) {
												Vector3 outPos = joyOut.transform.position;
												outPos.x = touch.position.x/Screen.width;
												outPos.y = touch.position.y/Screen.height;
												joyOut.transform.position = outPos;
												Color inColor = joyIn.GetComponent<GUITexture>().color;
												inColor.a = .25f;
												joyIn.GetComponent<GUITexture>().color = inColor;
												Color outColor = joyOut.GetComponent<GUITexture>().color;
												outColor.a = .25f;
												joyOut.GetComponent<GUITexture>().color = outColor;
											}

											Vector3 inPos = joyIn.transform.position;
											inPos.x = touch.position.x/Screen.width;
											inPos.y = touch.position.y/Screen.height;
											joyIn.transform.position = inPos;

										}
									}
								}
							}
							
							// Any horizontal offset of knob from ring picks a direction, with no
							// dead zone. An exactly centred knob changes nothing.
							if(joyIn.transform.position.x < joyOut.transform.position.x) {
								if(!soundPlaying) {
									if(controller.isGrounded) {
										soundPlaying = true;
									}
								}
								if(!left) {
									left = true;
									right = false;
									oldVel = controller.velocity;

									vel = new Vector3(-runSpeed * coffeeSpeed/underwaterHeight,vel.y,0);
									goTime = 0;
								}
							}
							if(joyIn.transform.position.x > joyOut.transform.position.x) {
								if(!soundPlaying) {
									if(controller.isGrounded) {
										soundPlaying = true;
									}
								}
								if(!right) {
									left = false;
									right = true;
									oldVel = controller.velocity;
									vel = new Vector3(runSpeed * coffeeSpeed/underwaterHeight,vel.y,0);
									goTime = 0;
								}
							}

							//JUMP BUTTON
							if(Input.touchCount > 0) {
								foreach(Touch touch in Input.touches) {
									
									// Integer division sets the bounds. On a 1920x1080 screen the
									// jump button is x above 1600 and y below 270.
									if(touch.position.x > Screen.width/6*5) {
										if(touch.position.y < Screen.height/4) {
											if(touch.phase == TouchPhase.Began) {
												holdingJump = true;
												Color jumpColor = jumpButton.GetComponent<GUITexture>().color;
												jumpColor.a = .25f;
												jumpButton.GetComponent<GUITexture>().color = jumpColor;
												if(usingWings) {
													wingsJump();
												}
												if((canSecondJump && jumpPower != 0) || (underwaterHeight != 1)) {
													jump();
													canSecondJump = false;
													BroadcastMessage("resetJump");
												}
												if(controller.isGrounded || (jumpCounter < 0.15f)) {
													jump();
													if(!isToad) {
														canSecondJump = true;
													}
													
												}	
											}
											if(touch.phase == TouchPhase.Ended) {
												holdingJump = false;
											}
										}
									}
								}
							}
							//SWIPE CONTROLS
							if(Input.touchCount > 0) {
								if(usingSwipe) {
									foreach(Touch touch in Input.touches) {
										
										// The counter is shared by all touches. Dividing by the
										// touch count makes it gain one frame's time per frame. A
										// touch starting in the left quarter sets it to 0.2, so
										// stick touches never count as swipes.
										touchCounter += Time.deltaTime/Input.touchCount;
										if(touch.phase == TouchPhase.Began) {
											touchCounter = 0;
											startTouch = touch.position;
											if(touch.position.x < Screen.width/4) {
												touchCounter = 0.2f;
											}
										}
										
										if(touch.phase == TouchPhase.Moved) {
											
										}
										if(touch.phase == TouchPhase.Ended) {
											endTouch = touch.position;
											// A swipe must end within 0.2 s. Sideways it must move
											// more than 75 px but less than a third of the width,
											// which is 640 on a 1920 screen. A drop of more than
											// 100 px clears the direction, which makes the skill a
											// razor in the air.
											if(touchCounter < 0.2f) {
												float changeX = endTouch.x - startTouch.x;
												if(changeX < 0) {
													changeX *= -1;
												}
												bool doneSomething = false;
												if(endTouch.x < startTouch.x - 75) {
													if(changeX < Screen.width/3) {
														doneSomething = true;
														left = true;
														right = false;
													}

												}
												if(endTouch.x > startTouch.x + 75) {
													if(changeX < Screen.width/3) {
														doneSomething = true;
														left = false;
														right = true;
													}

												}
												if(endTouch.y < startTouch.y-100) {
													doneSomething = true;
													left = false;
													right = false;
												}
					
												if(doneSomething) {
													if(!isAttacking && !isToad) {
														if(left || right) {
															if(energy >= 3 && dashPower != 0) {
																GetComponent<AudioSource>().PlayOneShot(dashSound);
																isAttacking = true;
																StartCoroutine(setDash());
															}
															if(energy >= 2 && dashPower == 0 && controller.isGrounded) {
																GetComponent<AudioSource>().PlayOneShot(dashSound);
																isAttacking = true;
																StartCoroutine(setSmallAttack());
															}
														}else if(energy >= 2 && !controller.isGrounded && razorPower != 0){
															GetComponent<AudioSource>().PlayOneShot(dashSound);
															isAttacking = true;
															StartCoroutine(setRazor());
														}
													}
													// A swipe that fires no attack clears the direction it set, so the stick or keys set it
													// again with its speed.
													if(!isAttacking) {
														left = false;
														right = false;
													}
												}
												
											}
										}
									}
								}
								if(usingButton) {
									bool onSkillButton = false;
									foreach(Touch touch in Input.touches) {
										// The skill button spans the right sixth, from a quarter
										// to three fifths of the height. On a 1080-high screen
										// that is 270 to 648.
										if(touch.position.x > Screen.width/6*5) {
											if(touch.position.y > Screen.height/4) {
												if(touch.position.y < Screen.height/5*3) {
													onSkillButton = true;
													// The latch makes a held touch fire the skill once.
													// It clears when that touch ends, or when no touch is on the button.
													if(!didSkillButton) {
														didSkillButton = true;
														Color skillColor = skillButton.GetComponent<GUITexture>().color;
														skillColor.a = .25f;
														skillButton.GetComponent<GUITexture>().color = skillColor;
														if(!isAttacking && !isToad) {
															if(left || right) {
																didSkillButton = true;
																if(energy >= 3 && dashPower != 0) {
																	GetComponent<AudioSource>().PlayOneShot(dashSound);
																	isAttacking = true;
																	StartCoroutine(setDash());
																}
																if(energy >= 2 && dashPower == 0 && controller.isGrounded) {
																	GetComponent<AudioSource>().PlayOneShot(dashSound);
																	isAttacking = true;
																	StartCoroutine(setSmallAttack());
																}
															}else if(energy >= 2 && !controller.isGrounded && razorPower != 0){
																GetComponent<AudioSource>().PlayOneShot(dashSound);
																isAttacking = true;
																StartCoroutine(setRazor());
															}
														}
													}
													if(touch.phase == TouchPhase.Ended) {
														didSkillButton = false;
													}
												}
											}
										}
									}
									if(!onSkillButton) {
										didSkillButton = false;
									}
								}
							}
							//POWER SELECT
							if(Input.touchCount > 0) {
								foreach(Touch touch in Input.touches) {
									// The power-select area only dims its button here. The area
									// lies between 2/3 and 4/5 of the width, in the bottom
									// quarter.
									if(touch.position.x > Screen.width/3*2) {
										if(touch.position.x < Screen.width/5*4) {
											if(touch.position.y < Screen.height/4) {
												if(touch.phase == TouchPhase.Began) {
													Color powerColor = powerButton.GetComponent<GUITexture>().color;
													powerColor.a = .25f;
													powerButton.GetComponent<GUITexture>().color = powerColor;
												}
											}
										}
									}
								}
							}
							//exit joystick if no more touches
							if(!connected) {
								// The joystick counts as released when there are no touches and no
								// key held, or one touch lies right of the first third (Unity reports
								// the first touch as mousePosition). Movement stops and the knob
								// recenters. Skipped during attacks, so a dash keeps its speed.
								if((Input.touchCount == 0 && vel.x != 0 && !Input.GetButton("key1left") && !Input.GetButton("key1right")) || (Input.touchCount == 1 && (Input.mousePosition.x > Screen.width/3 && vel.x != 0))) {
									if(!isAttacking) {
										Color inColor = joyIn.GetComponent<GUITexture>().color;
										inColor.a = 0;
										joyIn.GetComponent<GUITexture>().color = inColor;
										Color outColor = joyOut.GetComponent<GUITexture>().color;
										outColor.a = 0;
										joyOut.GetComponent<GUITexture>().color = outColor;
										soundPlaying = false;
										runCounter = 0;
										runSpeed = origSpeed;
										isRunning = false;
										left = false;
										right = false;
										oldVel = controller.velocity;
										vel = new Vector3(0,vel.y,0);
										goTime = 0;
										
										Vector3 inPos = joyIn.transform.position;
										inPos.x = joyOut.transform.position.x;
										inPos.y = joyOut.transform.position.y;
										joyIn.transform.position = inPos;
									}
								}
							}
						}
					}else {
						touchCounter = 0.3f;
						left = false;
						right = false;
					}
					}
			}else {
				GetComponent<AudioSource>().Stop();
				vel.x = 0;
				left = false;
				right = false;
			}
			// On ice the blend takes 2 s, so turns and stops slide. The ice loop plays while the
			// target speed exceeds 1 either way.
			if(onIce) {
				transSpeed = 0.5f;
				if(!iceSound.GetComponent<AudioSource>().isPlaying) {
					if((vel.x < -1 || vel.x > 1)) {
						iceSound.GetComponent<AudioSource>().Play();
					}
				}
				if(iceSound.GetComponent<AudioSource>().isPlaying) {
					if(vel.x > -1 && vel.x < 1) {
						iceSound.GetComponent<AudioSource>().Stop();
					}
				}
			}else {
				// Off ice, transSpeed goes back to 4 only while controllable. This leaves a
				// knockback's rate of 1 in place until its coroutine restores it.
				if(canControl) {
					transSpeed = 4;
					if(iceSound.GetComponent<AudioSource>().isPlaying) {
						iceSound.GetComponent<AudioSource>().Stop();
					}
				}
			}
			float speedVal = 0;
			// An analog stick scales the target by its magnitude, never below 0.4. With no axis
			// input the scale is 1. Example: a stick at 0.25 against a target of 14 gives 5.6.
			if(Input.GetAxis("p1horizontal") != 0) {

				speedVal = Input.GetAxis("p1horizontal");
				if(speedVal < 0) {
					speedVal *= -1;
				}
				if(speedVal < 0.4f) {
					speedVal = 0.4f;
				}
			}else {
				speedVal = 1;
			}
			goTime += Time.deltaTime * transSpeed;
			// x follows the blend and y uses vel.y directly. Example: oldVel.x 0, target 14 and
			// transSpeed 4 give goTime 0.5 after 0.125 s, so the speed is 7.
			controller.Move(new Vector3(Mathf.Lerp(oldVel.x,(vel.x*speedVal),goTime) * Time.deltaTime,vel.y * Time.deltaTime,0));

	}

	public void fellThroughWorld (){}

	/// <summary>
	/// Wings give a fixed lift of jumpHeight/1.65, which is about 8.5 for 14, regardless of water.
	/// Unlike jump, this also plays the jump sound.
	/// </summary>
	void wingsJump (){
			soundPlaying = false;
			vel.y = jumpHeight/1.65f;
			BroadcastMessage("gotExp",1,SendMessageOptions.DontRequireReceiver);
			GetComponent<AudioSource>().PlayOneShot(jumpSound);
			Instantiate(dust,transform.position - new Vector3(0,1,0),Quaternion.Euler(0,0,0));
	}

	/// <summary>
	/// Example: jumpHeight 14 gives vel.y 14 on land, and 4 in water or quicksand.
	/// </summary>
	void jump (){
			soundPlaying = false;
			vel.y = jumpHeight/underwaterHeight;
			BroadcastMessage("gotExp",1,SendMessageOptions.DontRequireReceiver);
			Instantiate(dust,transform.position - new Vector3(0,1,0),Quaternion.Euler(0,0,0));
	}

	/// <summary>
	/// Every restore path checks isDead. No code here ever clears it, so after died none of them
	/// re-enables control.
	/// </summary>
	void getControl (){
			if(!isDead) {
			canControl = true;
		}
	}

	IEnumerator ceilingHit (){
			yield return new WaitForSeconds(.1f);
			canCeiling = true;
	}

	/// <summary>
	/// The dash targets 2.25×origSpeed/(0.75×underwaterHeight), with goTime 1 so it applies at
	/// once. Example: 14 gives 42 on land and 12 in water. After 0.2 s it stops and clears the
	/// direction, so movement must be pressed again.
	/// </summary>
	IEnumerator setDash (){
			isAttacking = true;
			goTime = 1;
			BroadcastMessage("dashed",SendMessageOptions.DontRequireReceiver);
			if(left) {
				oldVel = controller.velocity;
				vel = new Vector3(-origSpeed * 2.25f/(underwaterHeight * 0.75f),vel.y,0);
			}
			if(right) {
				oldVel = controller.velocity;
				vel = new Vector3(origSpeed * 2.25f/(underwaterHeight * 0.75f),vel.y,0);
			}
			yield return new WaitForSeconds(.2f);
			isAttacking = false;
			goTime = 0;
			oldVel = controller.velocity;
			vel = new Vector3(0,vel.y,0);
			left = false;
			right = false;
	}
		
		/// <summary>
		/// Like the dash but at 1.3×origSpeed, with a hop of vel.y 8 and lasting 0.15 s. With no
		/// direction set, only the hop and the broadcast happen.
		/// </summary>
		IEnumerator setSmallAttack () {
			isAttacking = true;
			goTime = 1;
			BroadcastMessage("smallAttack",SendMessageOptions.DontRequireReceiver);
			print(left + " | " + right);
			if(left) {
				oldVel = controller.velocity;
				vel = new Vector3(-origSpeed * 1.3f/(underwaterHeight * 0.75f),8,0);
			}
			if(right) {
				oldVel = controller.velocity;
				vel = new Vector3(origSpeed * 1.3f/(underwaterHeight * 0.75f),8,0);
			}
			yield return new WaitForSeconds(.15f);
			isAttacking = false;
			goTime = 0;
			oldVel = controller.velocity;
			vel = new Vector3(0,vel.y,0);
			left = false;
			right = false;
		}

	/// <summary>
	/// The caller sets isAttacking; this routine only clears it. The drop starts at
	/// -2.25×origSpeed, which is -31.5 for 14, and gravity keeps adding to it in Update until the
	/// cap.
	/// </summary>
	IEnumerator setRazor (){
			usingRazor = true;
			goTime = 1;
			BroadcastMessage("razorHoof",SendMessageOptions.DontRequireReceiver);
			oldVel = controller.velocity;
			vel = new Vector3(0,-origSpeed * 2.25f,0);
			yield return new WaitForSeconds(.2f);
			usingRazor = false;
			isAttacking = false;
			goTime = 0;
			oldVel = controller.velocity;
			vel = new Vector3(0,vel.y,0);
			left = false;
			right = false;
	}

	void OnCollisionEnter (Collision other){
			// Contacts with any MeshCollider are switched off for good, pair by pair, after the
			// first touch.
			if(other.transform.GetComponent<Collider>().GetType() == typeof(MeshCollider)) {
				Physics.IgnoreCollision(transform.GetComponent<Collider>(),other.transform.GetComponent<Collider>());
			}
	}

	void OnTriggerStay ( Collider other  ){
			if(other.tag == "Enemy" || other.tag == "Friendly" || other.tag == "triggerobject") {
			// This runs every physics step inside the trigger, so an attack can hit the same
			// target several times. Damage is 1, 3 with the antler power, or 8 with venom, which
			// overrides both.
			if(isAttacking) {
				int	damage;
				if(antlerPower == 0) {
					damage = 1;
				}else {
					damage = 3;
				}
				if(usingVenom) {
					damage = 8;
				}
				// Online, a hit goes only as an RPC to all peers, and only when the target has a
				// NetworkView. Offline it goes as a gotHit broadcast.
				if(Network.isServer || Network.isClient) {
					if(other.GetComponent<NetworkView>() != null) {
						print("attempted to send a network hit");
						other.GetComponent<NetworkView>().RPC("networkHit",RPCMode.All,damage);
					}
				}else {
					other.BroadcastMessage("gotHit",damage,SendMessageOptions.DontRequireReceiver);
				}
				// The server or an offline game tells the target directly; a client asks the
				// server by RPC, through the target's NetworkView if it has one.
				if(!Network.isClient) {
					other.BroadcastMessage("hitByTarget",gameObject,SendMessageOptions.DontRequireReceiver);
				}else if(other.GetComponent<NetworkView>() != null) {
					other.GetComponent<NetworkView>().RPC("networkTarget",RPCMode.Server);
				}

				if(usingRazor) {
					other.BroadcastMessage("razorHit",damage,SendMessageOptions.DontRequireReceiver);
				}
				// The side is taken from the sign of the current velocity, and zero counts as a
				// hit from the left.
				if(controller.velocity.x > 0) {
					other.BroadcastMessage("hitFromRight",SendMessageOptions.DontRequireReceiver);
				}else {
					other.BroadcastMessage("hitFromLeft",SendMessageOptions.DontRequireReceiver);
				}
				// A hit halts the character halfway through the blend (goTime 0.5). The two ghost
				// clones and trigger objects are exempt and are passed through.
				if(other.name != "Ghost1(Clone)" &&  other.name != "Ghost2(Clone)" && other.tag != "triggerobject") {
					vel = new Vector3(0,vel.y,0);
					oldVel = controller.velocity;
					goTime = 0.5f;
				}
				GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
				cam.SendMessage("startShaking",0.25f,SendMessageOptions.DontRequireReceiver);
			}
		}
		// A ramp sets onRamp only while grounded. Leaving the trigger clears it.
		if(other.tag == "Ramp") {
		if(controller.isGrounded) {
					onRamp = true;
		}
	}

	}
	void OnTriggerEnter(Collider other){
		if(other.name == "underwater") {
			// Water divides vertical speed by 8 and re-targets the held direction at the slower
			// speed. Quicksand does the same without bubbles and adds its -0.5 fall cap.
			underwaterHeight = 3.5f;
			vel.y = vel.y * .125f;
			bubbleParticle.GetComponent<ParticleSystem>().Play();
			checkWaterSpeed();
		}
		if(other.name == "ice") {
			onIce = true;
		}
		if(other.tag == "quicksand") {
			print("hit quicksand");
			underwaterHeight = 3.5f;
			vel.y = vel.y * .125f;
			checkWaterSpeed();
			inQuickSand = true;
		}

		if(other.tag == "bouncy") {
			// A bounce counts only from above the pad's centre plus half its y scale. It launches
			// at 30, applies the horizontal target at once and re-arms jumping.
			if(transform.position.y > other.transform.position.y + other.transform.localScale.y/2) {
					vel.y = 30;
					goTime = 1;
					BroadcastMessage("resetJump");
			}
		}
		if(other.tag == "Player") {
		// Two player colliders never collide with each other, so players pass through one another.
		if(other.transform.GetComponent<Collider>() != GetComponent<Collider>()) {
			Physics.IgnoreCollision(other.transform.GetComponent<Collider>(),GetComponent<Collider>());

		}
	}
}

	void OnTriggerExit ( Collider other  ){
			if(other.tag == "Ramp") {
				onRamp = false;
			}
			if(other.name == "ice") {
			onIce = false;
		}
			if(other.name == "underwater") {
				// Leaving restores the divisor and multiplies vertical speed by 3.5, so the -4
				// water cap becomes -14.
				underwaterHeight = 1;
				vel.y = vel.y * 3.5f;
				bubbleParticle.GetComponent<ParticleSystem>().Stop();
				checkWaterSpeed();
			}
		if(other.tag == "quicksand") {
		underwaterHeight = 1;
		vel.y = vel.y * 3.5f;
		checkWaterSpeed();
		inQuickSand = false;
	}
	}

	/// <summary>
	/// Re-targets only a held direction. It uses origSpeed, with no coffee factor or toad speed, so
	/// 14 becomes 4 in water and 14 on land. The blend is not reset.
	/// </summary>
	void checkWaterSpeed (){
			if(left) {
				oldVel = controller.velocity;
				vel = new Vector3(-origSpeed/underwaterHeight,vel.y,0);
			}
			if(right) {
				oldVel = controller.velocity;
				vel = new Vector3(origSpeed/underwaterHeight,vel.y,0);
			}
	}

	/// <summary>
	/// Permanent here: control stops, and the tag change to "invisible" hides the character from
	/// code that looks for "Player".
	/// </summary>
	[RPC] public void died (){
			isDead = true;
			transform.tag = "invisible";
			canControl = false;
			oldVel = controller.velocity;
			vel = new Vector3(0,vel.y,0);
			goTime = 0;
	}

	/// <summary>
	/// Stops like died but leaves isDead false, so resumeLife can hand control back.
	/// </summary>
	public void fakeDeath (){
			canControl = false;
			oldVel = controller.velocity;
			vel = new Vector3(0,vel.y,0);
			goTime = 0;
	}

	public void resumeLife (){
			if(!isDead) {
				canControl = true;
				PlayerPrefs.SetInt("killedInSpikes" + saveNum,0);
			}
	}

	public void energyAmount (float amount){
			energy = amount;
	}

	/// <summary>
	/// Only on the ground: it freezes for 0.25 s. In the air it does nothing.
	/// </summary>
	[RPC] public IEnumerator eatAnimation (){
			if(controller.isGrounded) {
			canControl = false;
			oldVel = controller.velocity;
			goTime = 0;
			vel = new Vector3(0,0,0);
			yield return new WaitForSeconds(.25f);
				if(!isDead) {
			canControl = true;
		}
		}
	}

	/// <summary>
	/// Returns control after 1 s, then applies the stats for the current deer type.
	/// </summary>
	IEnumerator growUp (){
			GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
			yield return new WaitForSeconds(1);
			if(!isDead) {
		canControl = true;
	}
			checkDeerStats();
	}

	public void checkDeerStats (){
			int type = PlayerPrefs.GetInt("deerType" + saveNum);
			// Types 0 to 5 set the power limit, run speed and jump height. Any other value keeps
			// the current speeds, but origSpeed is still re-synced and the scale broadcast still
			// runs.
			if(type == 0) {
				//default values
				PlayerPrefs.SetInt("powerLimit" + saveNum,1);	
				runSpeed = 11;
				jumpHeight = 14;
			}
			if(type == 1) {
				PlayerPrefs.SetInt("powerLimit" + saveNum,2);
				runSpeed = 12.5f;
				jumpHeight = 15;
			}
			if(type == 2) {
				PlayerPrefs.SetInt("powerLimit" + saveNum,3);
				runSpeed = 12.5f;
				jumpHeight = 16;
			}
			if(type == 3) {
				PlayerPrefs.SetInt("powerLimit" + saveNum,4);
				runSpeed = 14;
				jumpHeight = 17.5f;
			}
			if(type == 4) {
				PlayerPrefs.SetInt("powerLimit" + saveNum,5);
				runSpeed = 15;
				jumpHeight = 19;
			}
			if(type == 5) {
				PlayerPrefs.SetInt("powerLimit" + saveNum,5);
				runSpeed = 16;
				jumpHeight = 20.5f;
			}
			origSpeed = runSpeed;
			BroadcastMessage("getScale",type,SendMessageOptions.DontRequireReceiver);
	}

	[RPC] public void addPower (){
			// A missing key reads as 0, which means the power is not owned.
			dashPower = PlayerPrefs.GetInt("dashPower" + saveNum);
			jumpPower = PlayerPrefs.GetInt("jumpPower" + saveNum);
			razorPower = PlayerPrefs.GetInt("razorPower" + saveNum);
			antlerPower = PlayerPrefs.GetInt("antlerPower" + saveNum);
	}

	public void usedFeather (){
			usingFeather = true;
			featherCounter = 0;
			featherParticle.GetComponent<ParticleSystem>().Play();
			GetComponent<AudioSource>().PlayOneShot(useItemSound);
	}

	public void usedCoffeebean (){
			usingCoffee = true;
			coffeeSpeed = 1.5f;
			coffeeCounter = 0;
			coffeeParticle.GetComponent<ParticleSystem>().Play();
			// Only a character already moving gets the faster target at once, as 1.5×runSpeed
			// without the water divisor. Otherwise the factor takes effect on the next direction
			// change.
			if(left) {
				oldVel = controller.velocity;
				if(controller.velocity.x != 0) {
					print("did left");
					vel = new Vector3(-runSpeed*coffeeSpeed,vel.y,0);
				}
			}
			if(right) {
				oldVel = controller.velocity;
				if(controller.velocity.x != 0) {
					print("did right");
					vel = new Vector3(runSpeed*coffeeSpeed,vel.y,0);
				}
			}
			goTime = 0;
			GetComponent<AudioSource>().PlayOneShot(useItemSound);
	}

	public IEnumerator usedDoor (){
			canControl = false;
			// Zeroing both vel and oldVel stops the character at once instead of easing out, and
			// vertical speed is cleared as well.
			vel = new Vector3(0,0,0);
			oldVel = new Vector3(0,0,0);
			yield return new WaitForSeconds(.5f);
			if(!isDead) {
				canControl = true;
			}
			
	}

	public void usedLotus (){
			usingLotus = true;
			lotusCounter = 0;
			lotusParticle.GetComponent<ParticleSystem>().Play();
			GetComponent<AudioSource>().PlayOneShot(useItemSound);
	}

	public void usedLuck (){
			usingLuck = true;
			luckCounter = 0;
			// Sets the saved luck value to 3, and Update writes it back to 0 after 30 s.
			PlayerPrefs.SetInt("luck" + saveNum,3);
	}

	public void usedWings (){
			// Wings also cap falls at -10 in Update. Each jump press adds a wings lift before the
			// normal jump checks.
			usingWings = true;
			wingsCounter = 0;
	}

	public void usedVenom (){
			usingVenom = true;
			venomCounter = 0;
	}

	public void startedTalking (){
			canControl = false;
			vel = new Vector3(0,0,0);
			oldVel = new Vector3(0,0,0);
	}

	public void stoppedTalking (){
			if(!isDead) {
				canControl = true;
			}
			
	}

	public IEnumerator turnToToad (){
			// Repeated calls during a spell are ignored. Update also holds runSpeed at 10 while
			// the toad flag is set. After 10 s the deer stats return and a held direction is
			// re-targeted at the restored speed.
			if(!isToad) {
				isToad = true;
				runSpeed = 10;
				jumpHeight = 16;
				vel.y = 12;
				GameObject gui = GameObject.Find("GUI");
				gui.BroadcastMessage("playerIsToad",SendMessageOptions.DontRequireReceiver);
				BroadcastMessage("useToadTextures",SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(10);
				checkDeerStats();
				isToad = false;
				if(left) {
				oldVel = controller.velocity;
				vel = new Vector3(-runSpeed,vel.y,0);
			}
				if(right) {
				oldVel = controller.velocity;
				vel = new Vector3(runSpeed,vel.y,0);
			}
			}
	}

	public IEnumerator caughtInWeb (){
			// Freezes for 2.6 s, then returns control unless dead.
			canControl = false;
			vel = new Vector3(0,0,0);
			oldVel = new Vector3(0,0,0);
			yield return new WaitForSeconds(2.6f);
			breakFromWeb();
	}

	public void breakFromWeb (){
			if(!isDead) {
			canControl = true;
		}
	}
	public void grabbedByEagle (){
			// eagleGrabbed also makes Update skip gravity, so vertical speed stays zero until
			// eagleLetGo.
			canControl = false;
			vel = new Vector3(0,0,0);
			oldVel = new Vector3(0,0,0);
			eagleGrabbed = true;

	}

	public void eagleLetGo (){
			if(!isDead) {
				canControl = true;
			}
			eagleGrabbed = false;

	}

	public void usedMoonflower (){
			isInvisible = true;
	}

	[RPC] public void networkKnockLeft(bool mine) {
		// The mine flag picks the side that runs the knockback: clients for mine false, the server
		// for mine true.
		if(!mine && Network.isClient) {
			StartCoroutine(knockbackLeft());
		}
		if(mine && Network.isServer) {
			StartCoroutine(knockbackLeft());
		}

	}
	
	public IEnumerator knockbackLeft (){
			canControl = false;
			vel.y = 12;
			transSpeed = 1;
			// Knockback starts at 20 sideways and eases to 0 at transSpeed 1, so it is at 10 after
			// 0.5 s. Control returns at 0.75 s, before the slide ends.
			oldVel = new Vector3(-20f,vel.y,0);
			vel = new Vector3(0,vel.y,0);
			goTime = 0;
			yield return new WaitForSeconds(.75f);
			transSpeed = 4;
			if(!isDead) {
			canControl = true;
			}

	}
	[RPC] public void networkKnockRight(bool mine) {
		if(!mine && Network.isClient) {
			StartCoroutine(knockbackRight());
		}
		if(mine && Network.isServer) {
			StartCoroutine(knockbackRight());
		}
		
	}

	public IEnumerator knockbackRight (){
			canControl = false;
			vel.y = 12;
			transSpeed = 1;
			oldVel = new Vector3(20f,vel.y,0);
			vel = new Vector3(0,vel.y,0);
			goTime = 0;
			yield return new WaitForSeconds(.75f);
			transSpeed = 4;
			if(!isDead) {
			canControl = true;
			}
	}

	public IEnumerator knockbackUp (){
			canControl = false;
			vel.y = 28;
			transSpeed = 1;
			// goTime 1 drops sideways speed to 0 at once, so the launch is a straight rise at 28.
			oldVel = new Vector3(0,vel.y,0);
			vel = new Vector3(0,vel.y,0);
			goTime = 1;
			yield return new WaitForSeconds(.75f);
			transSpeed = 4;
			if(!isDead) {
			canControl = true;
			}
	}

	public void inInventory (){
			// Update then takes its stopped branch until leftInventory is called.
			usingInventory = true;
	}

	public void leftInventory (){
			usingInventory = false;
	}
}
