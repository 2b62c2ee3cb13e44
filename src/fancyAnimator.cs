/*
 * Animates a character controller by swapping the renderer's main texture each Update. Run frames
 * cycle while it is grounded and moving horizontally faster than 0.5. Idle frames cycle at half
 * speed when it is stopped, and the first run frame shows in the air. holdingFlower replaces all
 * of these with a fixed texture until lostFlower is called.
 */
using UnityEngine;

public class fancyAnimator: MonoBehaviour {

	public Texture[] runTextures;
	public Texture[] idleTextures;
	public Texture holdTexture;

	private CharacterController controller;
	private float counter;
	private float xVel;
	/// <summary>
	/// Index of the next frame; run and idle cycles share it and counter.
	/// </summary>
	private int i;
	private float frameRate = 12;
	private bool isHoldingFlower = false;

	public virtual void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void Update () {

		if(isHoldingFlower == false){

			xVel = controller.velocity.x;
			if (!(xVel >= 0)) {
				xVel = xVel * -1;
			}; //If x velocity is less than zero then make it positive
			

			if ((xVel > 0.5f) && controller.isGrounded) {
				counter = counter + Time.deltaTime * frameRate;
				// Frame i shows only once counter passes i while staying below the array length,
				// so at most one frame advances per Update.
				if (!((counter >= runTextures.Length) || (counter <= i))) {
					GetComponent<Renderer>().material.mainTexture = runTextures[i];
					i += 1;
				};
				
				// At 12 frames per second with deltaTime 0.1, counter gains 1.2 per Update; with 4
				// frames, a counter of 4.2 restarts both at zero.
				if (!(counter <= runTextures.Length)) {
					counter = 0;
					i = 0;
				};
			};

			if ((xVel == 0) && controller.isGrounded) {
				counter = counter + Time.deltaTime * frameRate / 2;
				if (!((counter >= idleTextures.Length) || (counter <= i))) {
					GetComponent<Renderer>().material.mainTexture = idleTextures[i];
					i += 1;
				};

				if (!(counter <= idleTextures.Length)) {
					counter = 0;
					i = 0;
				};
			};

			if (!controller.isGrounded) {
				GetComponent<Renderer>().material.mainTexture = runTextures[0];
			};
		}else{
			if(GetComponent<Renderer>().material.mainTexture != holdTexture){
					GetComponent<Renderer>().material.mainTexture = holdTexture;
				};
		};
			
		
	}

	public virtual void holdingFlower(){

		isHoldingFlower = true;

	}

	public virtual void lostFlower(){

		isHoldingFlower = false;

	}
}
