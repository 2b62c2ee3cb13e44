/*
 * Chooses the owl's texture each frame from its velocity. The velocity comes from the local
 * CharacterController when offline or on the owning peer, and from objectNetUpdate.checkVelocity
 * on a networked copy owned elsewhere. Independent velocity tests run in order, and each can
 * overwrite the texture an earlier one set. A counter advanced at frameRate per second alternates
 * two frames per flight direction.
 */
using UnityEngine;

public class owlAnimator : MonoBehaviour
{
	public float frameRate = 8.0f;
	/// <summary>
	/// Indices 0 through 6 are all read, so the array needs at least seven entries.
	/// </summary>
	public Texture[] textures;
	//Textures go in order: Idle, Up, Down, UpRight, DownRight, UpLeft, DownLeft

	CharacterController controller;
	//Movement
	float counter = 0;
	RaycastHit hit;
	private objectNetUpdate syncScript;

	public virtual void Start ()
	{
		controller = (CharacterController)GetComponent (typeof(CharacterController));
		if (syncScript == null) {
			syncScript = (objectNetUpdate)GetComponent (typeof(objectNetUpdate));
		}
	}

	private Vector3 vel;

	public virtual void Update ()
	{

		if (Network.isClient || Network.isServer) {
			if (!GetComponent<NetworkView>().isMine) {
				vel = syncScript.checkVelocity ();
			} else {
				vel = controller.velocity;
			}
		} else {
			vel = controller.velocity;
		}

		// If a downward ray hits no collider, the owl is destroyed.
		if (Physics.Raycast (transform.position, -transform.up, out hit)) {
		} else {
			Destroy (gameObject);
		}
	
		// At frameRate 8 the counter passes 1 after 1/8 s and 2 after 1/4 s, so each of a pair's
		// two frames shows for about 1/8 s before the reset to 0.
		counter += Time.deltaTime * frameRate;

		if (!(vel.x <= -1) && !(vel.x >= 1) && vel.y != 0) {
			if (counter > 0) {
				if (GetComponent<Renderer>().material.mainTexture != textures [1]) {
					GetComponent<Renderer>().material.mainTexture = textures [1];
				}
			}
			if (counter > 1) {
				if (GetComponent<Renderer>().material.mainTexture != textures [2]) {
					GetComponent<Renderer>().material.mainTexture = textures [2];
				}
			}
			if (counter <= 2) {
			} else {
				counter = 0;
			}
		}

		if (!(vel.x <= 1) && !(vel.y <= -1)) {
			if (counter > 0) {
				if (GetComponent<Renderer>().material.mainTexture != textures [3]) {
					GetComponent<Renderer>().material.mainTexture = textures [3];
				}
			}
			if (counter > 1) {
				if (GetComponent<Renderer>().material.mainTexture != textures [4]) {
					GetComponent<Renderer>().material.mainTexture = textures [4];
				}
			}
			if (counter <= 2) {
			} else {
				counter = 0;
			}
		}

		if (!(vel.x >= -1) && !(vel.y <= -1)) {
			if (counter > 0) {
				if (GetComponent<Renderer>().material.mainTexture != textures [5]) {
					GetComponent<Renderer>().material.mainTexture = textures [5];
				}
			}
			if (counter > 1) {
				if (GetComponent<Renderer>().material.mainTexture != textures [6]) {
					GetComponent<Renderer>().material.mainTexture = textures [6];
				}
			}
			if (counter <= 2) {
			} else {
				counter = 0;
			}
		}

		// Falling faster than 1 unit per second holds a single frame with no cycling; vel (-2, -3)
		// fails the block above and lands here.
		if (!(vel.x >= 0) && !(vel.y >= -1)) {
			if (GetComponent<Renderer>().material.mainTexture != textures [6]) {
				GetComponent<Renderer>().material.mainTexture = textures [6];
			}
		}

		if (!(vel.x <= 0) && !(vel.y >= -1)) {
			if (GetComponent<Renderer>().material.mainTexture != textures [4]) {
				GetComponent<Renderer>().material.mainTexture = textures [4];
			}
		}

		// Checked last, so a stopped owl shows idle whatever the earlier blocks chose.
		if (vel == new Vector3(0, 0, 0)) {
			if (GetComponent<Renderer>().material.mainTexture != textures [0]) {
				GetComponent<Renderer>().material.mainTexture = textures [0];
			}
		}
	}
}
