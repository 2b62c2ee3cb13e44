/*
 * Drives the whale by easing its velocity from the current value toward a target over half a
 * second, and moves the platform to a marker every frame. startRise and stopRise set vertical
 * targets until the whale rises above local y -6.5. At that point it sprays, stops, and lets
 * onWhale and offWhale push it sideways at 2 units per second. Past local x 80 it stops for good,
 * broadcasts openMouth and activates the outside door.
 */
using UnityEngine;
using System;

[System.Serializable]
public class whaleBehavior : MonoBehaviour {

	public GameObject sprayParticle;
	public AudioClip spraySound;
	
	public GameObject platform;
	public GameObject platformPoint;
	private CharacterController controller;
	public GameObject outsideDoor;
	
	private Vector3 newVel;
	private Vector3 oldVel;
	
	private float goTime = 0.0F;
	
	private bool isRising = false;
	private bool canRise = true;
	private bool canMove = false;

	// Use this for initialization
	public virtual void Start () {
		
		// Detached so it no longer follows the whale's transform; Update places it at
		// platformPoint instead.
		platform.transform.parent = null;
		
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		platform.transform.position = platformPoint.transform.position;
	
		if(transform.localPosition.y > -6.5F && canRise == true){
			
			canRise = false;
			canMove = true;
			sprayParticle.GetComponent<ParticleSystem>().Play();
			
			if(spraySound != null){
			
				GetComponent<AudioSource>().PlayOneShot(spraySound);
			
			}
			
			oldVel = controller.velocity;
			newVel = new Vector3(0,0,0);
			
		}
		
		if(transform.localPosition.x > 80 && canMove == true){
		
			canMove = false;
			
			BroadcastMessage("openMouth", SendMessageOptions.DontRequireReceiver);
			
			outsideDoor.SetActive(true);
			
			oldVel = controller.velocity;
			newVel = new Vector3(0,0,0);
			goTime = 0;
		
		}
		
		// goTime grows by 2 per second, so Lerp reaches newVel after 0.5 seconds and then clamps
		// there.
		goTime += Time.deltaTime * 2;
		
		controller.Move(Vector3.Lerp(oldVel, newVel, goTime) * Time.deltaTime);
		
	}
	
	public virtual void startRise(){
	
		if(canRise == true){
	
			oldVel = controller.velocity;
			newVel = new Vector3(0,1,0);
			goTime = 0;
		
		}
	
	}
	
	public virtual void stopRise(){
	
		if(canRise == true){
	
			oldVel = controller.velocity;
			newVel = new Vector3(0,0,0);
			goTime = 0;
		
		}
	
	}
	
	public virtual void onWhale(){
	
		if(canRise == false && canMove == true){
		
			oldVel = controller.velocity;
			newVel = new Vector3(2,0,0);
			goTime = 0;
		
		}	
	
	}
	
	public virtual void offWhale(){
	
		if(canRise == false && canMove == true){
		
			oldVel = controller.velocity;
			newVel = new Vector3(0,0,0);
			goTime = 0;
		
		}	
	
	}
	
}
