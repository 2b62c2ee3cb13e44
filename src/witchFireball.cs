/*
 * Runs a witch's fireball from spawn to impact. Update first grows it to full size. It then
 * launches toward the target that getTarget gave it, moves it through the CharacterController, and
 * blows it up when the movement is blocked. OnTriggerEnter handles hitting the player and uses the
 * wand from returnTo.
 */
using System;
using UnityEngine;

[Serializable]
public class witchFireball : MonoBehaviour {

	public GameObject impactParticle;
	public float speed = 14f;
	public AudioClip shotSound;
	
	private bool shotBall = false;
	/// <summary>
	/// Counts the seconds since launch and is used to limit homing to the first 0.4 s.
	/// </summary>
	private float homingCounter = 0;
	private float scale;

	private GameObject target; // player
	private GameObject returnTarget; // wand

	private CharacterController controller;
	private Vector3 dir;

	public void Start(){
    	controller = GetComponent<CharacterController>();
	}
	
	public void Update () {
		if(scale < 1 && !shotBall){
			// At a rate of 2.2 per second the ball reaches full size after about 0.45 s.
			scale += Time.deltaTime * 2.2f;
			if(scale >= 1){
				GetComponent<AudioSource>().PlayOneShot(shotSound);
				shotBall = true;
				scale = 1;
				if(target != null){
					// Unparenting at launch makes it stop following the wand. From here on the
					// scale and position are in world space.
					transform.parent = null;
					dir = (target.transform.position - transform.position).normalized;
				}
			}
			if(transform.parent != null){
				// Dividing by the parent's scale keeps the ball's world size equal to scale. With
				// a parent scale of 2, a local scale of 0.5 gives a world size of 1.
				transform.localScale = new Vector3(scale / transform.parent.transform.localScale.x, scale / transform.parent.transform.localScale.y, scale / transform.parent.transform.localScale.z);
			}
			else{
				transform.localScale = new Vector3(scale, scale, scale);
			}
		}

		if(shotBall){
			homingCounter += Time.deltaTime;
			if(homingCounter < 0.4f){
				dir = (target.transform.position - transform.position).normalized;
			}
			controller.Move(dir*Time.deltaTime* speed);
			// If an axis has a direction component but no resulting velocity, the move was blocked
			// on that axis, which counts as a wall hit.
			if((controller.velocity.x != 0 || dir.x == 0) && (controller.velocity.y != 0 || dir.y == 0)){
				// do nothing
			}
			else{
				if(impactParticle != null) {
					Instantiate(impactParticle, transform.position, Quaternion.Euler(0, 0, 0));
				}

				Destroy(gameObject);
			}
		}
	}


	public void getTarget(GameObject other){
		target = other;
	}

	public void returnTo(GameObject other){
		returnTarget = other;
	}

  public void OnTriggerEnter(Collider other){
	// Contact during the growing phase is ignored, so a ball still sitting on the wand cannot hit
	// anyone.
	if(shotBall){
  		if(other.tag == "Player" || other.tag == "invisible"){
  			other.SendMessage("turnToToad", SendMessageOptions.DontRequireReceiver);
  
  			if(returnTarget != null){
  				returnTarget.SendMessage("resetCounter", SendMessageOptions.DontRequireReceiver);
  			}
  		
  			if(impactParticle != null) {
  				Instantiate(impactParticle, transform.position, Quaternion.Euler(0, 0, 0));
  			}
  
  			Destroy(gameObject);
  		}
	}
 }
} 
