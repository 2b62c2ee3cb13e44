using UnityEngine;
using System.Collections;

/// <summary>
/// Swaps sprite textures for the turtle boss. A walk cycle is scaled by speed, and attack or hide
/// sequences override it while running.
/// </summary>
public class turtleBossAnimator : MonoBehaviour {
	
	public Texture[] walkTextures;
	public Texture[] hideTextures;
	public Texture[] attackTextures;
	public GameObject headTrigger; //this is a trigger... when it comes down trigger is turned off so it can't hurt
	
	
	private CharacterController controller;
	private bool isAttacking = false;
	private bool isHiding = false;
	private int i;
	private float counter;
	// Use this for initialization
	void Start () {
		controller = (CharacterController) GetComponent(typeof(CharacterController));
	}
	
	// Update is called once per frame
	void Update () {
		//check speed
		float speed = controller.velocity.x;
		// Only horizontal speed counts, whatever the direction.
		if(speed < 0) {
			speed = speed * -1;
		}
	//if not attacking or hiding
	if(!isAttacking && !isHiding) {
		//if speed is faster than walking speed of 0.25
		if(speed > 0.25f) {
			//get animations
			counter = counter + (Time.deltaTime * 2 * speed);
			//reset counter so no overflow
			if(counter > walkTextures.Length) {
				counter = 0;
				i = 0;
			}
			if(counter > i) {
				GetComponent<Renderer>().material.mainTexture = walkTextures[i];
				i++;
			}
		}
		//if it is standing perfectly still use still texture
		if(speed < 0.25) {
			if(GetComponent<Renderer>().material.mainTexture != walkTextures[0]) {
				GetComponent<Renderer>().material.mainTexture = walkTextures[0];
			}
		}
	}
	//is it is attacking
	if(isAttacking == true) {
		//advance to next frame of attack animation
		counter = counter + (Time.deltaTime * 12);
		if(counter > i) {
			// Attack runs at 12 frames per second. The bound check avoids indexing past the array
			// on the frame the counter overshoots.
			if(counter <= attackTextures.Length) {
				GetComponent<Renderer>().material.mainTexture = attackTextures[i];
			}
			i++;
			//if attack is complete reset
			if(counter > attackTextures.Length) {
				isAttacking = false;
				counter = 0;
				i = 0;
			}
		}
	}
	}
	
	// these are coroutines (timed functions outside of Update())
	IEnumerator doHide() {
		// Hiding stops any attack animation, and the walk branch is skipped until the sequence
		// ends. Needs at least four hide textures.
		isHiding = true;
		isAttacking = false;
		//don't hurt player while head is all the way out
		headTrigger.GetComponent<Collider>().isTrigger = true;
		GetComponent<Renderer>().material.mainTexture = hideTextures[0];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[1];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[2];
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[3];
		yield return new WaitForSeconds(1.5f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[2];
		yield return new WaitForSeconds(0.025f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[1];
		yield return new WaitForSeconds(0.025f);
		GetComponent<Renderer>().material.mainTexture = hideTextures[0];
		headTrigger.GetComponent<Collider>().isTrigger = false;
		isHiding = false;
	}
	//a timed attack 
	IEnumerator doAttack() {
		// Ends the attack after one second even if the frame counter has not reached the last
		// attack texture.
		isAttacking = true;
		counter = 0;
		i = 0;
		yield return new WaitForSeconds(1f);
		isAttacking = false;
	}
}
