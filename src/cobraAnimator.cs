/*
 * Flipbook texture animator with walking, attacking and dazed states that share one frame index i
 * and one timer counter. Counter advances in frames per second, and a frame is shown once counter
 * passes its index. doAttack plays the attack frames once, then walking resumes. gotDazed plays a
 * fall and loops a lying sequence, then after 3.5 seconds plays the rise frames to the end of the
 * dazed set.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class cobraAnimator : MonoBehaviour {
	
	public Texture[] walkTextures;
	public Texture[] attackTextures;
	public Texture[] dazedTextures;
	
	public GameObject headTrigger;
	
	private bool isAttacking = false;
	
	private int i = 0;
	private float counter = 0.0F;
	
	private bool isDazed = false;
	private float dazedCounter = 0.0F;
	private bool didFall = false;
	private bool doRise = false;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if(isAttacking == false && isDazed == false){
		
			counter += Time.deltaTime * 8;
			
			if(counter > i && i < walkTextures.Length){
			
				GetComponent<Renderer>().material.mainTexture = walkTextures[i];
				i++;
			}
			
			if(i >= walkTextures.Length){
			
				counter = 0;
				i = 0;
			}
		
		}
		
		if(isAttacking == true && isDazed == false){
			
			counter += Time.deltaTime * 12;
			
			if(counter > i && i < attackTextures.Length){
			
				// On a slow frame counter can jump past the array length. Frames beyond it are not
				// drawn, but i still advances, so the cycle ends anyway.
				if(counter <= attackTextures.Length){
			
					GetComponent<Renderer>().material.mainTexture = attackTextures[i];
				} 
				i++;
			}
			
			if(i >= attackTextures.Length){
			
				isAttacking = false;
				counter = 0;
				i = 0;
			}		
		
		}
		
		if(isDazed == true){
		
			counter += Time.deltaTime * 8;
			
			if(didFall == false){
			
				if(counter > i && i < 2){
					
					GetComponent<Renderer>().material.mainTexture = dazedTextures[i];
					i++;
				}
					
				if(i >= 2){
					
					didFall = true;
					counter = 0;
					i = 0;
				}
				
			}
			
			if(didFall == true && doRise == false){
			
				// The lying frames are dazedTextures[2] to [8]. Counter restarts after reaching 7,
				// so they loop until gotDazed sets doRise.
				if(counter > i && i < 7){
					
					GetComponent<Renderer>().material.mainTexture = dazedTextures[i+2];
					i++;
				}
					
				if(counter >= 7){
					
					i = 0;
					counter = 0;
				}
			
			}
		
			if(doRise == true){
		
				if(counter > i && i < dazedTextures.Length){
					
					GetComponent<Renderer>().material.mainTexture = dazedTextures[i];
					i++;
				}
					
				if(i >= dazedTextures.Length){
					
					isDazed = false;
					didFall = false;
					doRise = false;
					
					counter = 0;
					i = 0;
				}
			}
		
		}
		
	}
	
	[RPC]
	public virtual void doAttack(){
	
		isAttacking = true;
		counter = 0;
		i = 0;
	
	}
	
	[RPC]
	public virtual IEnumerator gotDazed(){
	
		isDazed = true;
		counter = 0;
		i = 0;
	
		yield return new WaitForSeconds(3.5F);
		
		doRise = true;
		// Starting at 8 makes the rise play from dazedTextures[8] to the last frame.
		counter = 8;
		i = 8;
	
	}
}
