/*
 * Moves and animates a character through a CharacterController. Each frame it faces the direction
 * of its horizontal velocity by flipping its x scale, loops idle or walk frames depending on
 * speed, applies gravity and moves by vel. lightFire walks it left at 3 units per second for 1.1
 * seconds, waits 2 seconds, then broadcasts lightFire to fireTarget.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class whaleHermit : MonoBehaviour {

	public Texture[] idleTextures;
	public Texture[] walkTextures;
	
	public GameObject fireTarget;

	private CharacterController controller;
	
	private float origX = 0.0F;
	
	private float counter = 0.0F;
	private int i = 0;
	
	private Vector3 vel;

	// Use this for initialization
	public virtual void Start () {
	
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		
		// Keeping the original width lets facing be set to +origX or -origX without compounding
		// flips.
		origX = transform.localScale.x;
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		float speedX = controller.velocity.x;
		
		if(speedX < 0){
		
			speedX = speedX * -1;
		}
		
		if(controller.velocity.x > 0){
		
			Vector3 newScale = transform.localScale;
			newScale.x = origX;
			transform.localScale = newScale;
		
		}
		
		if(controller.velocity.x < 0){
		
			Vector3 newScale = transform.localScale;
			newScale.x = -origX;
			transform.localScale = newScale;
		
		}
		
		if(speedX == 0){
			
			counter += Time.deltaTime * 8;
				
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
			
			counter += Time.deltaTime * 4 * speedX;
				
			if(counter > i && i < walkTextures.Length){
				
				GetComponent<Renderer>().material.mainTexture = walkTextures[i];
				i++;
			}
				
			if(i >= walkTextures.Length){
				
				counter = 0;
				i = 0;			
			}
			
		}
	
		if(controller.isGrounded == false){
	
			// In the air, vel.y drops by 50 per second. On the ground it is held at -1 so the
			// controller keeps pressing into the floor and isGrounded stays true.
			vel.y = vel.y - Time.deltaTime * 50;
	
		}	else {
	
			vel.y = -1;
	
		}
	
		controller.Move(vel * Time.deltaTime);
	}
	
public virtual IEnumerator lightFire(){

	vel.x = -3;
	
	yield return new WaitForSeconds(1.1F);
	
	vel.x = 0;
	
	yield return new WaitForSeconds(2);
	
	fireTarget.BroadcastMessage("lightFire", SendMessageOptions.DontRequireReceiver);
	
}

}
