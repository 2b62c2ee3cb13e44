/*
 * Animates an enemy by swapping its renderer's main texture every frame, choosing from arrays of
 * walk, run, jump, attack and idle textures. Update reads velocity and grounded state from the
 * local CharacterController, or from objectNetUpdate for a networked copy owned elsewhere. It
 * flips the x scale to face the direction of travel, then picks a texture set from speed and the
 * state flags. One counter and the index i step through whichever array plays. jumpAttack,
 * doAttackAnim and doIdle reset both to start a sequence from its first frame, and gotFrozen holds
 * one texture until a timer runs out.
 */
using System;
using UnityEngine;

[Serializable]
public class projectileEnemyAnimator : MonoBehaviour
{
	public float frameRate = 12;
	public float idleFrameRate = 8;
	public bool idleIsConstant;
	public bool floatingEnemy;
	public Texture[] walkTextures;
	public Texture[] runTextures;
	public Texture[] jumpTextures;
	public Texture[] attackTextures;
	public Texture[] idleTextures;
	public Texture frozenTexture;
	public GameObject frozenParticle;
	CharacterController controller;
	private float counter;
	private int i;
	private bool jumpAtk;
	private bool groundAtk;
	private bool idleMove;
	private float frozenCounter;
	private bool isFrozen;
	private float jumpCounter;
	private float fallCounter;
	objectNetUpdate syncScript;
	Vector3 vel;
	bool checkGrounded;
	float origScale;
	
	public virtual void Start()
	{
		origScale = transform.localScale.x;
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		if (syncScript == null) syncScript = (objectNetUpdate) GetComponent(typeof(objectNetUpdate));
	}
	
	public virtual void Update ()
	{
		if(Network.isClient || Network.isServer)	{	
			if(!GetComponent<NetworkView>().isMine)	{
				vel = syncScript.checkVelocity();
				checkGrounded = syncScript.checkGround();	
			}
			else {
				vel = controller.velocity;
				checkGrounded = controller.isGrounded;
			}		
		}
		else {
			vel = controller.velocity;
			checkGrounded = controller.isGrounded;
		}
		
		//direction the enemy is traveling in.
		if(vel.x < 0){
			if(transform.localScale.x != -origScale){
				transform.localScale = new Vector3(-origScale,transform.localScale.y,transform.localScale.z);
			}
		}
		if(vel.x > 0){
			if(transform.localScale.x != origScale){
				transform.localScale = new Vector3(origScale,transform.localScale.y,transform.localScale.z);
			}
		}
		
		//if player hasn't hit the enemy with anything.
		if(!isFrozen){
			float speed = vel.x;
			if(speed < 0){
				speed *= -1;
			}
			
			if(!jumpAtk  && !groundAtk){
				// Counter grows with horizontal speed, so walk and run frames speed up as the
				// enemy moves faster: at speed 4 and frameRate 12 it gains 4 × 1.5 = 6 per second.
				counter += Time.deltaTime * speed * (frameRate / 8);
			}
			
			//idle
			if(speed < 0.25f && !groundAtk && !idleMove && !jumpAtk){
				if(!idleMove && !idleIsConstant){
					GetComponent<Renderer>().material.mainTexture = idleTextures[0];
				}
				if(idleIsConstant){
					counter += (Time.deltaTime * idleFrameRate);
					// Frame i is shown only once counter has passed i, so each whole step of
					// counter shows the next texture; passing the array length resets both and
					// loops.
					if(counter < idleTextures.Length && counter > i){
						GetComponent<Renderer>().material.mainTexture = idleTextures[i];
						i += 1;
					}
					if(counter > idleTextures.Length){
						counter = 0;
						i = 0;
					}
				}
			}
			
			//walking
			if(speed > 0.25f && speed < 5 && checkGrounded && !jumpAtk && !groundAtk && !idleMove){
				if(counter < walkTextures.Length && counter > i && GetComponent<Renderer>().material.mainTexture != walkTextures[i]){
					GetComponent<Renderer>().material.mainTexture = walkTextures[i];
					i += 1;
				}
				if(counter > walkTextures.Length){
					counter = 0;
					i = 0;
				}
			}
			
			//running
			if(speed > 5 && checkGrounded && !jumpAtk && !groundAtk && !idleMove || floatingEnemy && speed > 0.25f && !groundAtk){
				if(counter < runTextures.Length && counter > i && GetComponent<Renderer>().material.mainTexture != runTextures[i]){
					GetComponent<Renderer>().material.mainTexture = runTextures[i];
					i += 1;
				}
				if(counter > runTextures.Length){
					counter = 0;
					i = 0;
				}
			}
			
			//if grounded, reset the counters.
			if(checkGrounded){
				// A jump attack clears only on landing after a fall phase has begun.
				if(fallCounter > 0) jumpAtk = false;
				jumpCounter = 0;
				fallCounter = 0;
			}
			
			//jumping
			//adding jump counter because it allows for much smoother animation play, without having to set something to be constant
			int newJump = 0;
			// The first half of jumpTextures plays while rising faster than 2 and the second half
			// while falling, at 12 frames per second; with 8 textures, rising shows 0–3 and
			// falling shows 4–7.
			if(!checkGrounded && vel.y > 2){
				jumpCounter += (Time.deltaTime * 12);
				if(jumpCounter < jumpTextures.Length / 2){
					newJump = Mathf.FloorToInt(jumpCounter);
					GetComponent<Renderer>().material.mainTexture = jumpTextures[newJump];
				}
			}
			
			if(!checkGrounded && vel.y < 2){
				fallCounter += (Time.deltaTime * 12);
				if(fallCounter < jumpTextures.Length / 2){
					newJump = Mathf.FloorToInt(fallCounter);
					GetComponent<Renderer>().material.mainTexture = jumpTextures[newJump + jumpTextures.Length / 2];				
				}
			}
			
			//playing the enemy's attack animation
			//also adds attack counter to have smoother animation play
			if(groundAtk){
				// Attack frames advance at frameRate regardless of speed, and groundAtk clears
				// when the sequence ends, returning control to the movement branches.
				counter += (Time.deltaTime * frameRate);
				if(counter < attackTextures.Length && counter > i && GetComponent<Renderer>().material.mainTexture != attackTextures[i]){
					GetComponent<Renderer>().material.mainTexture = attackTextures[i];
					i += 1;
				}
				if(counter > attackTextures.Length){
					counter = 0;
					i = 0;
					groundAtk = false;
				}
			}
			
			//if its idleMoving
			if(idleMove){
				// Plays the idle textures once, then clears idleMove.
				counter += (Time.deltaTime * idleFrameRate);
				if(counter < idleTextures.Length && counter > i){
					GetComponent<Renderer>().material.mainTexture = idleTextures[i];
					i += 1;
				}
				if(counter > idleTextures.Length){
					counter = 0;
					i = 0;
					idleMove = false;
				}
			}
		
		}
		else{
			// frozenCounter counts down seconds; once below zero isFrozen clears, so the particle
			// spawns a single time.
			frozenCounter -= Time.deltaTime;
			if(GetComponent<Renderer>().material.mainTexture != frozenTexture) GetComponent<Renderer>().material.mainTexture = frozenTexture;
			if(frozenCounter < 0){
				isFrozen = false;
				Instantiate(frozenParticle, transform.position, Quaternion.Euler(0,0,0));
			}
		}
	}

	public virtual void jumpAttack()
	{
		jumpAtk = true;
		counter = 0;
		i = 0;
	}

	/// <summary>
	/// Marked RPC so the server can start the attack animation on every peer.
	/// </summary>
	[RPC] public virtual void doAttackAnim()
	{
		groundAtk = true;
		counter = 0;
		i = 0;
	}

	public virtual void doIdle()
	{
		// When idle is constant, Update already loops the idle frames, so requests are ignored.
		if(!idleIsConstant){
			idleMove = true;
			counter = 0;
			i = 0;
		}
	}

	public virtual void gotFrozen( float amount  )
	{
		isFrozen = true;
		frozenCounter = amount;
	}

}
