/*
 * Holds a creature's health and handles damage from players, projectiles, other creatures, spikes
 * and being eaten. gotHit can be called directly, through SendMessage, or through the networkHit
 * and networkDamage RPCs. It lowers health, updates the health bar and flashes the hurt material.
 * On death it records kill counts in PlayerPrefs under the current saveNum, may award achievements
 * and karma, spawns the death animation and destroys the object. canHurt also works as a
 * half-second invulnerability window after each hit. Once startAggro names a target, touching that
 * target deals attackPower damage unless the creature is frozen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemyHealth : MonoBehaviour {

	public bool canHurt;
	public bool canBeEaten;
	public bool damageOnTouch;
	public bool spikesDontHurt;
	
	public int healthAmount = 1;
	
	public GameObject deathAnimation;
	
	public int attackPower = 1;
	
	public GameObject bloodAnimation;
	public GameObject healthBar;
	
	public bool attackEnemies;
	
	public Texture[] barTextures;
	
	public int reincarnationType;
	
	/// <summary>
	/// Starting health, kept as a float; it caps addHealth and gotHealed and is the divisor in
	/// checkBar.
	/// </summary>
	private float origHealth;
	
	private float barXScale;
	
	public Material hurtMaterial;
	
	private Material mainMaterial;
	
	public AudioClip saveSound;
	
	public GameObject saveParticle;
	
	private bool canDamage = true;
	
	public bool useForQuest;
	
	private int saveNum;
	
	private bool isSaved;

	private bool isAggro;
	private GameObject target;
	
	/// <summary>
	/// Cached tortoiseMaster flag; spikeHit broadcasts the ride-achievement check only while this
	/// reads 0.
	/// </summary>
	private int spikesAchieved;
	
	public virtual void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		
		mainMaterial = transform.GetComponent<Renderer>().material;
		
		if (healthBar != null)
			barXScale = healthBar.transform.localScale.x;
		
		origHealth = healthAmount;
		
		if (healthBar != null)
			healthBar.GetComponent<Renderer>().enabled = false;
			
		spikesAchieved = PlayerPrefs.GetInt("tortoiseMaster");
	}
	
	public virtual void Update() {
		// The bar's x scale takes the sign of this object's x scale; at exactly zero it is left as
		// it was.
		if (healthBar != null) {
			if (transform.localScale.x > 0) {
				Vector3 barScale = healthBar.transform.localScale;
				barScale.x = barXScale;
				healthBar.transform.localScale = barScale;
			}
			if (transform.localScale.x < 0) {
				Vector3 barScale = healthBar.transform.localScale;
				barScale.x = -barXScale;
				healthBar.transform.localScale = barScale;
			}
		}
		
		if (isFrozen) {
		
			// frozenCounter counts down in seconds from the amount passed to gotFrozen.
			frozenCounter -= Time.deltaTime;
			
			if (frozenCounter <= 0)
				isFrozen = false;
				
		}
		
	}
	
	[RPC]
	public virtual void networkHit(int amount) {
		print("ENEMY RECEIVED HIT");
		gotHit(amount);
	}
	
	private bool fireHit;
	
	/// <summary>
	/// Kills within the next five seconds count as fire kills for the fox achievement in gotHit.
	/// </summary>
	public virtual IEnumerator hitWithFire() {
		fireHit = true;
		yield return new WaitForSeconds(5);
		fireHit = false;
	}
	
	public virtual void gotHit(int damageAmount) {
		
		// Hits are ignored while canHurt is false, which resetCanHurt restores 0.5 s after each
		// hit, and are ignored entirely once isSaved is set.
		if (canHurt) {
			if (!isSaved) {
				canHurt = false;
				
				StartCoroutine(resetCanHurt());
				
				healthAmount -= damageAmount;
				
				checkBar();
				
				StartCoroutine(hurtFlash());
				
				// Kill counters are kept per save slot; at 10 cows, 10 friendly deer, or 5 foxes
				// killed while fireHit is set, the matching one-time achievement check runs.
				if (healthAmount <= 0) {
					
					if (transform.name == "Cow2(Clone)") {
						int cowsKilled = PlayerPrefs.GetInt("cowsKilled" + saveNum) + 1;
						PlayerPrefs.SetInt("cowsKilled" + saveNum, cowsKilled);
						if (cowsKilled >= 10)
							checkCowAchieve();
					}
					
					if (transform.name == "DeerFriendly(Clone)" || transform.name == "DeerFriendlyFemale(Clone)") {
						int deersKilled = PlayerPrefs.GetInt("friendlyDeerKilled" + saveNum) + 1;
						PlayerPrefs.SetInt("friendlyDeerKilled" + saveNum, deersKilled);
						if (deersKilled >= 10)
							checkDeerAchieve();
					}
					
					if (fireHit) {
						if (transform.name == "Fox(Clone)" || transform.name == "ArcticFox(Clone)") {
							
							int foxFireKilled = PlayerPrefs.GetInt("foxFireKilled" + saveNum) + 1;
							PlayerPrefs.SetInt("foxFireKilled" + saveNum, foxFireKilled);
							if (foxFireKilled >= 5) {
								checkFoxFireAchieve();
							}
							
						}
					}
					
					GameObject.Find("achievementManager")?.SendMessage("resetDaysCounter", SendMessageOptions.DontRequireReceiver);
					
					if (transform.tag == "Enemy" && target != null)
						PlayerPrefs.SetInt("enemyCount0", PlayerPrefs.GetInt("enemyCount0") + 1);
						
					if (useForQuest) {
						SendMessageUpwards("removeObject", SendMessageOptions.DontRequireReceiver);
					}
					
					// Killing anything not tagged Friendly adds 0.5 light karma; killing a
					// Friendly adds 3.5 dark karma.
					GameObject gui = GameObject.Find("GUI");
					if (gui != null) {
						if (transform.tag != "Friendly")
							gui.BroadcastMessage("addLightKarma", 0.5f);
						else
							gui.BroadcastMessage("addDarkKarma", 3.5f);
					}
					
					// When networked, the death animation is spawned for all peers and the
					// renderer is hidden before the local destroy.
					if (Network.isServer || Network.isClient) {
						Network.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0), 0);
						GetComponent<Renderer>().enabled = false;
					}
					else {
						Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
					}
					
					// Stores this creature's reincarnationType as the last kill for the current
					// save.
					PlayerPrefs.SetInt("lastKill"+saveNum, reincarnationType);
					
					doDestroy();
				
				}
			}
		}
		
	}
	
	/// <summary>
	/// Handles damage from other creatures through the same health, bar and flash path as gotHit,
	/// but without the isSaved check, kill statistics, karma or lastKill.
	/// </summary>
	public virtual void enemyHit(int damageAmount) {
		
		if (canHurt) {
				canHurt = false;
				
				StartCoroutine(resetCanHurt());
				
				healthAmount -= damageAmount;
				
				checkBar();
				
				StartCoroutine(hurtFlash());
				
				if (healthAmount <= 0) {
					
					if (Network.isServer || Network.isClient)
						Network.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0), 0);
					else {
						Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
					}
					
					doDestroy();
				
				}
		}
		
	}
	
	public virtual void spikeHit() {
		// Spikes kill outright, whatever the health, unless spikesDontHurt is set; a saved
		// creature is unaffected.
		if (!spikesDontHurt) {
			if (!isSaved) {
				if (Network.isServer || Network.isClient)
					Network.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0), 0);
				else {
					Instantiate(deathAnimation, transform.position, Quaternion.Euler(0,0,0));
				}
				
				doDestroy();
			}
		} else if (spikesAchieved == 0) {
			spikesAchieved = PlayerPrefs.GetInt("tortoiseMaster");
			BroadcastMessage("checkForRideAchievement", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void gotHealed() {
		// Only Friendly-tagged creatures can be healed, and they return to full starting health.
		if (transform.tag == "Friendly") {
			healthAmount = (int)origHealth;
			checkBar();
			StartCoroutine(showHideBar());
		}
	}
	
	public virtual void addHealth(int amount) {
		// Health is capped at the starting value: with origHealth 5 and health 4, adding 3 gives
		// 7, which is clamped to 5.
		healthAmount += amount;
		if (!(healthAmount <= origHealth))
			healthAmount = (int)origHealth;
		checkBar();
		StartCoroutine(showHideBar());
	}
	
	public virtual IEnumerator resetCanHurt () {
		yield return new WaitForSeconds (0.5f);
		canHurt = true;
	}
	
	public virtual void checkBar () {
		if (healthAmount > 0 && healthBar != null) {
			// healthAmount is divided by the float origHealth, so the result is not truncated. For
			// example, 3 of 10 health with 4 textures gives floor(1.2) = 1, which shows
			// barTextures[0]; full health picks the last texture.
			int barVal = Mathf.FloorToInt((healthAmount/origHealth)*barTextures.Length);
			
			// Any positive health too small to reach the first step still shows the lowest
			// texture.
			if (barVal < 1)
				barVal = 1;
			
			healthBar.GetComponent<Renderer>().material.mainTexture = barTextures[barVal-1];
			
			showBar();
		}
	}
	
	public virtual void showBar () {
		if (healthBar != null)
			healthBar.GetComponent<Renderer>().enabled = true;
	}
	
	/// <summary>
	/// Shows the bar for four seconds, then hides it.
	/// </summary>
	public virtual IEnumerator showHideBar () {
		if (healthBar != null) {
			healthBar.GetComponent<Renderer>().enabled = true;
			yield return new WaitForSeconds(4);
			healthBar.GetComponent<Renderer>().enabled = false;
		}
	}
	
	public virtual void healthOn () {
		canHurt = true;
	}
	
	public virtual void healthOff () {
		canHurt = false;
	}
	
	public virtual void eatMeat (GameObject other) {
		if (canBeEaten) {
			// The eater receives 6 food through gotFood before this creature is removed.
			other.BroadcastMessage("gotFood", 6, SendMessageOptions.DontRequireReceiver);
			
			if (Network.isServer || Network.isClient)
				Network.Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0,0,0), 0);
			else {
				Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0,0,0));
			}
			
			doDestroy();
		}
	}
	
	[RPC]
	public virtual void networkDamage(bool mine, int amount) {
		gotHit(amount);
	}
			
	public virtual void OnTriggerStay (Collider other) {
		// Contact damage applies only to the target set by startAggro, while aggro is on and the
		// creature is not frozen.
		if (isAggro && target == other.gameObject && !isFrozen) {
			if (damageOnTouch && canDamage) {
			
				// canDamage limits contact damage to once per 0.5 s; resetDamage restores it.
				canDamage = false;
				
				if (Network.isServer || Network.isClient) {
					// When networked, damage goes as a buffered networkDamage RPC to every peer
					// through the target's NetworkView and is skipped if the target has none;
					// offline, it is sent as OnDamage.
					if (other.GetComponent<NetworkView>() != null) {
						print(other.GetComponent<NetworkView>().isMine);
						other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.AllBuffered, other.GetComponent<NetworkView>().isMine, attackPower);
					}
				}
				else {
					other.BroadcastMessage("OnDamage", attackPower, SendMessageOptions.DontRequireReceiver);
				}
				
				// Every contact hit also informs the target through enemyHit and hitByTarget,
				// whether networked or not.
				other.BroadcastMessage("enemyHit", attackPower, SendMessageOptions.DontRequireReceiver);
				
					other.BroadcastMessage("hitByTarget", gameObject, SendMessageOptions.DontRequireReceiver);
				
				if (Network.isServer || Network.isClient) {
					Network.Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0,0,0), 0);
				}
				else {
					Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0,0,0));
				}
				
				StartCoroutine(resetDamage());
			}
		}
	}
	
	private bool isFrozen = false;
	private float frozenCounter;
	
	[RPC]
	public virtual void networkFrozen(float amount) {
		BroadcastMessage("gotFrozen", amount);
	}
	
	public virtual void gotFrozen(float amount) {
		isFrozen = true;
		frozenCounter = amount;
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" || other.tag == "invisible") {
			if (!isSaved) {
				// A friendly deer met by a player whose deerType for this save is 5 becomes saved:
				// it counts once toward deerSaved, plays the save effect, and from then on ignores
				// gotHit and spikeHit.
				if (transform.name == "DeerFriendly(Clone)" || transform.name == "DeerFriendlyFemale(Clone)") {
					int deerType = PlayerPrefs.GetInt("deerType"+saveNum);
					if (deerType == 5) {
						isSaved = true;
						PlayerPrefs.SetInt("deerSaved"+saveNum, PlayerPrefs.GetInt("deerSaved"+saveNum)+1);
						doSavedAnim();
					}
				}
			}
		}
	}
	
	[RPC]
	public virtual void networkTarget() {
	}
	
	public virtual void doDestroy() {
		Destroy(gameObject);
	}
	
	public virtual void OnDamage(int amount) {
	}
	
	public virtual IEnumerator resetDamage () {
		yield return new WaitForSeconds(0.5f);
		canDamage = true;
	}
	
	public virtual void startAggro(GameObject other) {
		isAggro = true;
		target = other;
	}
	
	public virtual void endAggro() {
		isAggro = false;
	}
	
	public virtual IEnumerator hurtFlash () {
			// The current texture is carried across each material swap, so the hurt material shows
			// the same texture frame for 0.1 s before the main material returns.
			Texture lastTxtr1 = GetComponent<Renderer>().material.mainTexture;
			transform.GetComponent<Renderer>().material = hurtMaterial;
			GetComponent<Renderer>().material.mainTexture = lastTxtr1;
			yield return new WaitForSeconds(0.1f);
			Texture lastTxtr2 = GetComponent<Renderer>().material.mainTexture;
			transform.GetComponent<Renderer>().material = mainMaterial;
			GetComponent<Renderer>().material.mainTexture = lastTxtr2;
	}
	
	public virtual void gotTamed () {
		// Clears both gates that OnTriggerStay checks before dealing contact damage.
		canDamage = false;
		isAggro = false;
	}
	
	public virtual void doSavedAnim () {
		saveParticle.GetComponent<ParticleSystem>().Play();
		GetComponent<AudioSource>().PlayOneShot(saveSound);
	}
	
	public virtual void checkCowAchieve () {
		// These achievement flags are not keyed by save slot, so each is sent to the
		// achievementManager once across all saves.
		int hasCowAchieve = PlayerPrefs.GetInt("cowTipper");
		if (hasCowAchieve == 0) {
			GameObject.Find("achievementManager")?.SendMessage("completedAchievement", "cowTipper");
			PlayerPrefs.SetInt("cowTipper", 1);
		}
	}
	
	public virtual void checkDeerAchieve () {
		int hasDeerAchieve = PlayerPrefs.GetInt("psychopath");
		if (hasDeerAchieve == 0) {
			GameObject.Find("achievementManager")?.SendMessage("completedAchievement", "psychopath");
			PlayerPrefs.SetInt("psychopath", 1);
		}
	}
	
	public virtual void checkFoxFireAchieve () {
		int hasFoxAchieve = PlayerPrefs.GetInt("foxFire");
		if (hasFoxAchieve == 0) {
			GameObject.Find("achievementManager")?.SendMessage("completedAchievement", "foxFire");
			PlayerPrefs.SetInt("foxFire", 1);
		}
	}
}
