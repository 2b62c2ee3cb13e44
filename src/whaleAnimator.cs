/*
 * Picks the whale's texture each frame from its horizontal speed. Idle frames loop at six per
 * second when the whale is still, and swim frames loop faster the faster it moves. Neither plays
 * while the mouth is open. openMouth steps forward through the mouth frames every 0.15 seconds and
 * closeMouth steps backward, clearing the flag only after its last frame.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class whaleAnimator : MonoBehaviour {

	public Texture[] idleTextures;
	public Texture[] swimTextures;
	public Texture[] mouthTextures;
	
	private CharacterController controller;
	private bool mouthOpen = false;

	private float counter = 0.0F;
	private int i = 0;

	// Use this for initialization
	public virtual void Start () {
	
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		float speedX = controller.velocity.x;
		// Absolute value, so moving left also counts as swimming.
		if(speedX < 0){
		
			speedX = speedX * -1;
		}
		
		if(mouthOpen == false){
		
			if(speedX == 0){
			
				counter += Time.deltaTime * 6;
				
				if(counter > i && i < idleTextures.Length){
				
					GetComponent<Renderer>().material.mainTexture = idleTextures[i];
					i++;
				}
				
				if(i >= idleTextures.Length){
				
					counter = 0;
					i = 0;
				}
			}
		
			if(speedX > 0){
			
				// At a speed of 2, counter gains 8 per second, so a 4-frame swim cycle lasts about
				// half a second.
				counter += Time.deltaTime * 4 * speedX;
				
				if(counter > i && i < swimTextures.Length){
				
					GetComponent<Renderer>().material.mainTexture = swimTextures[i];
					i++;
				}
				
				if(i >= swimTextures.Length){
				
					counter = 0;
					i = 0;			
				}
			
			}
		
		}
		
		
	}
	
	public virtual IEnumerator openMouth(){
	
		mouthOpen = true;
	
		for(int i = 0; i < mouthTextures.Length; i++){
		
			GetComponent<Renderer>().material.mainTexture = mouthTextures[i];
			yield return new WaitForSeconds(0.15F);
		
		}
	
	}
	
	public virtual IEnumerator closeMouth(){
	
		for(int i = 0; i < mouthTextures.Length; i++){
		
			GetComponent<Renderer>().material.mainTexture = mouthTextures[mouthTextures.Length - 1 - i];
			yield return new WaitForSeconds(0.15F);
		
		}
		
		mouthOpen = false;
		
	}
}
