/*
 * Runs a boss toad that, once newTarget hands it a Player- or invisible-tagged object, starts its
 * boss bar and music and picks an attack every 3 seconds: either a stretching tongue or a burst of
 * spawned baby toads. It can be hurt only while its mouth is open. It tears down the bar and music
 * when it loses ground below, its target moves too far away, or its health runs out. In
 * single-player or on the server, Update chooses attacks and sends them to every peer as RPCs;
 * pure clients only run what they receive. Update and the coroutines share the isAttacking,
 * mouthOpen, tongueAttack and growing flags: an attack coroutine opens the mouth, and the end of
 * the tongue animation or of doBabyAttack clears isAttacking so the next attack can start.
 */
using UnityEngine;
using System.Collections;

public class toadBehavior : MonoBehaviour {
// Use this script for boss frog
	public int health = 30;
	public GameObject babyToad; //projectile
	public GameObject babyToad2; //projectile
	public GameObject tonguePoint; //where toad looks
	public GameObject tongue; //stretchable game object
	public GameObject tongueTip; //object that extends with tongue
	public AudioClip growlSound;
	public AudioClip tongueSound;

	// healthbar stuff
	public GameObject healthBar;
	
	//Flash of red on hit
	public GameObject blood; //blood particle effect
	public Material hurtMaterial;

	// Death and reward stuff
	public GameObject deathAnimation;
	public GameObject[] reward;
	public GameObject toadParticle;
	
	private bool isAggro;
	private GameObject target;
	private GameObject bossBar;
	private GameObject music;
	private bool tongueAttack;
	private bool babyAttack;
	private bool isAttacking= false;
	private bool growing = true;
	private float attackCounter;
	private int origHealth;
	private bool canDamage = true;
	private bool mouthOpen = false;
	private bool canHurt = true;
	private Material origMaterial;
	
	// Use this for initialization
	void Start () {
		// Once unparented, tonguePoint keeps its own world position, and destroying the toad no
		// longer removes it, which is why doDeath destroys it separately.
		tonguePoint.transform.parent = null;
		music = GameObject.Find("Music");
		// Kept so health can be refilled when the target escapes.
		origHealth = health;
		// Cached so materialChange can swap back after the red hurt flash.
		origMaterial = GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
	//if the target is not empty and boss is aggroed
	if(target != null && isAggro == true) {
		//if not attacking
		if(!isAttacking) {
			//if network i want to host attack
			if(!Network.isServer && !Network.isClient || Network.isServer) {
				// The attack timer only advances offline or on the server, so clients never pick
				// attacks themselves.
				attackCounter = attackCounter + Time.deltaTime;
				if(attackCounter > 3) {
					// The integer overload excludes the maximum, so this gives 0, 1 or 2. On 0 or
					// 1 (two chances in three) the toad uses the tongue if the target is at most 2
					// units to its left, otherwise babies. For example, with the toad at x=10, a
					// target at x=8 gets the tongue and one at x=7.9 gets babies.
					int randAttack = Random.Range(0, 3);
					if(randAttack == 0 || randAttack == 1) {
						if(target.transform.position.x >= transform.position.x - 2) {
							if(!Network.isServer && !Network.isClient) {
								StartCoroutine(doTongueAttack());
							}
							else if(Network.isServer) {
								GetComponent<NetworkView>().RPC("doTongueAttack", RPCMode.All);
							}
						}
						else {
							if(!Network.isServer && !Network.isClient) {
								StartCoroutine(doBabyAttack());
							}
							else if(Network.isServer) {
								GetComponent<NetworkView>().RPC("doBabyAttack", RPCMode.All);
							}
						}
					}
					// A roll of 2 always sends babies, whatever the target's position.
					if(randAttack == 2) {
						if(!Network.isServer && !Network.isClient) {
							StartCoroutine(doBabyAttack());
						}
						else if(Network.isServer) {
							GetComponent<NetworkView>().RPC("doBabyAttack", RPCMode.All);
						}
					}
					// Set as soon as the attack starts; only the tongue's full retraction or the
					// end of doBabyAttack clears it.
					isAttacking = true;
					attackCounter = 0;
				}
			}
		}
		RaycastHit hit = new RaycastHit(); //the raycast keeps the toad on the ground
		// With nothing below it, the toad removes its boss bar, stops the boss music and destroys
		// itself.
		if(!Physics.Raycast(transform.position, -transform.up, out hit)) {
			if(bossBar != null) {
				if(Network.isServer) {
					bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
				}
				else {
					Destroy(bossBar);
				}
			}
			if(Network.isServer || Network.isClient) {
				music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
			}
			else {
				music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			}
			Destroy(this.gameObject);
		}
		//if attack with tongue
		if(tongueAttack == true) {
			Vector3 tongueScale = tongue.transform.localScale;
			if(growing == true) {
				// The tongue grows by 60 units of x scale per second until it passes 20, roughly a
				// third of a second, then shrinks at the same rate.
				tongueScale.x = tongueScale.x + (60 * Time.deltaTime);
				tongue.transform.localScale = tongueScale;
				if(tongue.transform.localScale.x > 20) {
					growing = false;
				}
			}
			else {
				tongueScale.x = tongueScale.x - (60 * Time.deltaTime);
				tongue.transform.localScale = tongueScale;
				// Once the scale drops below zero it is clamped to 0, and every flag is reset so
				// the mouth closes and the attack timer can run again.
				if(tongue.transform.localScale.x < 0) {
					tongueScale.x = 0;
					tongue.transform.localScale = tongueScale;
					growing = true;
					tongueAttack = false;
					isAttacking = false;
					mouthOpen = false;
				}
			}
			Vector3 tonguePos = tongue.transform.localPosition;
			// The position follows the scale: the tongue's local z is half its x scale and the
			// tip's local z is the full scale, so a scale of 20 puts the tongue at 10 and the tip
			// at 20.
			tonguePos.z = tongue.transform.localScale.x / 2;
			tongue.transform.localPosition = tonguePos;
			Vector3 tipPos = tongueTip.transform.localPosition;
			tipPos.z = tongue.transform.localScale.x;
			tongueTip.transform.localPosition = tipPos;
		}
		else {
			// The toad aims only while the tongue is not out, so the tongue keeps its direction
			// while it extends.
			tonguePoint.transform.LookAt(target.transform);
		}
		//stop chasing player if x is too far
		float targetGap = target.transform.position.x - transform.position.x;
		if(targetGap < 0) {
			targetGap = targetGap * -1;
		}
		// Beyond 60 units of horizontal distance the fight resets to full health with no bar or
		// music; a later newTarget call can start it again.
		if(targetGap > 60) {
			isAggro = false;
			target = null;
			isAttacking = false;
			mouthOpen = false;
			health = origHealth;
			if(bossBar != null) {
				if(Network.isServer) {
					bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
				}
				else {
					Destroy(bossBar);
				}
			}
			if(Network.isServer || Network.isClient) {
				music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
			}
			else {
				music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	}
	
	void newTarget(GameObject other) {
		// A new target is accepted only while none is held.
		if(target == null && (other.tag == "Player" || other.tag == "invisible")) {
			if(bossBar == null) {
				// Only offline play and the server create the bar and start the music. The
				// server's Network.Instantiate and RPCs give clients their copies.
				if(!Network.isServer && !Network.isClient) {
					bossBar = (GameObject)Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0), Quaternion.Euler(0, 0, 0));
					bossBar.BroadcastMessage("getBossHealth", health, SendMessageOptions.DontRequireReceiver);
					music.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
				}
				else {
					if(Network.isServer) {
						bossBar = (GameObject)Network.Instantiate(healthBar, new Vector3(0.5f, 0.95f, 0), Quaternion.Euler(0, 0, 0), 0);
						bossBar.GetComponent<NetworkView>().RPC("getBossHealth", RPCMode.All, health);
						music.GetComponent<NetworkView>().RPC("startBossSong", RPCMode.All);
					}
				}
			}
			target = other;
			isAggro = true;
		}
	}
	
	void OnTriggerStay(Collider other) {
		//if target player or invincible
		if((other.tag == "Player" || other.tag == "invisible") && canDamage) {
			// Together with resetDamage, this limits a player who stays in contact to one point of
			// damage per second.
			canDamage = false;
			//damage player
			if(Network.isServer || Network.isClient) {
				other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.All, other.GetComponent<NetworkView>().isMine, 1);
			}
			else {
				other.BroadcastMessage("OnDamage",1, SendMessageOptions.DontRequireReceiver);
			}	
			//blood
			// Blood spawns midway between the boss and the player.
			Vector3 bloodPoint = (transform.position + other.transform.position) / 2;
			if(Network.isServer || Network.isClient) {
				Network.Instantiate(blood, bloodPoint, Quaternion.Euler(0, 0, 0), 0);
			}
			else {
				Instantiate(blood, bloodPoint, Quaternion.Euler(0, 0, 0));
			}
			//turn off can damage
			StartCoroutine(resetDamage());
		}
	}
	
	// RPC calls
	[RPC]
	void networkTarget() {
	}
	
	[RPC]
	void takeHealth(int amount) {
		//if mouth is open
		if(mouthOpen == true && canHurt == true) {
			// Blocks further hits for 0.2 seconds, until resetHurt runs.
			canHurt = false;
			health = health - amount;
			if(Network.isServer) {
				// bossBar must exist here. It is created when a target is acquired and the mouth
				// opens only during attacks, which need a target. A client has no bossBar: the
				// host's updateHealth reaches its copy of the bar.
				bossBar.GetComponent<NetworkView>().RPC("updateHealth", RPCMode.All, health);
			}
			else if(!Network.isClient) {
				bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			}
			// Every peer that reaches this line records the defeat and checks achievements, but
			// only offline play or the server runs doDeath.
			if(health <= 0) {
                PlayerPrefs.SetInt("toadDefeated", 1);
                
                GameObject achieveManager = GameObject.Find("achievementManager");
                if(achieveManager != null)
                achieveManager.SendMessage("checkBossesAchieve", SendMessageOptions.DontRequireReceiver);
				if(!Network.isServer && !Network.isClient) {
					doDeath();
				} 
				else if (Network.isServer) {
					doDeath();
				}
			}
			// The flash and the hurt cooldown start even on the fatal hit.
			StartCoroutine(materialChange());
			StartCoroutine(resetHurt());
		}
	}

// coroutine to reset the ability to hurt
	IEnumerator resetHurt() {
		yield return new WaitForSeconds(0.2f);
		canHurt = true;
	}
	
	IEnumerator materialChange() {
		// Each swap carries the current texture onto the new material, so only the material's look
		// changes for 0.1 seconds.
		Texture lastTxtr1 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = hurtMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr1;
		yield return new WaitForSeconds(0.1f);
		Texture lastTxtr2 = GetComponent<Renderer>().material.mainTexture;
		transform.GetComponent<Renderer>().material = origMaterial;
		GetComponent<Renderer>().material.mainTexture = lastTxtr2;
	}
	
	//coroutine that resets damage
	IEnumerator resetDamage() {
		yield return new WaitForSeconds(1);
		canDamage = true;
	}
	
	//coroutine for animations and stuff for tongue attack
	[RPC]
	IEnumerator doTongueAttack() {
		// The mouth opens before the 0.35-second windup, so the toad is already vulnerable before
		// the tongue moves; setting tongueAttack hands the extension over to Update.
		mouthOpen = true;
		BroadcastMessage("tongueAttack", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.35f);
		GetComponent<AudioSource>().PlayOneShot(tongueSound);
		tongueAttack = true;
	}
	
	//coroutine for animations and stuff for baby toad attack
	[RPC]
	IEnumerator doBabyAttack() {
		babyAttack = true;
		mouthOpen = true;
		BroadcastMessage("babyAttack", SendMessageOptions.DontRequireReceiver);
		toadParticle.GetComponent<ParticleSystem>().Play();
		GetComponent<AudioSource>().PlayOneShot(growlSound);
		GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// The 3.4-second shake matches the attack's length: a 2.5-second wait plus six spawns 0.15
		// seconds apart (0.9 seconds).
		cam.BroadcastMessage("startShaking", 3.4f, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(2.5f);
		int i =0;
		// Six baby toads appear at tonguePoint. Networked clients spawn none locally because the
		// server's Network.Instantiate creates them for everyone.
		while(i < 6) {
			if(!Network.isServer && !Network.isClient) {
				Instantiate(babyToad, tonguePoint.transform.position, Quaternion.Euler(0,0,0));
			}
			else {
				if(Network.isServer) {
					Network.Instantiate(babyToad, tonguePoint.transform.position, Quaternion.Euler(0, 0, 0), 0);
				}
			}
			yield return new WaitForSeconds(0.15f);
			i++;
		}
		toadParticle.GetComponent<ParticleSystem>().Stop();
		babyAttack = false;
		// Clearing this lets Update's 3-second counter choose the next attack.
		isAttacking = false;
		mouthOpen = false;
	}

// Other fuctions here
	[RPC]
	void doDestroy() {
		Destroy(gameObject);
	}

	void tongueHitTarget() {
		print("hit worked");
		// During a tongue attack, a hit makes the tongue start retracting early.
		if(tongueAttack == true) {
			growing = false;
		}
		else {
			growing = true;
		}
	}

	void doDeath() {
		if(!Network.isServer && !Network.isClient) {
			Instantiate(deathAnimation, transform.position, Quaternion.Euler(0, 0, 0));
		}
		else {
			if(Network.isServer) {
				Network.Instantiate(deathAnimation, transform.position, Quaternion.Euler(0, 0, 0), 0);
			}
		}
		if(reward.Length > 0) {
			for(int i = 0; i < reward.Length; i++) {
				// Each reward is thrown with a random x velocity between -14 and 14 and a y
				// velocity between 10 and 22, but only if it has a Rigidbody.
				Vector3 direction = new Vector3(Random.Range(-14.0f, 14.0f), Random.Range(10f, 22f), 0);
				GameObject tempReward = null;
				if(!Network.isServer && !Network.isClient) {
					tempReward = (GameObject)Instantiate(reward[i], transform.position, Quaternion.Euler(0, 0, 0));
				}
				else {
					if(Network.isServer) {
						tempReward = (GameObject)Network.Instantiate(reward[i], transform.position, Quaternion.Euler(0, 0, 0), 0);
					}
				}
				if(tempReward != null && tempReward.GetComponent<Rigidbody>() != null)
					tempReward.GetComponent<Rigidbody>().velocity = direction;
			}
		}
		// tonguePoint was unparented in Start, so it has to be removed on its own.
		Destroy(tonguePoint);
		if(!Network.isServer && !Network.isClient) {
			bossBar.BroadcastMessage("deleteBar", SendMessageOptions.DontRequireReceiver);
			music.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
			Destroy(this.gameObject);
		}
		else {
			print("bar should have been deleted");
			bossBar.GetComponent<NetworkView>().RPC("deleteBar", RPCMode.All);
			music.GetComponent<NetworkView>().RPC("stopBossSong", RPCMode.All);
			// Sending doDestroy to all peers makes every peer remove its copy of the toad.
			GetComponent<NetworkView>().RPC("doDestroy", RPCMode.All);
		}
	}
}
