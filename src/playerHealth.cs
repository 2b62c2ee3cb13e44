/*
 * Runs the player's health, hunger and energy from the save slot in PlayerPrefs, ticks them over
 * time in Update, and pushes each change to the GUI bars by SendMessage. Damage arrives through
 * OnDamage, directly or through the network RPCs, and is gated by the canGetHurt and isAttacking
 * flags that Start, attack, resetHurt and stopAnimalPlayer toggle. When health reaches zero,
 * doDeath either spends a life essence to revive in place or resets the slot and hands the scene
 * to the fader. In multiplayer, only the instance whose NetworkView is owned locally stays enabled
 * and drives the GUI.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playerHealth : MonoBehaviour {
	
	public int health = 10;
	public float hunger = 10;
	public float energy = 10;
	public int experience;
	public GUITexture essenceFader;
	public AudioClip deathSound;
	public GameObject deathParticle;
	public bool useCheats;
	
	/// <summary>
	/// Each counter below accumulates seconds, or scaled seconds, toward its own threshold in
	/// Update and is zeroed when that threshold fires or when the matching item is used.
	/// </summary>
	GameObject gui;
	float hungerCounter;
	float energyCounter;
	float healthCounter;
	float regenCounter;
	float defenseCounter;
	float guiCounter;
	float hazelCounter;
	bool isDead;
	bool isAttacking;
	bool canGetHurt;
	bool healthRegening;
	bool usingHazel;
	bool guiOn;
	bool highDefense;
	bool inSpikes;
	GameObject cam;
	int saveNum;
	/// <summary>
	/// Stays true only on the locally owned or single-player instance; Start skips all setup when
	/// it is false.
	/// </summary>
	bool canCheck = true;
	/// <summary>
	/// Copy of Time.time taken each Update, read by doDeath to tell a death in the first five
	/// seconds from a real one.
	/// </summary>
	float getTime;
	
	public IEnumerator Start(){
		
		if(Network.isServer || Network.isClient){
			if(GetComponent<NetworkView>().isMine == false){
				canCheck = false;
				this.enabled = false;
			}
		}
		
		if(canCheck){
			GameObject spec = GameObject.Find("multiplayerGUI/spectating");
			if(spec != null){
				spec.GetComponent<GUIText>().enabled = false;
			}
			
			// Every stat key is suffixed with this slot number, so slot 2 reads "health2",
			// "hunger2" and so on.
			saveNum = PlayerPrefs.GetInt("saveNum");
			if(essenceFader == null){
				GameObject faderObject = GameObject.Find("GUI/essenceFader");
				if(faderObject != null){essenceFader = faderObject.GetComponent<GUITexture>();}
			}
			gui = GameObject.Find("GUI/Bars");
			cam = GameObject.Find("001 - Camera/Gameplay Camera");
			health = PlayerPrefs.GetInt("health" + saveNum);
			hunger = PlayerPrefs.GetFloat("hunger" + saveNum);
			energy = PlayerPrefs.GetFloat("energy" + saveNum);
			experience = PlayerPrefs.GetInt("experience" + saveNum);
			
			if(!Network.isServer && !Network.isClient){
				gui.SendMessage("guiTarget",gameObject,SendMessageOptions.DontRequireReceiver);
			}else if(GetComponent<NetworkView>().isMine){
				gui.SendMessage("guiTarget",gameObject,SendMessageOptions.DontRequireReceiver);
			}
			
			gui.SendMessage("updateHealth",health,SendMessageOptions.DontRequireReceiver);
			gui.SendMessage("updateHunger",hunger,SendMessageOptions.DontRequireReceiver);
			gui.SendMessage("updateEnergy",energy,SendMessageOptions.DontRequireReceiver);
			gui.SendMessage("updateExp",experience,SendMessageOptions.DontRequireReceiver);
		
			// canGetHurt stays false through these waits, giving about five seconds of
			// invulnerability after spawn (0.2 + 4.8, plus 0.1 if the spikes teleport runs).
			yield return new WaitForSeconds(.2f);
			if(!Network.isServer && !Network.isClient){
				if(PlayerPrefs.GetInt("killedInSpikes" + saveNum) == 1){
					BroadcastMessage("teleport",SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds(0.1f);
				}
			}
			// Cleared after the check so a spikes death only triggers one teleport on the next
			// load.
			PlayerPrefs.SetInt("killedInSpikes" + saveNum,0);
			yield return new WaitForSeconds(4.8f);
			canGetHurt = true;
		}
	
	}
	
	public void Update () {
		getTime = Time.time;
		if(!isDead){
			if(useCheats){
				if(Input.GetKeyDown("g")){gotExp(100);}
			}
			if(usingHazel){
				hazelCounter += Time.deltaTime;
				if(hazelCounter > 20){
					usingHazel = false;
				}
			}
			// Hunger drops one point every 12 seconds, so a full 10 empties in about two minutes,
			// saving each step.
			if(hunger != 0){//hunger goes down
				hungerCounter += Time.deltaTime;
				if(hungerCounter > 12){
					hunger -= 1;
					if(hunger < 0){
						hunger = 0;
					}
					gui.SendMessage("updateHunger",hunger,SendMessageOptions.DontRequireReceiver);
					PlayerPrefs.SetFloat("hunger" + saveNum,hunger);
					hungerCounter = 0;
				}
			}
			// Energy refills one point per second up to 10; spending can push it below zero, and
			// this loop climbs back from there.
			if(energy < 10){//energy goes up
				energyCounter += Time.deltaTime;
				if(energyCounter >= 1){
					energyCounter = 0;
					energy +=1;
					BroadcastMessage("energyAmount",energy,SendMessageOptions.DontRequireReceiver);
					PlayerPrefs.SetFloat("energy" + saveNum,energy);
				}
			}
			// Reads as (hunger != 0 && health != 10) || healthRegening. At hunger 10 the counter
			// gains 10/15 per second, so one health point every 1.5 seconds; at hunger 3 one point
			// every 5 seconds; with honeycomb regen one every 0.5 seconds.
			if(hunger != 0 && health != 10 || healthRegening == true){//health goes up
				if(healthRegening){
					healthCounter += Time.deltaTime * 2;
				}else{
					healthCounter += Time.deltaTime / 15 * hunger;
				}
				if(healthCounter > 1){
					healthCounter = 0;
					health += 1;
					if(health > 10){
						health = 10;
					}
					PlayerPrefs.SetInt("killedInSpikes" + saveNum,0);
					gui.SendMessage("updateHealth",health,SendMessageOptions.DontRequireReceiver);
					PlayerPrefs.SetInt("health" + saveNum,health);
				}
			}
			// Starvation shares healthCounter with regeneration and fills it at one tenth per
			// second, so one damage about every 10 seconds; OnDamage resets the counter when it
			// applies.
			if(hunger <= 0){//no food
				healthCounter += Time.deltaTime / 10;
				if(healthCounter > 1){
					OnDamage(1);
				}
			}
			// Honeycomb, hazel and pinecone effects each last until their counter passes its
			// limit: 30, 20 and 30 seconds.
			if(healthRegening){
				regenCounter += Time.deltaTime;
				if(regenCounter >= 30){
					healthRegening = false;
				}
			}
			if(highDefense == true){
				defenseCounter += Time.deltaTime;
				if(defenseCounter >=30){
					highDefense = false;
				}
			}
		}
	}
	
	[RPC]
	public void networkDamage(bool mine, int amount){
		// Damage is applied on the client when mine is false and on the server when mine is true;
		// other combinations do nothing.
		if(mine == false && Network.isClient){OnDamage(amount);}
		if(mine == true && Network.isServer){OnDamage(amount);}
	}
	
	[RPC]
	public void networkHit(int amount){
	}
	
	public void OnDamage (int amount) {
		// A hit is ignored during the 0.3 second attack window and whenever canGetHurt is false;
		// an accepted hit clears canGetHurt until resetHurt or doDeath sets it again.
		if(isAttacking == false && canGetHurt == true){
			canGetHurt = false;
			// Hazel blocks all damage; pinecone defense blocks half the hits, since
			// Random.Range(0,2) on ints returns 0 or 1.
			if(highDefense == false){
				if(usingHazel == false){
					health -= amount;
				}
			}else{
				int defense = Random.Range(0,2);
				if(defense == 1){
					if(usingHazel == false){
						health -= amount;
					}
				}
			}
			// The GUI update and camera shake run even when the hit was fully blocked, but only
			// for the local owner in multiplayer.
			if(Network.isServer || Network.isClient){
				if(GetComponent<NetworkView>().isMine){
					gui.SendMessage("updateHealth",health,SendMessageOptions.DontRequireReceiver);
					cam.BroadcastMessage("startShaking",.25f,SendMessageOptions.DontRequireReceiver);
				}
			}else{
				gui.SendMessage("updateHealth",health,SendMessageOptions.DontRequireReceiver);
				cam.BroadcastMessage("startShaking",.25f,SendMessageOptions.DontRequireReceiver);
			}
			healthCounter = 0;
			if(health <= 0){
				StartCoroutine(doDeath());
			}else{
				StartCoroutine(resetHurt());
			}
		}
	}
	
	public IEnumerator resetHurt(){
		yield return new WaitForSeconds(.1f);
		canGetHurt = true;
	}
	
	/// <summary>
	/// The four attack handlers differ only in energy cost: 3 for dashed and attacked, 2 for
	/// smallAttack and razorHoof.
	/// </summary>
	public void dashed(){
		StartCoroutine(attack());
		doEnergy(3);
	}
	
	public void smallAttack(){
		StartCoroutine(attack());
		doEnergy(2);
	}
	
	public void attacked(){
		StartCoroutine(attack());
		doEnergy(3);
	}
	
	public void razorHoof(){
		StartCoroutine(attack());
		doEnergy(2);
	}
	
	/// <summary>
	/// No clamp and no save here; the new value goes to the GUI and to child components via
	/// energyAmount.
	/// </summary>
	public void doEnergy(float amount){
		energy -= amount;
		gui.SendMessage("updateEnergy",energy,SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("energyAmount",energy,SendMessageOptions.DontRequireReceiver);
	}
	
	public void returnEnergy(){
		SendMessage("powerWithEnergy",energy,SendMessageOptions.DontRequireReceiver);
	}

	
	[RPC]
	public void networkDeath(bool mine){
		// Only mine == true starts a death, on either client or server.
		if(mine == true && Network.isClient){StartCoroutine(doDeath());}
		if(mine == true && Network.isServer){StartCoroutine(doDeath());}
	}
	
	public IEnumerator doDeath(){
		// A death within the first five seconds of game time is turned into a teleport instead,
		// matching the spikes respawn in Start.
		if(getTime <= 5){
			BroadcastMessage("teleport",SendMessageOptions.DontRequireReceiver);
			PlayerPrefs.SetInt("killedInSpikes" + saveNum,0);
		}else{
			// isDead blocks re-entry while this coroutine runs and stops Update's timers; the
			// essence path clears it again at the end.
			if(isDead == false){
				isDead = true;
				GameObject getGUI = GameObject.Find("GUI");
				getGUI.BroadcastMessage("playerDied",SendMessageOptions.DontRequireReceiver);
				GameObject getGen = GameObject.Find("Generators");
				if(getGen != null){//makes sure terrain doesnt get deleted all the time
					getGen.BroadcastMessage("saveTerrainData",false,SendMessageOptions.DontRequireReceiver);
				}
				int checkMode = PlayerPrefs.GetInt("gameMode" + saveNum);
				GetComponent<AudioSource>().PlayOneShot(deathSound);
				// With no life essence left, or a reincarnation type already set, the life ends
				// and the slot's stats are reset; otherwise one essence is spent to revive.
				if(PlayerPrefs.GetInt("lifeEssence" + saveNum) < 1 || PlayerPrefs.GetInt("reincarnationType" + saveNum) != 0){
					if(!Network.isServer && !Network.isClient){
						GameObject music = GameObject.Find("Music");
						music.SendMessage("musicFade", SendMessageOptions.DontRequireReceiver);
					}
					// Picks the Friendly-tagged "babyDeer(Clone)" with the largest x; since xDist
					// starts at 0, babies at x <= 0 are never chosen.
					GameObject[] babies = GameObject.FindGameObjectsWithTag("Friendly");
					float xDist = 0;
					GameObject furthestBaby = null;
					for(int i = 0; i < babies.Length; i++){
						if(babies[i].name == "babyDeer(Clone)"){
							if(babies[i].transform.position.x > xDist){
								xDist = babies[i].transform.position.x;
								furthestBaby = babies[i];
							}
						}
					}
					BroadcastMessage("died",SendMessageOptions.DontRequireReceiver);
					// deerType is zeroed first and only replaced by babyType when a baby is found,
					// after waiting one frame.
					PlayerPrefs.SetInt("deerType" + saveNum,0);
					PlayerPrefs.SetInt("health" + saveNum,10);
					PlayerPrefs.SetFloat("hunger" + saveNum,10);
					PlayerPrefs.SetFloat("energy" + saveNum,10);
					PlayerPrefs.SetInt("experience" + saveNum,0);
					GameObject fader = GameObject.Find("GUI/Fader");
					if(!Network.isServer && !Network.isClient){
						if(furthestBaby != null){
							if(checkMode == 0){
								furthestBaby.BroadcastMessage("setBlock",SendMessageOptions.DontRequireReceiver);//block the player from sliding
								yield return new WaitForEndOfFrame();
								PlayerPrefs.SetInt("deerType" + saveNum,PlayerPrefs.GetInt("babyType" + saveNum));
								fader.SendMessage("doFade",SendMessageOptions.DontRequireReceiver);
							}
							if(checkMode == 1){
								PlayerPrefs.SetInt("deerType" + saveNum,0);
								furthestBaby.BroadcastMessage("setBlock",SendMessageOptions.DontRequireReceiver);//block the player from sliding
								yield return new WaitForEndOfFrame();
								PlayerPrefs.SetInt("deerType" + saveNum,PlayerPrefs.GetInt("babyType" + saveNum));
								fader.SendMessage("deerReturnFade",SendMessageOptions.DontRequireReceiver);
							}
						}else{
							float darkKarma = PlayerPrefs.GetFloat("darkKarma" + saveNum);
							float lightKarma = PlayerPrefs.GetFloat("lightKarma" + saveNum);
							// Dark share of total karma; the 0.001 terms avoid dividing by zero,
							// so 0 and 0 give 0.5. Dark 9, light 1 gives 9.001/10.002, about 0.9,
							// above 0.75.
							float karmaDif = (darkKarma + .001f)/((darkKarma + .001f)+(lightKarma + .001f));
							if(karmaDif < .25f){
								// Below a quarter dark, light karma is overwritten with the dark
								// value and the coroutine ends before this component is disabled.
								PlayerPrefs.SetFloat("lightKarma" + saveNum,PlayerPrefs.GetFloat("darkKarma" + saveNum));
								fader.SendMessage("doFade",SendMessageOptions.DontRequireReceiver);
								yield break;
							}else if(karmaDif > .75f){
								// A high dark share with a recorded lastKill and no prior
								// reincarnation stores lastKill as the reincarnation type and
								// plays the punish fade.
								if(PlayerPrefs.GetInt("lastKill" + saveNum) != 0 && PlayerPrefs.GetInt("reincarnationType" + saveNum) == 0){
									PlayerPrefs.SetInt("reincarnationType" + saveNum,PlayerPrefs.GetInt("lastKill" + saveNum));
									fader.SendMessage("doPunishFade",SendMessageOptions.DontRequireReceiver);
								}else{
									if(checkMode == 0){
										fader.SendMessage("doDeleteFade",SendMessageOptions.DontRequireReceiver);
										// In mode 0, playerBlock is set to -1 together with the
										// delete fade.
										PlayerPrefs.SetInt("playerBlock" + saveNum,-1);
									}else{
										fader.SendMessage("deerReturnFade",SendMessageOptions.DontRequireReceiver);
									}
								}
							}else{
								if(checkMode == 0){
									fader.SendMessage("doDeleteFade",SendMessageOptions.DontRequireReceiver);
									PlayerPrefs.SetInt("playerBlock" + saveNum,-1);
								}else{
									fader.SendMessage("deerReturnFade",SendMessageOptions.DontRequireReceiver);
								}
							}
						}
						this.enabled = false;
					}else{
						if(GetComponent<NetworkView>().isMine == true){
							health = 0;
							hunger = 0;
							energy = 0;
							gui.SendMessage("updateHealth",health,SendMessageOptions.DontRequireReceiver);
							gui.SendMessage("updateHunger",hunger,SendMessageOptions.DontRequireReceiver);
							gui.SendMessage("updateEnergy",energy,SendMessageOptions.DontRequireReceiver);
							gui.SendMessage("loseTarget",SendMessageOptions.DontRequireReceiver);
							
							// After the stats are zeroed and the GUI target is lost, the 3 second
							// wait delays the spectating label, tutorial and despawn.
							yield return new WaitForSeconds(3);
							GameObject spec = GameObject.Find("multiplayerGUI/spectating");
							if(spec != null){
								spec.GetComponent<GUIText>().enabled = true;
							}
							
							GameObject tutBox = GameObject.Find("tutorialBox");
							if(tutBox != null){
								tutBox.SendMessage("setTutorial",new Vector2(12,1),SendMessageOptions.DontRequireReceiver);
							}
							// Stores a distance 20 units ahead of where this player died.
							PlayerPrefs.SetFloat("playerDistance",transform.position.x + 20);
							Network.Instantiate(deathParticle,transform.position,Quaternion.Euler(0,0,0),0);
							// This deer is "invisible" since it died: with no "Player" left, the last deer is gone
							// and every peer fades to the game over.
							if(GameObject.FindWithTag("Player") == null){
								fader.GetComponent<NetworkView>().RPC("networkFade",RPCMode.All);
							}
							Network.Destroy(gameObject);
						}
					}
				}else{
					// Revival runs only in single player or on the owning instance.
					if((!Network.isServer && !Network.isClient) || (GetComponent<NetworkView>().isMine == true)){
						canGetHurt = false;
						string oldTag = transform.tag;
						// The temporary "dead" tag stands in for the player's tag until the revive
						// finishes, then the old tag is restored.
						transform.tag = "dead";
						BroadcastMessage("fakeDeath",SendMessageOptions.DontRequireReceiver);
						
						if(essenceFader == null){
							essenceFader = GameObject.Find("GUI/essenceFader").GetComponent<GUITexture>();
						}
						essenceFader.SendMessage("fadeIn",SendMessageOptions.DontRequireReceiver);
						yield return new WaitForSeconds(2);
						if(inSpikes){
							BroadcastMessage("teleport",SendMessageOptions.DontRequireReceiver);
						}
						BroadcastMessage("showHead",SendMessageOptions.DontRequireReceiver);
						// Health and hunger are refilled during the faded-in moment, before the
						// essence count drops by one.
						gotHealth(10);
						gotFood(10);
						int essenceAmount = PlayerPrefs.GetInt("lifeEssence" + saveNum);
						PlayerPrefs.SetInt("lifeEssence" + saveNum,essenceAmount - 1);
						GameObject skull = GameObject.Find("deerskull(Clone)");
						skull.SendMessage("updateAmount",SendMessageOptions.DontRequireReceiver);
						
						yield return new WaitForSeconds(1);
						essenceFader.SendMessage("fadeOut",SendMessageOptions.DontRequireReceiver);
						yield return new WaitForSeconds(1.5f);
						// Full revive takes about 4.5 seconds (2 + 1 + 1.5); damage stays off
						// until the end.
						BroadcastMessage("resumeLife",SendMessageOptions.DontRequireReceiver);
						PlayerPrefs.SetInt("killedInSpikes" + saveNum,0);
						transform.tag = oldTag;
						canGetHurt = true;
						isDead = false;
						gui.SendMessage("updateHealth",health,SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
	
	public void gotFood(int amount){
		hunger += amount;
		if(hunger > 10){
			hunger = 10;
		}
		// Eating restarts the 12 second hunger timer.
		hungerCounter = 0;
		if(Network.isServer || Network.isClient){
			if(GetComponent<NetworkView>().isMine){
				gui.SendMessage("updateHunger",hunger,SendMessageOptions.DontRequireReceiver);
			}
		}else{
			gui.SendMessage("updateHunger",hunger,SendMessageOptions.DontRequireReceiver);
		}
		BroadcastMessage("eatAnimation",SendMessageOptions.DontRequireReceiver);
	}
	
	public void gotExp(int amount){
		experience += amount;
		gui.SendMessage("updateExp",experience,SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt("experience" + saveNum,experience);
		// The threshold is 100 × (deerType + 1): 100 experience from type 0, 500 from type 4, and
		// the type-4 step only counts once gameFinished is 1. Growing up zeroes experience.
		int grow = PlayerPrefs.GetInt("deerType" + saveNum);
		grow +=1;
		int gotGame = PlayerPrefs.GetInt("gameFinished" + saveNum);
		if((experience >= (100*grow) && grow < 5) || (experience >= (100*grow) && grow < 6 && gotGame == 1)){
			BroadcastMessage("growUp",SendMessageOptions.DontRequireReceiver);
			experience = 0;
			PlayerPrefs.SetInt("experience" + saveNum,experience);
		}
	}
	
	public void gotHealth(int amount){
		health += amount;
		if(health > 10){
			health = 10;
		}
		// Uses the NetworkView before the multiplayer check, so the component must exist even in
		// single player.
		if((GetComponent<NetworkView>().isMine == true)||(!Network.isServer && !Network.isClient)){
			gui.SendMessage("updateHealth",health,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnTriggerStay(Collider other){
		// inSpikes is read by the essence revive to decide whether to teleport the player out.
		if(other.tag == "spikes"){
			inSpikes = true;
		}
	}
	
	public void OnTriggerExit(Collider other){
		if(other.tag == "spikes"){
			inSpikes = false;
		}
	}
	
	public IEnumerator attack(){
		isAttacking = true;
		yield return new WaitForSeconds(.3f);
		isAttacking = false;
	}
	
	public void usedHoneycomb(){
		// Each item sets its flag and zeroes its timer, so reusing it restarts the full duration.
		healthRegening = true;
		regenCounter = 0;
	}
	
	public void usedHazel(){
		usingHazel = true;
		hazelCounter = 0;
	}
	
	public void usedPinecone(){
		highDefense = true;
		defenseCounter = 0;
	}
	
	public void savePassiveGame(){
		int checkMode = PlayerPrefs.GetInt("gameMode" + saveNum);
		// Only in game mode 1 is the current player position and block copied into the save keys,
		// followed by the saved-game fade.
		if(checkMode == 1){
			PlayerPrefs.SetFloat("saveX" + saveNum,PlayerPrefs.GetFloat("playerX" + saveNum));
			PlayerPrefs.SetFloat("saveY" + saveNum,PlayerPrefs.GetFloat("playerY" + saveNum));
			PlayerPrefs.SetInt("saveBlock" + saveNum,PlayerPrefs.GetInt("playerBlock" + saveNum));
			GameObject getGui = GameObject.Find("GUI");
			getGui.BroadcastMessage("savedGameFade",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public IEnumerator stopAnimalPlayer(){
		// Gives 15 seconds without damage; a hit landing within that window is dropped rather than
		// queued.
		canGetHurt = false;
		yield return new WaitForSeconds(15);
		canGetHurt = true;
	}
}
