/*
 * Drives a flipbook animation for a spider by swapping the renderer's main texture every frame
 * from the textures array. Update reads a horizontal speed and picks walk, standing, spit or idle
 * frames. The speed comes from the CharacterController, or from the objectNetUpdate component on a
 * networked copy this peer does not own. Walk, spit and idle share one counter; spitAttack and
 * doIdle reset it and raise a flag, and spiderBehavior calls them by BroadcastMessage. The array
 * must hold at least 46 textures, because indices up to 45 are used.
 */
using System;
using UnityEngine;

[Serializable]
public class spiderAnimator : MonoBehaviour
{
	/// <summary>
	/// Indices 0–9 are used by the spit sequence, 25–39 by the idle sequence and 40–45 by the walk
	/// cycle; 25 is also the standing frame.
	/// </summary>
	public Texture[] textures;

	private CharacterController controller;

	private float counter;

	private bool spitAtk;

	private bool idleMove;

	private objectNetUpdate syncScript;

	private Vector3 vel;

	private bool checkGrounded;

	/// <summary>
	/// The positive x scale captured at Start; flips set the x scale to plus or minus this value,
	/// so the sprite keeps its size.
	/// </summary>
	private float origScale;

	public virtual void Start()
	{
		origScale = transform.localScale.x;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		if (syncScript == null)
		{
			syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
		}
	}

	public virtual void Update()
	{
		if (Network.isClient || Network.isServer)
		{
			if (!GetComponent<NetworkView>().isMine)
			{
				// spiderBehavior disables itself on copies this peer does not own, so their facing
				// is flipped here from the synced velocity; an x velocity of exactly zero keeps
				// the last facing.
				vel = syncScript.checkVelocity();
				if (vel.x < 0)
				{
					Vector3 localScale = transform.localScale;
					localScale.x = -origScale;
					transform.localScale = localScale;
				}
				if (vel.x > 0)
				{
					Vector3 localScale2 = transform.localScale;
					localScale2.x = origScale;
					transform.localScale = localScale2;
				}
			}
			else
			{
				vel = controller.velocity;
			}
		}
		else
		{
			vel = controller.velocity;
		}
		// Only the magnitude matters for frame timing; facing is handled separately.
		float speed = vel.x;
		if (speed < 0)
		{
			speed *= -1;
		}
		if (!spitAtk && !idleMove)
		{
			// Walk frames advance in proportion to speed: at speed 5 and 0.02 s per frame the
			// counter gains 0.4, so the six-frame cycle repeats about every 0.3 s.
			counter += Time.deltaTime * speed * 4;
		}
		// Standing frame; the spit and idle blocks run later in the same Update, so they overwrite
		// it while they are active.
		if (speed == 0f && GetComponent<Renderer>().material.mainTexture != textures[25])
		{
			GetComponent<Renderer>().material.mainTexture = textures[25];
		}
		if (speed > 0 && !spitAtk && !idleMove)
		{
			// The checks run one after another, so each frame ends on the texture for the highest
			// threshold passed: counter 2.5 sets 40, then 41, then 42, leaving frame 42.
			if (counter > 0 && GetComponent<Renderer>().material.mainTexture != textures[40])
			{
				GetComponent<Renderer>().material.mainTexture = textures[40];
			}
			if (counter > 1 && GetComponent<Renderer>().material.mainTexture != textures[41])
			{
				GetComponent<Renderer>().material.mainTexture = textures[41];
			}
			if (counter > 2 && GetComponent<Renderer>().material.mainTexture != textures[42])
			{
				GetComponent<Renderer>().material.mainTexture = textures[42];
			}
			if (counter > 3 && GetComponent<Renderer>().material.mainTexture != textures[43])
			{
				GetComponent<Renderer>().material.mainTexture = textures[43];
			}
			if (counter > 4 && GetComponent<Renderer>().material.mainTexture != textures[44])
			{
				GetComponent<Renderer>().material.mainTexture = textures[44];
			}
			if (counter > 5 && GetComponent<Renderer>().material.mainTexture != textures[45])
			{
				GetComponent<Renderer>().material.mainTexture = textures[45];
			}
			// Frame 45 is still set in the same frame that the counter passes 6 and wraps to 0.
			if (counter > 6)
			{
				counter = 0;
			}
		}
		if (spitAtk)
		{
			// Spit frames advance at a fixed 12 per second whatever the speed, so the ten frames
			// play in about 0.83 s before the flag clears.
			counter += Time.deltaTime * 12;
			if (counter > 0 && GetComponent<Renderer>().material.mainTexture != textures[0])
			{
				GetComponent<Renderer>().material.mainTexture = textures[0];
			}
			if (counter > 1 && GetComponent<Renderer>().material.mainTexture != textures[1])
			{
				GetComponent<Renderer>().material.mainTexture = textures[1];
			}
			if (counter > 2 && GetComponent<Renderer>().material.mainTexture != textures[2])
			{
				GetComponent<Renderer>().material.mainTexture = textures[2];
			}
			if (counter > 3 && GetComponent<Renderer>().material.mainTexture != textures[3])
			{
				GetComponent<Renderer>().material.mainTexture = textures[3];
			}
			if (counter > 4 && GetComponent<Renderer>().material.mainTexture != textures[4])
			{
				GetComponent<Renderer>().material.mainTexture = textures[4];
			}
			if (counter > 5 && GetComponent<Renderer>().material.mainTexture != textures[5])
			{
				GetComponent<Renderer>().material.mainTexture = textures[5];
			}
			if (counter > 6 && GetComponent<Renderer>().material.mainTexture != textures[6])
			{
				GetComponent<Renderer>().material.mainTexture = textures[6];
			}
			if (counter > 7 && GetComponent<Renderer>().material.mainTexture != textures[7])
			{
				GetComponent<Renderer>().material.mainTexture = textures[7];
			}
			if (counter > 8 && GetComponent<Renderer>().material.mainTexture != textures[8])
			{
				GetComponent<Renderer>().material.mainTexture = textures[8];
			}
			if (counter > 9 && GetComponent<Renderer>().material.mainTexture != textures[9])
			{
				GetComponent<Renderer>().material.mainTexture = textures[9];
			}
			if (counter > 10)
			{
				counter = 0;
				spitAtk = false;
			}
		}
		if (idleMove)
		{
			// Idle runs at the same fixed rate through fifteen frames and ends after about 1.25 s.
			counter += Time.deltaTime * 12;
			if (counter > 0 && GetComponent<Renderer>().material.mainTexture != textures[25])
			{
				GetComponent<Renderer>().material.mainTexture = textures[25];
			}
			if (counter > 1 && GetComponent<Renderer>().material.mainTexture != textures[26])
			{
				GetComponent<Renderer>().material.mainTexture = textures[26];
			}
			if (counter > 2 && GetComponent<Renderer>().material.mainTexture != textures[27])
			{
				GetComponent<Renderer>().material.mainTexture = textures[27];
			}
			if (counter > 3 && GetComponent<Renderer>().material.mainTexture != textures[28])
			{
				GetComponent<Renderer>().material.mainTexture = textures[28];
			}
			if (counter > 4 && GetComponent<Renderer>().material.mainTexture != textures[29])
			{
				GetComponent<Renderer>().material.mainTexture = textures[29];
			}
			if (counter > 5 && GetComponent<Renderer>().material.mainTexture != textures[30])
			{
				GetComponent<Renderer>().material.mainTexture = textures[30];
			}
			if (counter > 6 && GetComponent<Renderer>().material.mainTexture != textures[31])
			{
				GetComponent<Renderer>().material.mainTexture = textures[31];
			}
			if (counter > 7 && GetComponent<Renderer>().material.mainTexture != textures[32])
			{
				GetComponent<Renderer>().material.mainTexture = textures[32];
			}
			if (counter > 8 && GetComponent<Renderer>().material.mainTexture != textures[33])
			{
				GetComponent<Renderer>().material.mainTexture = textures[33];
			}
			if (counter > 9 && GetComponent<Renderer>().material.mainTexture != textures[34])
			{
				GetComponent<Renderer>().material.mainTexture = textures[34];
			}
			if (counter > 10 && GetComponent<Renderer>().material.mainTexture != textures[35])
			{
				GetComponent<Renderer>().material.mainTexture = textures[35];
			}
			if (counter > 11 && GetComponent<Renderer>().material.mainTexture != textures[36])
			{
				GetComponent<Renderer>().material.mainTexture = textures[36];
			}
			if (counter > 12 && GetComponent<Renderer>().material.mainTexture != textures[37])
			{
				GetComponent<Renderer>().material.mainTexture = textures[37];
			}
			if (counter > 13 && GetComponent<Renderer>().material.mainTexture != textures[38])
			{
				GetComponent<Renderer>().material.mainTexture = textures[38];
			}
			if (counter > 14 && GetComponent<Renderer>().material.mainTexture != textures[39])
			{
				GetComponent<Renderer>().material.mainTexture = textures[39];
			}
			if (counter > 15)
			{
				counter = 0;
				idleMove = false;
			}
		}
	}

	/// <summary>
	/// Restarting the counter makes the spit sequence begin at frame 0 even if a walk or idle cycle
	/// was part way through.
	/// </summary>
	public virtual void spitAttack()
	{
		counter = 0f;
		spitAtk = true;
	}

	public virtual void doIdle()
	{
		counter = 0f;
		idleMove = true;
	}

	public virtual void Main()
	{
	}
}
