/*
 * Animates a character by swapping its renderer's main texture every frame, choosing idle, run,
 * jump, fall or attack frames from the CharacterController's velocity and grounded state, and by
 * mirroring its x scale to face the way it moves. Start holds canAnimate false while it plays
 * resTextures from the last index down, so the movement block in Update stays off until then. The
 * coroutines attacked, died and eatAnimation take over the texture by setting isAttacking or
 * isDead or by clearing canAnimate. Trigger callbacks set the onRamp, canSplash and isPushing
 * flags that Update reads, and they treat layer 4 as water.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class animalPlayerAnimator : MonoBehaviour
{
	public float frameRate;
	public float attackFrameRate;
	public Texture[] idleTextures;
	public Texture[] runTextures;
	public Texture[] jumpTextures;
	public Texture[] attackTextures;
	public Texture[] resTextures;
	public Texture eatTexture;
	public GameObject waterSplash;
	public AudioClip waterSound;
	private CharacterController controller;
	private GameObject cam;
	private bool isAttacking;
	private float jumpCounter;
	private float fallCounter;
	private float attackCounter;
	private bool canAnimate;
	private bool isDead;
	private bool canSplash;
	private bool onRamp;
	/// <summary>
	/// Starting local x scale; facing is set by writing this value or its negation, so the sprite
	/// keeps its size when flipped.
	/// </summary>
	private float xScale;
	private float speed;
	private float counter;
	private float idleCounter;
	private float splashCounter;
	private int frame;
	private int iJump;
	private int deerType;
	private bool usedRazor;
	private bool isPushing;
	private int saveNum;
	public animalPlayerAnimator()
	{
		frameRate = 8f;
		attackFrameRate = 8f;
	}

	public virtual IEnumerator Start()
	{
		// The slot number read here is appended to later keys, e.g. slot 2 reads "deerType2".
		saveNum = PlayerPrefs.GetInt("saveNum");
		deerType = PlayerPrefs.GetInt("deerType" + saveNum);
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		xScale = transform.localScale.x;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		// With no res textures canAnimate turns on at once; otherwise at least four res textures
		// and one idle texture are needed: index 3 for 4 s, then 2, 1, 0 and idle for 0.1 s each.
		if (resTextures.Length != 0)
		{
			gameObject.GetComponent<Renderer>().material.mainTexture = resTextures[3];
			yield return new WaitForSeconds(4f);
			gameObject.GetComponent<Renderer>().material.mainTexture = resTextures[2];
			yield return new WaitForSeconds(0.1f);
			gameObject.GetComponent<Renderer>().material.mainTexture = resTextures[1];
			yield return new WaitForSeconds(0.1f);
			gameObject.GetComponent<Renderer>().material.mainTexture = resTextures[0];
			yield return new WaitForSeconds(0.1f);
			gameObject.GetComponent<Renderer>().material.mainTexture = idleTextures[0];
			yield return new WaitForSeconds(0.1f);
		}
		canAnimate = true;
	}

	public virtual void getSpeed(float theSpeed)
	{
		speed = theSpeed;
	}

	public virtual void Update()
	{
		float velocityX = 0f;
		if (!isAttacking && canAnimate && !isDead)
		{
			if (transform.parent == null)
			{
				// Zero x velocity passes neither check, so the last facing is kept; the splash
				// emitter is mirrored along with the body.
				if (!(controller.velocity.x >= 0))
				{
					if (transform.localScale.x != -xScale)
					{
						Vector3 scale = transform.localScale;
						scale.x = -xScale;
						transform.localScale = scale;
						Vector3 splashScale = waterSplash.transform.localScale;
						splashScale.x = -1;
						waterSplash.transform.localScale = splashScale;
					}
				}
				if (!(controller.velocity.x <= 0))
				{
					if (transform.localScale.x != xScale)
					{
						Vector3 scale = transform.localScale;
						scale.x = xScale;
						transform.localScale = scale;
						Vector3 splashScale = waterSplash.transform.localScale;
						splashScale.x = 1;
						waterSplash.transform.localScale = splashScale;
					}
				}
			}
			else
			{
				// Dividing by the parent's x scale keeps the world width equal to xScale, e.g.
				// parent scale 2 and xScale 1 give a local scale of 0.5.
				if (!(controller.velocity.x >= 0))
				{
					if (transform.localScale.x != -xScale / transform.parent.transform.localScale.x)
					{
						Vector3 scale = transform.localScale;
						scale.x = -xScale / transform.parent.transform.localScale.x;
						transform.localScale = scale;
						Vector3 splashScale = waterSplash.transform.localScale;
						splashScale.x = -1;
						waterSplash.transform.localScale = splashScale;
					}
				}
				if (!(controller.velocity.x <= 0))
				{
					if (transform.localScale.x != xScale / transform.parent.transform.localScale.x)
					{
						Vector3 scale = transform.localScale;
						scale.x = xScale / transform.parent.transform.localScale.x;
						transform.localScale = scale;
						Vector3 splashScale = waterSplash.transform.localScale;
						splashScale.x = 1;
						waterSplash.transform.localScale = splashScale;
					}
				}
			}
			if (!onRamp)
			{
				// The first half of jumpTextures (integer division) is the rising sequence and the
				// second half the falling one; with 7 textures the half is 3, so falling uses
				// indices 3 to 5 and index 6 is never shown.
				int textureToUse = 0;
				if (!controller.isGrounded)
				{
					if (!(controller.velocity.y <= 2))
					{
						// The counter advances 12 frames per second and stops changing the texture
						// after the half, so the last rising frame holds; a y velocity of exactly
						// 2 matches neither branch.
						jumpCounter += Time.deltaTime * 12;
						if (!(jumpCounter >= jumpTextures.Length / 2))
						{
							textureToUse = Mathf.FloorToInt(jumpCounter);
							gameObject.GetComponent<Renderer>().material.mainTexture = jumpTextures[textureToUse];
						}
					}
				}
				if (!controller.isGrounded)
				{
					if (!(controller.velocity.y >= 2))
					{
						fallCounter += Time.deltaTime * 12;
						if (!(fallCounter >= jumpTextures.Length / 2))
						{
							textureToUse = Mathf.FloorToInt(fallCounter);
							gameObject.GetComponent<Renderer>().material.mainTexture = jumpTextures[textureToUse + jumpTextures.Length / 2];
						}
					}
				}
			}
			// Absolute x speed; it stays 0 while the block above is skipped, which also stops the
			// splash particles below during attacks and eating.
			velocityX = controller.velocity.x;
			if (!(velocityX >= 0))
			{
				velocityX *= -1;
			}
			if (velocityX == 0 && !isPushing)
			{
				// After 2 seconds standing still on the ground the second idle texture replaces
				// the first; pushing counts as moving.
				idleCounter += Time.deltaTime;
				if (controller.isGrounded && !(idleCounter >= 2f))
				{
					if (gameObject.GetComponent<Renderer>().material.mainTexture != idleTextures[0])
					{
						gameObject.GetComponent<Renderer>().material.mainTexture = idleTextures[0];
					}
				}
				if (controller.isGrounded && !(idleCounter <= 2f))
				{
					if (gameObject.GetComponent<Renderer>().material.mainTexture != idleTextures[1])
					{
						gameObject.GetComponent<Renderer>().material.mainTexture = idleTextures[1];
					}
				}
			}
			else
			{
				idleCounter = 0;
			}
			// Touching ground or a ramp resets jump state so the next jump starts at its first
			// frame.
			if (controller.isGrounded || onRamp)
			{
				jumpCounter = 0;
				fallCounter = 0;
				iJump = 0;
				if (!(velocityX <= 0.5f))
				{
					// Run frames advance in proportion to speed, e.g. x speed 6 with frameRate 8
					// gives 8 frames per second.
					counter += Time.deltaTime * velocityX * (frameRate / 6);
					// frame trails counter, so each run frame is shown once per cycle and the cycle
					// wraps after runTextures.Length.
					if (!(counter >= runTextures.Length) && !(counter <= frame))
					{
						if (gameObject.GetComponent<Renderer>().material.mainTexture != runTextures[frame])
						{
							gameObject.GetComponent<Renderer>().material.mainTexture = runTextures[frame];
							frame++;
						}
					}
					if (!(counter <= runTextures.Length))
					{
						counter = 0;
						frame = 0;
					}
				}
			}
		}
		if (isAttacking)
		{
			// The last attack frame stays on screen until the attacked coroutine ends, since frame
			// is capped at the texture count.
			attackCounter += Time.deltaTime * attackFrameRate;
			if (!(attackCounter >= attackTextures.Length) && !(attackCounter <= frame))
			{
				if (frame < attackTextures.Length)
				{
					gameObject.GetComponent<Renderer>().material.mainTexture = attackTextures[frame];
					frame++;
				}
			}
		}
		if (canSplash)
		{
			splashCounter += Time.deltaTime;
			// In water, particles play while moving faster than 0.25 and the splash sound repeats
			// once more than 0.5 s has built up.
			if (!(velocityX <= 0.25f))
			{
				waterSplash.GetComponent<ParticleSystem>().Play();
				if (!(splashCounter <= 0.5f))
				{
					doSplashSound();
					splashCounter = 0;
				}
			}
			else
			{
				waterSplash.GetComponent<ParticleSystem>().Stop();
			}
		}
		else
		{
			waterSplash.GetComponent<ParticleSystem>().Stop();
		}
	}

	/// <summary>
	/// Must be started as a coroutine; for dur seconds the movement block is skipped and attack
	/// frames play.
	/// </summary>
	public virtual IEnumerator attacked(float dur)
	{
		attackCounter = 0;
		isAttacking = true;
		// Shares the frame index with the run cycle, so both attacked paths reset it to keep the run
		// cycle from skipping.
		frame = 0;
		yield return new WaitForSeconds(dur);
		isAttacking = false;
		counter = 0;
		frame = 0;
	}

	public virtual IEnumerator died()
	{
		// isDead is never cleared in this class, so repeat calls do nothing and the movement
		// animation stays off.
		if (!isDead)
		{
			isDead = true;
			gameObject.GetComponent<Renderer>().material.mainTexture = resTextures[0];
			yield return new WaitForSeconds(0.1f);
			gameObject.GetComponent<Renderer>().material.mainTexture = resTextures[1];
			yield return new WaitForSeconds(0.1f);
			gameObject.GetComponent<Renderer>().material.mainTexture = resTextures[2];
			yield return new WaitForSeconds(0.1f);
			gameObject.GetComponent<Renderer>().material.mainTexture = resTextures[3];
		}
	}

	public virtual IEnumerator eatAnimation()
	{
		// Only on the ground; the eat texture shows for 0.3 s while movement animation is paused.
		if (controller.isGrounded)
		{
			canAnimate = false;
			gameObject.GetComponent<Renderer>().material.mainTexture = eatTexture;
			yield return new WaitForSeconds(0.3f);
			canAnimate = true;
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "Ramp")
		{
			if (controller.isGrounded)
			{
				// onRamp tilts the body by 10 degrees, suppresses jump and fall frames and lets
				// run frames play even when not grounded.
				onRamp = true;
				Vector3 eulerAngles = transform.eulerAngles;
				eulerAngles.z = -10;
				transform.eulerAngles = eulerAngles;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Collider>().gameObject.layer == 4)
		{
			canSplash = true;
			waterSplash.GetComponent<ParticleSystem>().Emit(100);
			doSplashSound();
		}
		if (other.tag == "pushabletrigger")
		{
			isPushing = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		// The exit burst is emitted from y = -1, after which the emitter returns to y = -0.6.
		if (other.GetComponent<Collider>().gameObject.layer == 4)
		{
			Vector3 splashPosition = waterSplash.transform.localPosition;
			splashPosition.y = -1;
			waterSplash.transform.localPosition = splashPosition;
			waterSplash.GetComponent<ParticleSystem>().Emit(100);
			splashPosition = waterSplash.transform.localPosition;
			splashPosition.y = -0.6f;
			waterSplash.transform.localPosition = splashPosition;
			doSplashSound();
			canSplash = false;
		}
		if (other.tag == "Ramp")
		{
			onRamp = false;
			Vector3 eulerAngles = transform.eulerAngles;
			eulerAngles.z = 0;
			transform.eulerAngles = eulerAngles;
		}
		if (other.tag == "pushabletrigger")
		{
			isPushing = false;
		}
	}

	public virtual void doSplashSound()
	{
		GetComponent<AudioSource>().PlayOneShot(waterSound);
	}

	public virtual void resetJump()
	{
		jumpCounter = 0;
		fallCounter = 0;
		iJump = 0;
	}

	public virtual void Main()
	{
	}
}
