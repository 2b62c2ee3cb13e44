/*
 * Plays frame-by-frame texture animations on this object's material at eight frames per second. It
 * shows the idle frames, or the tired frames once tiredAnimation is called. doingAttack switches
 * it to one pass of the attack frames, after which it returns to idle.
 */
using System;
using UnityEngine;

[Serializable]
public class witchOneAnimator : MonoBehaviour {

	public Texture[] idleTextures;
	public Texture[] attackTextures;
	public Texture[] tiredTextures;
	private float counter;
	private float frameRate = 8.0f;
	private int i;
	private bool isAttacking = false;
	private bool isTired = false;
	
	public void Update () {
		if(!isAttacking){
			counter += Time.deltaTime * frameRate;
    		// The loop restarts when counter reaches the last index. For 4 frames it resets at 3,
    		// so indices 1 to 3 are shown in turn.
    		if(counter >= idleTextures.Length - 1){
    			i = 0;
				counter = 0;
			}
			if(counter > i){
				i += 1;
				if(isTired == false){
					GetComponent<Renderer>().material.mainTexture = idleTextures[i];
				}
				else{
					// The tired frames share the idle counter and limit, so tiredTextures needs at
					// least as many entries as idleTextures.
					GetComponent<Renderer>().material.mainTexture = tiredTextures[i];
				}
			}
		}
		else{
			counter += Time.deltaTime * frameRate;
    		if(counter >= attackTextures.Length - 1){
    			i = 0;
				counter = 0;
				// Clearing the flag here makes the attack play only once.
				isAttacking = false;
			}
			if(counter > i){
				i += 1;
				GetComponent<Renderer>().material.mainTexture = attackTextures[i];
			}
		}
	}

	public void doingAttack(){
		isAttacking = true;
		i = 0;
		counter = 0f;
	}

	public void tiredAnimation(){
		isTired = true;
	}
}
