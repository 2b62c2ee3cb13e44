using UnityEngine;

/// <summary>
/// Switches the renderer's texture between run, idle, dash and stomp frames, reading motion from
/// the sync script for networked copies owned by another peer.
/// </summary>
public class wolverineAnimator : MonoBehaviour {

	//arrays for differing animations
	public Texture[] idleTextures;
	public Texture[] runTextures;
	public Texture[] jumpTextures;

	//single animation textures
	public Texture dashTexture;
	public Texture stompTexture;
	public GameObject stompParticle;

	CharacterController controller;//default controller script
	private bool isDashing;
	private bool isStomping;

	private int i;//used to loop through each textures according to an inc value
	float counter;//used to increment text

	//jump and fall counters
	float jumpCounter;
	float fallCounter;

	//network sync script
	objectNetUpdate syncScript;

	//velocity info we need to know to do what we need
	Vector3 vel;
	bool checkGrounded;

	// Use this for initialization
	void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
	}
	
	// Update is called once per frame
	void Update () {

		//get information to calculate animation depending on network connectivity
		if(Network.isClient || Network.isServer)
		{
			//sync animation via proxy
			if(!this.GetComponent<NetworkView>().isMine)
			{
				// A remote copy's controller does not move on its own, so velocity and grounding
				// come from the synced values.
				vel = syncScript.checkVelocity();
				checkGrounded = syncScript.checkGround();
			}else{
				vel = controller.velocity;
				checkGrounded = controller.isGrounded;
			}
		}else{
			vel = controller.velocity;
			checkGrounded = controller.isGrounded;
		}

		//get absolute horizontal speed
		float horz = vel.x;

		if(horz < 0)
        {
            horz *= -1;
        }

		//run animations
		if(!isDashing && !isStomping && checkGrounded)
		{
			//cycle textures faster depending on movement speed
			counter += Time.deltaTime * 1.5f * horz;

			if(counter > i)
			{
				if(i < runTextures.Length)
				{
					//set new frame
					GetComponent<Renderer>().material.mainTexture = runTextures[i];
					i ++;
				}
			}

			//restart
			if(i >= runTextures.Length && horz != 0)
			{
				counter = 0;
				i = 0;
			}

			//idle textures
			if(horz == 0)
			{
				// Idle shares i and counter with the run cycle, so the run block above also runs
				// when speed is zero; it adds nothing to counter and leaves the restart to idle.
				counter += Time.deltaTime * 8;

				if(counter > i)
				{
					if(i < idleTextures.Length)
					{
						//set new frame
						GetComponent<Renderer>().material.mainTexture = idleTextures[i];
						i ++;
					}
				}

				//restart
				if(i >= idleTextures.Length)
				{
					counter = 0;
					i = 0;
				}
			}
		}

		//dash animation
		if(isDashing)
		{
			GetComponent<Renderer>().material.mainTexture = dashTexture;

			//do a single texture, no loop for an ability!
			if(checkGrounded)
			{
				isDashing = false;
			}
		}

		//stomp (jump, fall, spin) animation
		if(isStomping)
		{

			int proposedtIndex;

			//while moving, use half of the jump array for jumping upwards, and half for falling downwards
			if(!checkGrounded)
			{

				if(vel.y > 2)
				{
					// 12 frames per second over the first half of jumpTextures; with 8 textures,
					// indices 0 to 3 are used for rising.
					jumpCounter += Time.deltaTime * 12;

					if(jumpCounter < jumpTextures.Length / 2)
					{
						//set frame to match counter
						proposedtIndex = Mathf.FloorToInt(jumpCounter);
						GetComponent<Renderer>().material.mainTexture = jumpTextures[proposedtIndex];
					}
				}

				if(vel.y < 2)
				{
					// The falling frames take the second half, offset by Length / 2; with 8
					// textures that is indices 4 to 7.
					fallCounter += Time.deltaTime * 12;

					if(fallCounter < jumpTextures.Length / 2)
					{
						//set frame to match counter
						proposedtIndex = Mathf.FloorToInt(fallCounter);
						GetComponent<Renderer>().material.mainTexture = jumpTextures[proposedtIndex + jumpTextures.Length / 2];
					}
				}

				//if we reach a velocity exceeding a 10 fall speed, change to special stomp texture
				if(vel.y < -10)
				{
					GetComponent<Renderer>().material.mainTexture = stompTexture;
				}

			}else{

				isStomping = false;

				//create stomp particle
				Instantiate(stompParticle,this.transform.position - new Vector3(0,1,0),Quaternion.Euler(0,0,0));
			}
		}

		//always reset counters for jumping and falling animation when grounded
		if(checkGrounded)
		{
			jumpCounter = 0;
			fallCounter = 0;
		}
	}

	//start and stop actions
	[RPC]
	void doDash()
	{
		isDashing = true;
	}

	[RPC]
	void doStomp()
	{
		isStomping = true;
	}
}
