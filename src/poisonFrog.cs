/*
 * Makes a frog hop straight up at random intervals and animates it from its vertical speed. All
 * copies read velocity and grounding: from objectNetUpdate on a networked copy owned elsewhere,
 * and from the CharacterController otherwise. Only the server or an offline game moves the frog.
 * Start waits 1 to 3 s before allowing jumps, which staggers frogs spawned together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class poisonFrog : MonoBehaviour
{
	public Texture[] idleTextures;
	public Texture[] jumpTextures;
	public float jumpHeight = 22;
	public AudioClip jumpSound;

	CharacterController controller;
	private objectNetUpdate syncScript;
	private bool checkGrounded;
	Vector3 vel;
	Vector3 newVel;
	bool jumpLeft, jumpRight;
	float jumpCounter;
	float fallCounter;
	float jumpDelay;
	float origX;
	bool canJump;

	public virtual IEnumerator Start ()
	{
		controller = (CharacterController)GetComponent (typeof(CharacterController));
		syncScript = (objectNetUpdate)GetComponent (typeof(objectNetUpdate));
		origX = transform.localScale.x;
		float delayStart = Random.Range (1f, 3f);
		yield return new WaitForSeconds (delayStart);
		canJump = true;
	}

	public virtual void Update ()
	{
		if (Network.isClient || Network.isServer) {
			if (!GetComponent<NetworkView>().isMine) {
				vel = syncScript.checkVelocity ();
				checkGrounded = syncScript.checkGround();
			} else {
				vel = controller.velocity;
				checkGrounded = controller.isGrounded;
			}
		} else {
			vel = controller.velocity;
			checkGrounded = controller.isGrounded;
		}

		int i;
		if (checkGrounded == false && vel.y > 2) {
			jumpCounter += Time.deltaTime * 12;
			// The first half of jumpTextures plays while rising faster than 2 units per second and
			// the second half while falling, at 12 frames per second; with 8 textures each half
			// takes 1/3 s.
			if (jumpCounter < jumpTextures.Length / 2) {
				i = Mathf.FloorToInt (jumpCounter);
				GetComponent<Renderer>().material.mainTexture = jumpTextures [i];
			}
		}

		if (checkGrounded == false && vel.y < 2) {
			fallCounter += Time.deltaTime * 12;
			if (fallCounter < jumpTextures.Length / 2) {
				i = Mathf.FloorToInt (fallCounter);
				GetComponent<Renderer>().material.mainTexture = jumpTextures [i + jumpTextures.Length / 2];
			}
		}

		if (vel.x < 0) {
			Vector3 scale = transform.localScale;
			scale.x = -origX;
			transform.localScale = scale;
		}
		if (vel.x > 0) {
			Vector3 scale = transform.localScale;
			scale.x = origX;
			transform.localScale = scale;
		}
		// Find collisions
		if ((controller.collisionFlags & CollisionFlags.Sides) != 0) {
			newVel.x = newVel.x * -1;
		}
		if (Network.isServer || (!Network.isServer && !Network.isClient)) {
			if (checkGrounded == false) {
				newVel.y = newVel.y - 50 * Time.deltaTime;
			}
			if (checkGrounded == true) {
				jumpCounter = 0;
				fallCounter = 0;
				newVel.x = 0;
				jumpDelay += Time.deltaTime;
				// After more than 1 s on the ground, chooseJump may launch; with jumpHeight 22 and
				// gravity 50 the frog rises for 0.44 s to about 4.84 units.
				if (jumpDelay > 1 && canJump == true) {
					chooseJump ();
				}
			}
			controller.Move (new Vector3(newVel.x * Time.deltaTime, newVel.y * Time.deltaTime, 0));
		}
	}

	public virtual void chooseJump ()
	{
		// Every branch sets the same straight-up velocity. The flags only make a 0 or 1 roll that
		// repeats the last such roll return early, which leaves jumpDelay above 1 so the next
		// grounded frame rolls again.
		var i = Random.Range(0, 3);
		if (i == 0) {
			if (!jumpLeft) {
				jumpLeft = true;
				jumpRight = false;
				newVel = new Vector3(0, jumpHeight, 0);
				jumpDelay = 0;
				GetComponent<AudioSource>().PlayOneShot (jumpSound);
			} else {
				return;
			}
		} else {
			if (i == 1) {
				if (!jumpRight) {
					jumpLeft = false;
					jumpRight = true;
					newVel = new Vector3(0, jumpHeight, 0);
					jumpDelay = 0;
					GetComponent<AudioSource>().PlayOneShot (jumpSound);
				} else {
					return;
				}
			} else {
				if (i == 2) {
					newVel = new Vector3(0, jumpHeight, 0);
					jumpDelay = 0;
					GetComponent<AudioSource>().PlayOneShot(jumpSound);
				}
			}
		}
	}
}
