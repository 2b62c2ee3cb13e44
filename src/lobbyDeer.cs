/*
 * Drives a deer in the lobby through a CharacterController. Each frame it applies gravity, flips
 * the sprite to face its direction of travel, and pages through run or idle textures at a rate
 * tied to speed. It then moves horizontally with a Lerp from oldVel toward vel. doRight and doLeft
 * start a run only on deer flagged rightDeer or leftDeer. The run ends in the first frame the
 * deer's x is past a fixed bound: below 7.75 going left, above -11.75 going right.
 */
using UnityEngine;

public class lobbyDeer : MonoBehaviour {

	 float origX;
	 private float transSpeed;	
	 private CharacterController controller;
	 private Vector3 vel;
	 private Vector3 oldVel;
	 private float goTime;
	 public bool leftDeer;
	 public bool rightDeer;
	 public Texture[] runTextures;
	 public Texture[] idleTextures;
	
	private bool goingLeft;
	private bool goingRight;
	
	private float counter = 0;
	private int i = 0;
	
	public lobbyDeer ()
	{
		transSpeed = 3;
	}

	public void Start () {
	origX = transform.localScale.x;
	controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	
	// Update is called once per frame
	public void Update () {
	
		if(controller.isGrounded)
		{
			// While grounded, y speed is held at -1; in the air it drops by 50 per second.
			vel.y = -1;
		}
		else
		{
			vel.y -=  Time.deltaTime*50;
		}	
	if (controller.velocity.x < 0 )
	{
		Vector3 scale = transform.localScale;
		// Flips by negating the scale captured in Start, so repeating this each frame never
		// toggles the sprite back.
		scale.x = -origX;
		transform.localScale = scale;
	}
	
	if (controller.velocity.x > 0 )
	{
		Vector3 scale = transform.localScale;
		scale.x = origX;
		transform.localScale = scale;
	}
		
	if (goingLeft == true)
	{
		oldVel.x = -8;
	 	vel.x = -8;
	 	goTime = 1.0f;  
	 	if (transform.position.x < 7.75f)
	 	{
	 	goingLeft = false;
	 	vel.x = 0;
		oldVel.x = controller.velocity.x;
	 	goTime = 0;  
	 	
	 	}
	}
	
	if (goingRight == true)
	{
	  	oldVel.x = 8;
	 	vel.x = 8;
	 	goTime = 1.0f;  
	 	if (transform.position.x > -11.75f)
	 	{
	 	goingRight = false;
	 	vel.x = 0;
		oldVel.x = controller.velocity.x;
	 	goTime = 0;  
	 	
	 	}		
	}
	float velocity = controller.velocity.x;
		if (velocity < 0)
			velocity *= -1;
		
		
		if (velocity > 0)
		{	
			// The run counter advances faster at higher speed; at speed 8 it gains 12 per second.
			// A new frame shows each time the counter passes index i, and both reset once it
			// exceeds the array length.
			counter += Time.deltaTime * velocity * 1.5f;
			
		 if ((counter < runTextures.Length ) && (counter > i))
			{
		   if (GetComponent<Renderer>().material.mainTexture != runTextures[i])
		   {		
				GetComponent<Renderer>().material.mainTexture = runTextures[i];
				i++;			
		   }
		 }
			
		 if ( counter > runTextures.Length )
		 {
			counter = 0;
			i = 0;		 
		 }	
			
		
		}
		
		if (velocity == 0)
		{	
			// Idle frames advance at a fixed 8 per second.
			counter += Time.deltaTime *8;
			
		 if ((counter < idleTextures.Length ) && (counter > i))
			{
		   if (GetComponent<Renderer>().material.mainTexture != idleTextures[i])
		   {		
				GetComponent<Renderer>().material.mainTexture = idleTextures[i];
				i++;			
		   }
		 }
			
		 if ( counter > idleTextures.Length )
		 {
			counter = 0;
			i = 0;		 
		 }	
			
		
		}
		
	// goTime grows by 3 per second and Lerp clamps t at 1, so a blend from goTime 0 finishes in
	// about a third of a second. While running, goTime is forced to 1, so the full speed is used.
	goTime += Time.deltaTime*transSpeed;
	
	// Move takes a displacement, so speeds are multiplied by deltaTime.
	controller.Move (	  	     
		 					new Vector3 (
												 Mathf.Lerp(oldVel.x * Time.deltaTime,vel.x * Time.deltaTime,goTime),
												 vel.y * Time.deltaTime, 0)						
		   				);
	
	
	
	}
	
	public void doRight()
	{
	if (rightDeer == true)
		goingLeft = true;
	}

	public void doLeft()
	{
	if (leftDeer == true)
		goingRight = true;
	}


}
