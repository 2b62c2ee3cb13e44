/*
 * Drives the hunter's flipbook sprite by swapping the renderer's main texture each frame. Update
 * reads horizontal velocity and grounded state, either from the local CharacterController or, on a
 * networked copy it does not own, from syncScript. It then mirrors the sprite and chooses idle,
 * walk, run or attack frames. The float counter and index i are shared by every animation, so each
 * branch resets both when it wraps. The messages groundAttack, inAggro and outAggro (broadcast by
 * hunterBehavior) and gotFrozen switch between these modes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class hunterAnimator : MonoBehaviour {
	//drag the frames of the sprite animation in inspector
	public float frameRate = 12;
	public Texture[] walkTextures;
	public Texture[] runTextures;
	public Texture[] jumpTextures;
	public Texture[] attackTextures;
	public Texture[] idleTextures;
	public Texture frozenTexture;
	public GameObject frozenParticle;
	private CharacterController controller;
	private float counter = 0;
	private int i = 0;
	private bool jumpAtk;
	private bool groundAtk;
	private bool groundEnding = false;
	private bool idleMove = false;
	private float frozenCounter = 0;
	private bool isFrozen = false;
	private bool isAggro;
	private objectNetUpdate syncScript;
	
	void Start () {
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		if (syncScript==null) syncScript = GetComponent(typeof(objectNetUpdate)) as objectNetUpdate;
		// Stored so facing flips set x scale to plus or minus this magnitude instead of resizing
		// the sprite.
		origX = transform.localScale.x;
	}
	
	private Vector3 vel;
	private bool checkGrounded;
	private float origX;
	
	void Update () {
		if (Network.isClient || Network.isServer) {
			if (GetComponent<NetworkView>().isMine) {
				vel = controller.velocity;
				checkGrounded = controller.isGrounded;
			} else {
				vel = syncScript.checkVelocity();
				checkGrounded = syncScript.checkGround();
			}
		} else {
			vel = controller.velocity;
			checkGrounded = controller.isGrounded;
		}
		
		// The 0.25 dead zone keeps tiny drift velocities from flipping the sprite back and forth.
		if(vel.x < -0.25f) {
			if (transform.localScale.x != -origX) {
				Vector3 scale = transform.localScale;
				scale.x = -origX;
				transform.localScale = scale;
			}
		}
		if(vel.x > 0.25f) {
			if (transform.localScale.x != origX) {
				Vector3 scale = transform.localScale;
				scale.x = origX;
				transform.localScale = scale;
			}
		}
		
		if (!isFrozen) {
			float speed = vel.x;
			if (speed < 0) speed *= -1;
			
			if (!jumpAtk && !groundAtk && speed > 0.25f) {
				// Walk and run frames advance in proportion to speed: at speed 2 and frameRate 12,
				// counter grows by 2*12/8 = 3 per second, so three frames show each second.
				counter += Time.deltaTime * speed * (frameRate / 8);			
			}
			
			if(speed < 0.25f && !isAggro) {
				counter += (Time.deltaTime * frameRate / 2);
				if (counter < idleTextures.Length){
					// The texture changes only when counter passes the next whole index, so one
					// frame shows per unit of counter; passing the array length wraps both to
					// zero.
					if(counter > i) {
						GetComponent<Renderer>().material.mainTexture = idleTextures[i];
						i ++;
					}
				}
				if(counter > idleTextures.Length) {
					counter = 0;
					i = 0;
				}
			}
			// While aggro and standing still, the first attack frame serves as the aiming pose.
			if (speed < 0.25f && isAggro && !groundAtk) {
				GetComponent<Renderer>().material.mainTexture = attackTextures[0];
			}
			// Speeds from 0.25 to 4 walk and speeds above 4 run, in both cases only when grounded
			// and not attacking.
			if(speed > 0.25f && speed < 4 && checkGrounded && !jumpAtk && !groundAtk && !idleMove) {
				if (counter < walkTextures.Length){
					if(counter > i) {
						if (GetComponent<Renderer>().material.mainTexture != walkTextures[i]) {
							GetComponent<Renderer>().material.mainTexture = walkTextures[i];
							i ++;
						}
					}
				}
				if(counter > walkTextures.Length) {
					counter = 0;
					i = 0;
				}
			}
			
			if(speed > 4 && checkGrounded && !jumpAtk && !groundAtk && !idleMove) {
				if (counter < runTextures.Length){
					if(counter > i) {
						if (GetComponent<Renderer>().material.mainTexture != runTextures[i]) {
							GetComponent<Renderer>().material.mainTexture = runTextures[i];
							i ++;
						}
					}
				}
				if(counter > runTextures.Length) {
					counter = 0;
					i = 0;
				}
			}
			
			if (groundAtk) {
				// Attack frames play at the full frameRate whatever the speed; groundEnding makes
				// sure endGroundAttack starts only once after the last frame.
				counter += Time.deltaTime * frameRate;
				if (counter < attackTextures.Length){
					if(counter > i) {
						GetComponent<Renderer>().material.mainTexture = attackTextures[i];
						if (counter < attackTextures.Length) i ++;
					}
				}
				if(counter > attackTextures.Length && !groundEnding) {
					groundEnding = true;
					StartCoroutine(endGroundAttack());
				}
			}
			
			if (idleMove) {
				counter += Time.deltaTime * frameRate;
				if (counter < idleTextures.Length){
					if(counter > i) {
						if (GetComponent<Renderer>().material.mainTexture != idleTextures[i]) {
							GetComponent<Renderer>().material.mainTexture = idleTextures[i];
							i ++;
						}
					}
				}
				if(counter > idleTextures.Length) {
					counter = 0;
					i = 0;
					idleMove = false;
				}
			}
		} else {
			frozenCounter -= Time.deltaTime;
			// Frozen overrides every other animation; isFrozen is cleared in the same step, so the
			// particle spawns once per freeze.
			if (GetComponent<Renderer>().material.mainTexture != frozenTexture) GetComponent<Renderer>().material.mainTexture = frozenTexture;
			if (frozenCounter < 0) {
				isFrozen = false;
				Instantiate(frozenParticle, transform.position, Quaternion.Euler(0,0,0));
			}
		}
	}
	
	
	[RPC]
	void groundAttack () {
		groundAtk = true;
		counter = 0;
		i = 0;
	}
	
	/// <summary>
	/// Plays attack frames back from index 6 to 0, so attackTextures needs at least seven entries,
	/// then ends the attack after 0.3 + 7 × 0.05 = 0.65 seconds and resets the shared counters.
	/// </summary>
	IEnumerator endGroundAttack() {
		yield return new WaitForSeconds(0.3f);
		GetComponent<Renderer>().material.mainTexture = attackTextures[6];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = attackTextures[5];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = attackTextures[4];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = attackTextures[3];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = attackTextures[2];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = attackTextures[1];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = attackTextures[0];
		yield return new WaitForSeconds(0.05f);
		groundAtk = false;
		groundEnding = false;
		counter = 0;
		i = 0;
	}
	
	void doIdle () {
	}
	
	void gotFrozen(float amount) {
		isFrozen = true;
		frozenCounter = amount;
	}
	
	/// <summary>
	/// Set by hunterBehavior; aggro replaces the idle loop with the aiming pose.
	/// </summary>
	void inAggro () {
		isAggro = true;
	}
	
	void outAggro () {
		isAggro = false;
	}
}
