/*
 * Runs a heart that fills over five seconds while activated, showing one texture per second. The
 * increase and decrease RPCs start the fill and reset it. Once past five seconds it spawns a light
 * ray. Offline or on the server it then calls spawnBaby, which runs once through isFinished.
 * Offline that saves a checkpoint in game mode 1, spawns babyDeer above the parent, passes the
 * block id and may show a first-time tutorial. On a server it asks the multiplayer manager to
 * broadcast mateRespawn. Start asks the block below for its id, which comes back through
 * receiveId.
 */
using UnityEngine;

[System.Serializable]
public class heart : MonoBehaviour {
	
	public Texture[] textures;
	
	public GameObject lightRay;
	public GameObject babyDeer;
	public AudioClip heartSound;
	
	private bool isActivated;
	private bool isFinished;
	
	/// <summary>
	/// Seconds of fill; rises while isActivated and falls back to no lower than 0 otherwise.
	/// </summary>
	private float counter;
	
	private int blockId;
	private int saveNum;

	public virtual void Start () {
		
		saveNum = PlayerPrefs.GetInt("saveNum");
		
		RaycastHit hit = new RaycastHit();
		
		// Casts straight down; the parent of whatever is hit gets returnId with this object, so it
		// can answer with receiveId.
		if(Physics.Raycast(this.transform.position, -this.transform.up, out hit))
		{
			if(hit.transform.parent != null)
				hit.transform.parent.BroadcastMessage("returnId", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void Update () {
		
		if(!isFinished)
		{
			Vector3 tempPos = this.transform.position;
			tempPos.z = -0.5f;
			this.transform.position = tempPos;
			
			// Mirrors the parent's facing; this needs a parent transform.
			if(this.transform.parent.localScale.x >= 0)
			{
				Vector3 flipped = this.transform.localScale;
				flipped.x = -0.75f;
				this.transform.localScale = flipped;
			}
			else
			{
				Vector3 flipped = this.transform.localScale;
				flipped.x = 0.75f;
				this.transform.localScale = flipped;
			}
			
			if(isActivated)
				counter += Time.deltaTime;
			else
			{
				counter -= Time.deltaTime;
				
				if(counter < 0)
					counter = 0;
			}
			
			// Each whole second of fill shows the next texture, so textures must hold at least
			// five entries.
			if(counter > 0 && counter < 1)
				if(this.GetComponent<Renderer>().material.mainTexture != textures[0])
					this.GetComponent<Renderer>().material.mainTexture = textures[0];
			
			if(counter > 1 && counter < 2)
				if(this.GetComponent<Renderer>().material.mainTexture != textures[1])
					this.GetComponent<Renderer>().material.mainTexture = textures[1];
			
			if(counter > 2 && counter < 3)
				if(this.GetComponent<Renderer>().material.mainTexture != textures[2])
					this.GetComponent<Renderer>().material.mainTexture = textures[2];
			
			if(counter > 3 && counter < 4)
				if(this.GetComponent<Renderer>().material.mainTexture != textures[3])
					this.GetComponent<Renderer>().material.mainTexture = textures[3];
			
			if(counter > 4 && counter < 5)
				if(this.GetComponent<Renderer>().material.mainTexture != textures[4])
					this.GetComponent<Renderer>().material.mainTexture = textures[4];
			
			// Past five seconds of fill the ray is spawned once: spawnBaby sets isFinished, and a
			// network client sets it here.
			if(counter > 5)
			{
				Instantiate(lightRay, this.transform.position, Quaternion.Euler(90,0,0));
				
				if(!Network.isServer && !Network.isClient)
					spawnBaby();
				else if(Network.isServer)
					spawnBaby();
				else
					isFinished = true;
					
				// Hides the heart once the ray appears.
				this.GetComponent<ParticleSystem>().Stop();
				this.GetComponent<Renderer>().enabled = false;
			}
		}
	}
	[RPC]
	public virtual void increase () {
		// Calls that arrive after finishing are ignored.
		if(!isFinished)
		{
			isActivated = true;
			
			this.GetComponent<ParticleSystem>().Play();
			this.GetComponent<Renderer>().enabled = true;
			this.GetComponent<AudioSource>().PlayOneShot(heartSound);
		}
	}
	[RPC]
	public virtual void decrease () {
		if(!isFinished)
		{
			isActivated = false;
			
			this.GetComponent<ParticleSystem>().Stop();
			this.GetComponent<Renderer>().enabled = false;
			// Resetting to 0 makes any later fill start over from the first texture.
			counter = 0;
		}
	}
	
	public virtual void receiveId (int theId) {
		this.blockId = theId;
	}
	
	public virtual void spawnBaby () {
		
		if(!isFinished)
		{
			// Set first, so a second call does nothing.
			isFinished = true;
			
			if(!Network.isServer && !Network.isClient)
			{
				if(this.babyDeer != null)
				{
					int savedGoal = PlayerPrefs.GetInt("gameMode" + saveNum);
					
					// Game mode 1 copies the player's current position and block into the slot's
					// save keys.
					if(savedGoal == 1)
					{
						PlayerPrefs.SetFloat("saveX" + saveNum, PlayerPrefs.GetFloat("playerX" + saveNum));
						PlayerPrefs.SetFloat("saveY" + saveNum, PlayerPrefs.GetFloat("playerY" + saveNum));
						PlayerPrefs.SetInt("saveBlock" + saveNum, PlayerPrefs.GetInt("playerBlock" + saveNum));
						
						GameObject guiObj = GameObject.Find("GUI");
						if(guiObj != null)
							guiObj.BroadcastMessage("savedGameFade", SendMessageOptions.DontRequireReceiver);
					}
					
					GameObject baby = (GameObject) Instantiate(this.babyDeer, this.transform.parent.position + new Vector3(0,0.5f,0), Quaternion.Euler(0,0,0));
					
					// A blockId of 0 counts as no id received.
					if(this.blockId != 0)
						baby.BroadcastMessage("receiveId", this.blockId, SendMessageOptions.DontRequireReceiver);
					
					int firstBaby = PlayerPrefs.GetInt("firstBaby" + saveNum);
					
					// The tutorial flag is stored only when tutorialBox exists, so it can show on
					// a later baby.
					if(firstBaby == 0)
					{
						GameObject tutorialObj = GameObject.Find("tutorialBox");
					
						if(tutorialObj != null)
						{
							tutorialObj.BroadcastMessage("setTutorial", new Vector2(7, 1), SendMessageOptions.DontRequireReceiver);
							PlayerPrefs.SetInt("firstBaby" + saveNum, 1);
						}
					}
					
					float dice = Random.Range(0f, 100f);
				}
			}
			else
			{
				GameObject mgmObj = GameObject.Find("multiplayerGameManager");
				// Networked, the manager relays mateRespawn to everyone with the heart's position.
				mgmObj.GetComponent<NetworkView>().RPC("mateRespawn", RPCMode.All, this.transform.position);
			}
		}
	}
}
