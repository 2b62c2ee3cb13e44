/*
 * Runs a non-player deer that the player can talk to. Start removes it when the current save slot
 * has all four power flags set to 1. Each frame it either faces the player and listens for a talk
 * input (only while the player stands in its trigger), or, when patrolling, picks random moves
 * within ten units of origPos. The dialogueBox gets the dialogue lines and this object. Later
 * message calls (finished, stoppedTalking, cutShort) switch talking off or reset it. Movement
 * always goes through the CharacterController, easing from oldVel to vel with gravity added.
 */
using UnityEngine;

[System.Serializable]
public class elderDeer : MonoBehaviour {
	
	private GameObject target;
	private CharacterController controller;
	/// <summary>
	/// Seconds since vel was last replaced; used as the Lerp factor in Update, so motion reaches
	/// the new velocity after one second.
	/// </summary>
	private float goTime = 0;
	private float gravity = 1;
    
	private float learnCounter = 0;
	
	/// <summary>
	/// Seconds left before the next random patrol choice.
	/// </summary>
	private float patrolCounter = 0.5f;
	
	public string[] dialogue;
	public Texture[] layTextures;
	
	/// <summary>
	/// Starting x scale; the deer faces right at +origX and left at -origX.
	/// </summary>
	private float origX;
	
	private bool isLaying = true;
	
	private bool learning;
	
	public AudioClip finishSound;
	
	public GameObject learnObj;
	
	private bool onPatrol;
	private bool dir;
	
	private Vector3 oldVel;
	private Vector3 vel;
	private Vector3 origPos;
	
	private bool playerHere;
	private bool isTalking;
	private bool mobilePressed;
	
	private int saveNum;
	
	private GameObject dialogueBox;
	
	/// <summary>
	/// Cleared by finished and stoppedTalking, after which no input starts a dialogue again.
	/// </summary>
	private bool canTalk = true;
	
	public virtual void Start () {
		
		// Save slot number, appended to every per-save PlayerPrefs key below.
		saveNum = PlayerPrefs.GetInt("saveNum");
		
		target = GameObject.FindGameObjectWithTag("Player");
		
		// The player passes through this deer. A player spawned after Start is found by Update
		// instead.
		if(target != null)
			Physics.IgnoreCollision(target.GetComponent<Collider>(), GetComponent<Collider>());
		
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		
		origX = transform.localScale.x;
		
		int jump = PlayerPrefs.GetInt("jumpPower" + saveNum);
		int dash = PlayerPrefs.GetInt("dashPower" + saveNum);
		int razor = PlayerPrefs.GetInt("razorPower" + saveNum);
		int antler = PlayerPrefs.GetInt("antlerPower" + saveNum);
		
		if(jump == 1 && dash == 1 && razor == 1 && antler == 1)
			Destroy(this.gameObject);
	}
	
	public virtual void findPlayer () {
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	public virtual void Update () {
		
		if(target == null)
			findPlayer();
		
		Vector3 tempPos = this.transform.position;
		// Pins the deer to a fixed depth each frame, whatever the controller did on z.
		tempPos.z = -0.5f;
		this.transform.position = tempPos;
		
		if(!onPatrol)
		{
			if(target != null)
			{
				float dist = Vector3.Distance(target.transform.position, transform.position);
			
				if(canTalk)
				{
					// Up on the keyboard button, the stick or either d-pad axis past 0.75, or
					// joystick button 6, starts a talk.
					if(Input.GetButtonDown("key1down") || Input.GetAxis("p1vertical") > 0.75f || Input.GetAxis("win-dpad-vert") > 0.75f || Input.GetAxis("lin-dpad-vert") > 0.75f || Input.GetKeyDown(KeyCode.Joystick1Button6))
					{
						if(playerHere && !isTalking)
						{
							isTalking = true;
							dialogueBox = GameObject.Find("dialogueBox");
							dialogueBox.SendMessage("startDialogue", dialogue, SendMessageOptions.DontRequireReceiver);
							dialogueBox.SendMessage("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
							target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
						}
					}
					
					if(Input.touchCount > 0)
					{
						// mobilePressed blocks repeat triggers until every touch has lifted (the
						// else below).
						if(!mobilePressed)
						{
							for(int i = 0, j = Input.touches.Length; i < j; i++)
							{
								// Only touches in the middle third of the screen count, e.g. width
								// 1920 gives x between 640 and 1280.
								if(Input.touches[i].position.x > Screen.width/3)
								{
									if(Input.touches[i].position.x < Screen.width/3*2)
									{
										if(playerHere && !isTalking)
										{
											mobilePressed = true;
											
											isTalking = true;
											dialogueBox = GameObject.Find("dialogueBox");
											dialogueBox.SendMessage("startDialogue", dialogue, SendMessageOptions.DontRequireReceiver);
											dialogueBox.SendMessage("finishedObject", gameObject, SendMessageOptions.DontRequireReceiver);
											target.SendMessage("startedTalking", SendMessageOptions.DontRequireReceiver);
										}
									}
								}
							}
						}
					}
					else
						mobilePressed = false;
				}
				
				// Turns toward the player; at equal x neither branch runs and the facing stays.
				if(target.transform.position.x < transform.position.x)
				{
					if(transform.localScale.x != -origX)
					{
						Vector3 flipped = transform.localScale;
						flipped.x = -origX;
						transform.localScale = flipped;
					}
				}
				
				if(target.transform.position.x > transform.position.x)
				{
					if(transform.localScale.x != origX)
					{
						Vector3 flipped = transform.localScale;
						flipped.x = origX;
						transform.localScale = flipped;
					}
				}
			}
		}
		else
		{
			patrolCounter -= Time.deltaTime;
			
			if(patrolCounter < 0)
			{
				// Integer Range excludes 4, so dice is 0 (left), 1 (right) or 2–3 (stand still),
				// each one chance in four.
				int dice = Random.Range(0, 4);
			
				patrolCounter = Random.Range(1f, 2f);
				
				// More than 10 units from origPos forces a move back toward it.
				if(transform.position.x - origPos.x > 10)
					dice = 0;
				if(transform.position.x - origPos.x < -10)
					dice = 1;
			
				if(dice == 0)
				{
					dir = false;
					oldVel = controller.velocity;
					vel = new Vector3(-4,0,0);
					goTime = 0;
				}
				if(dice == 1)
				{
					dir = true;
					oldVel = controller.velocity;
					vel = new Vector3(4,0,0);
					goTime = 0;
				}
				// Standing still lasts longer (1.5–4 s), and half the time children get doIdle.
				if(dice >= 2)
				{
					patrolCounter = Random.Range(1.5f, 4f);
					oldVel = controller.velocity;
					vel = new Vector3(0,0,0);
					goTime = 0;
					
					int idleCounter = Random.Range(0, 2);
					if(idleCounter == 1)
						BroadcastMessage("doIdle", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if(controller.velocity.x < 0)
			{
				if(transform.localScale.x != -origX)
				{
					Vector3 flipped = transform.localScale;
					flipped.x = -origX;
					transform.localScale = flipped;
				}
			}
			
			if(controller.velocity.x > 0)
			{
				if(transform.localScale.x != origX)
				{
					Vector3 flipped = transform.localScale;
					flipped.x = origX;
					transform.localScale = flipped;
				}
			}
		}
		
		// In the air vel.y falls by 50 per second; on the ground a small -0.25 keeps the
		// controller pressed down so isGrounded stays true.
		if(!controller.isGrounded)
			vel.y = vel.y - (gravity*50 * Time.deltaTime);
		else
			vel.y = -0.25f;
			
		goTime += Time.deltaTime;
		// Vector3.Lerp clamps goTime to 1, so halfway through the first second the step is half
		// old and half new velocity.
		controller.Move(Vector3.Lerp(oldVel * Time.deltaTime, vel * Time.deltaTime, goTime));
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if(other.tag == "Player" || other.tag == "invisible")
		{
			// isLaying makes playerTarget go out only on the first entry.
			if(isLaying)
			{
				isLaying = false;
				BroadcastMessage("playerTarget", other.gameObject, SendMessageOptions.DontRequireReceiver);
			}
			playerHere = true;
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.tag == "Player" || other.tag == "invisible")
			playerHere = false;
	}
	
	public virtual void finished () {
		canTalk = false;
		playerHere = false;
	}
	[RPC]
	public virtual void networkHit (int amount) {
	}
	[RPC]
	public virtual void networkTarget () {
	}
	
	public virtual void stoppedTalking () {
		
		// When networked, the buffered RPC also reaches clients that join later.
		if(Network.isServer || Network.isClient)
			learnObj.GetComponent<NetworkView>().RPC("doLearn", RPCMode.AllBuffered);
		else
			learnObj.SendMessage("doLearn", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("deleteKey", SendMessageOptions.DontRequireReceiver);
		canTalk = false;
		playerHere = false;
		
		GetComponent<AudioSource>().PlayOneShot(finishSound);
	}
	
	public virtual void cutShort () {
		// Only place isTalking is cleared, so a new talk is possible only after this call.
		isTalking = false;
	}
}
