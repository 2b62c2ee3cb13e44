/*
 * Carries out the player's item and energy-power uses, chosen by the y value of a Vector2.
 * checkAssignType runs item codes 2–19 at once: most broadcast a "used…" message, ask the GUI
 * object to add a buff and subtract the item, while others spawn an object in front of the player.
 * Codes above 100 are kept in powerInfo, checkEnergy asks for the current energy, and
 * powerWithEnergy runs the power only if that amount covers its cost, then spends it with
 * updateEnergy. Each spawn uses Network.Instantiate during a server or client session, and plain
 * Instantiate otherwise. Input is ignored until Start's 4.25 s delay ends, and again between
 * fakeDeath and resumeLife.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] // NETWORKING THIS SCRIPT
public class playerPowers : MonoBehaviour {


	/// <summary>
	/// Item prefabs, indexed by code minus 1, so code 16 uses items[15], the same prefab Start
	/// spawns for a stored essence.
	/// </summary>
	public GameObject[] items;
	/// <summary>
	/// Power prefabs or objects, indexed by code minus 101, so 101 uses powers[0], 104 uses
	/// powers[3] and 108 uses powers[7].
	/// </summary>
	public GameObject[] powers;
	
	public AudioClip turnipSound;
	
	//PRIVATES
	private bool canCheck = true;
	/// <summary>
	/// Found by the name "GUI" in Start; every buff and item-subtract message goes to its
	/// hierarchy.
	/// </summary>
	private GameObject inv;
	private CharacterController controller;
	/// <summary>
	/// Save slot number appended to the per-save PlayerPrefs keys lifeEssence and totalFalcons.
	/// </summary>
	private int saveNum;
	
	/// <summary>
	/// Last power code waiting for an energy answer; powerWithEnergy reads this, not a value passed
	/// with the answer.
	/// </summary>
	private Vector2 powerInfo;
	
	/// <summary>
	/// Runs as a coroutine so it can wait before handing control to the player.
	/// </summary>
	public IEnumerator Start () {
		
		// network check
		// if the items network state is enabled, and the view is not yours, dont run the script
		if (Network.isServer || Network.isClient) {
			// On networked copies owned by another player, the script is disabled and canControl
			// never becomes true, so only the owner acts.
			if (!this.GetComponent<NetworkView>().isMine) {
				canCheck = false;
				this.enabled = false;
			}
		}
		
		if (canCheck) {
		
			//SAVENUMBER
			saveNum = PlayerPrefs.GetInt("saveNum");
		
			inv = GameObject.Find("GUI");
			controller = GetComponent<CharacterController>();
			
			// spawn a deathskull at the start point for you!
			if (PlayerPrefs.GetInt("lifeEssence"+saveNum) > 0) {
			
				print("ESSENCE WAS CHECKED FROM: "+transform.gameObject.name);
			
				// A saved essence count above zero means the skull marker is rebuilt at a fixed
				// position, and kept in deathSkull so a later applyEssence updates it instead of
				// spawning another.
				GameObject essenceRef = (GameObject)Instantiate(items[15],new Vector3(0.5f,0.3f,0),Quaternion.Euler(0,0,0));
				essenceRef.SendMessage("quickMove",SendMessageOptions.DontRequireReceiver);
				deathSkull = essenceRef;
			}
			
			// Until this wait ends, canControl stays false and checkAssignType ignores every code.
			yield return new WaitForSeconds(4.25f);
			canControl = true;
		}
	}
	
	//THIS FUNCTION WILL CHECK WHAT ITEM TO EXECUTE
	public void checkAssignType (Vector2 info) {
		// Each code matches at most one branch below; codes 1, 20–100 and anything else unlisted
		// do nothing. Codes 9, 10 and 15 share spawnItem.
		if (canControl) {
		
			if (info.y == 2) {
				doLuck(info);
			}
			if (info.y == 3) {
				doCoffeebean(info);
			}
			if (info.y == 4) {
				doFeather(info);
			}
			if (info.y == 5) {
				doHoneycomb(info);
			}
			if (info.y == 6) {
				doLotus(info);
			}
			if (info.y == 7) {
				doPinecone(info);
			}
			
			if (info.y == 8) {
				doBeehive(info);
			}
			if (info.y == 9 || info.y == 10) {
				spawnItem(info);
			}
			if (info.y == 11) {
				doWitchHazel(info);
			}
			if (info.y == 12) {
				spawnFalcon(info);
			}
			if (info.y == 13) {
				spawnTortoise(info);
			}
			if (info.y == 14) {
				doWings(info);
			}
			if (info.y == 15) {
				spawnItem(info);
			}
			
			if (info.y == 16) {
				doEssence(info);
			}
			if (info.y == 17) {
				doMoonflower(info);
			}
			if (info.y == 18) {
				doVenom(info);
			}
			if (info.y == 19) {
				doTurnip(info);
			}
		
		
			// we lock this down! letting us know that this requires energy
			if (info.y > 100) {
				// Power codes are not run here; they wait until an energy amount arrives through
				// powerWithEnergy.
				powerInfo = info;
				checkEnergy();
				
			}
		
		}
	}
	
	/// <summary>
	/// Sent to this object's own components; any returnEnergy handler is expected to answer through
	/// powerWithEnergy.
	/// </summary>
	public void checkEnergy () {
			SendMessage("returnEnergy",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Each threshold equals the amount later spent, e.g. code 103 needs at least 6 and spends 6.
	/// Grounded-only powers spend nothing when the player is airborne.
	/// </summary>
	public void powerWithEnergy (float energyAmount) {
			
			if (powerInfo.y == 101 && energyAmount >= 3) {
				doFireball(powerInfo);
			}
			
			if (powerInfo.y == 102 && energyAmount >= 5) {
				doIceball(powerInfo);
			}
			
			if (powerInfo.y == 103 && energyAmount >= 6) {
				doHail(powerInfo);
			}
			
			
			
			
			// Networked sessions call the shield on every copy so all peers see it, while
			// doFireshield spends energy only on the owner.
			if (powerInfo.y == 104 && energyAmount >= 6) {
				if (Network.isServer || Network.isClient) {
					GetComponent<NetworkView>().RPC("doFireshield",RPCMode.All);
				}
				else {
					doFireshield();
				}
			}
			
			if (powerInfo.y == 105 && energyAmount >= 7) {
				doLightning(powerInfo);
			}
			
			if (powerInfo.y == 106 && energyAmount >= 2) {
				doLight(powerInfo);
			}
			
			if (powerInfo.y == 107 && energyAmount >= 3) {
				doVineGrow(powerInfo);
			}
			
			if (powerInfo.y == 108 && energyAmount >= 4) {
				doTeleport(powerInfo);
			}
			
			if (powerInfo.y == 109 && energyAmount >= 10) {
				doDivine(powerInfo);
			}
			
			if (powerInfo.y == 110 && energyAmount >= 7) {
				doTame(powerInfo);
			}
	}
	
	/// <summary>
	/// Spawns the projectile and parents it to the player, so it starts at a fixed offset in the
	/// player's local space.
	/// </summary>
	public void doFireball (Vector2 info) {
		
		GameObject fireball;
		if (Network.isServer || Network.isClient) {
			fireball = (GameObject)Network.Instantiate(powers[(int)(info.y-101)],transform.position,Quaternion.Euler(0,0,0),0);
		}
		
		else {
			fireball = (GameObject)Instantiate(powers[(int)(info.y-101)],transform.position,Quaternion.Euler(0,0,0));
		}
		
		// Parenting before the offset makes the added vector local, so it follows the player's
		// scale and facing.
		fireball.transform.parent = transform;
		fireball.transform.localPosition += new Vector3(0.18f,0.58f,0.3f);
		updateEnergy(3);
	}
	
	public void doIceball (Vector2 info) {
		GameObject iceball;
		
		if (Network.isServer || Network.isClient) {
			iceball = (GameObject)Network.Instantiate(powers[(int)(info.y-101)],transform.position,Quaternion.Euler(0,0,0),0);
		}
		
		else {
			iceball = (GameObject)Instantiate(powers[(int)(info.y-101)],transform.position,Quaternion.Euler(0,0,0));
		}
		
		iceball.transform.parent = transform;
		iceball.transform.localPosition += new Vector3(0.18f,0.58f,0.3f);
		updateEnergy(5);
	}
	
	/// <summary>
	/// Grows a vine just under the player only when grounded and the ground below is closer than 3
	/// units.
	/// </summary>
	public void doVineGrow (Vector2 info) {
		if (controller.isGrounded == true) {
			
			RaycastHit hit;
			// A vine directly under the player is skipped, so vines cannot be stacked, and energy
			// is spent only when one is spawned.
			if (Physics.Raycast(transform.position,-transform.up,out hit)) {
				print("VINE DIST: "+hit.distance);
			
				// do not spawn vines on top of another vine!
				if (hit.transform.name != "vineplatform(Clone)" && hit.distance < 3) {
				
					if (Network.isServer || Network.isClient) {
						Network.Instantiate(powers[(int)(info.y-101)],transform.position - new Vector3(0,1,0),Quaternion.Euler(0,0,0),0);
					}
					
					else {
						Instantiate(powers[(int)(info.y-101)],transform.position - new Vector3(0,1,0),Quaternion.Euler(0,0,0));
					}
					
					updateEnergy(3);
				}
			
			}
			
		
			
		}
	}
	
	/// <summary>
	/// Networked, the call goes through powers[7]'s network view to all peers; offline, it is
	/// broadcast down this player's own hierarchy.
	/// </summary>
	public void doTeleport (Vector2 info) {
	
		if (Network.isServer || Network.isClient) {
			powers[7].GetComponent<NetworkView>().RPC("teleport",RPCMode.All);
		}
		
		else {
			BroadcastMessage("teleport",SendMessageOptions.DontRequireReceiver);
		}
		
		updateEnergy(4);
	}
	
	/// <summary>
	/// Turns on an existing shield object rather than spawning one, so repeated uses only
	/// reactivate powers[3].
	/// </summary>
	[RPC]
	public void doFireshield () {
		powers[3].gameObject.SetActive(true);
			
		
		if (Network.isServer || Network.isClient) {
			if (this.GetComponent<NetworkView>().isMine) {
				updateEnergy(6);
			}
		}
		
		else {
			updateEnergy(6);
		}
	}
	
	/// <summary>
	/// Spawns the bolt 5 units above the player, then shifts it 6 units in the facing direction,
	/// using the sign of localScale.x as facing.
	/// </summary>
	public void doLightning (Vector2 info) {
		if (controller.isGrounded == true) {
			GameObject bolt;
			if (Network.isServer || Network.isClient) {
				bolt = (GameObject)Network.Instantiate(powers[(int)(info.y-101)],transform.position + new Vector3(0,5,0),Quaternion.Euler(0,0,0),0);
			}
			
			else {
				bolt = (GameObject)Instantiate(powers[(int)(info.y-101)],transform.position + new Vector3(0,5,0),Quaternion.Euler(0,0,0));
			}
			
			if (transform.localScale.x > 0) {
				bolt.transform.position = new Vector3(bolt.transform.position.x + 6,bolt.transform.position.y,bolt.transform.position.z);
			}
			else {
				bolt.transform.position = new Vector3(bolt.transform.position.x - 6,bolt.transform.position.y,bolt.transform.position.z);
			}
			
			updateEnergy(7);
		}
	}
	
	/// <summary>
	/// Spawns the tamer as a child 2 units back on local z; it only works when grounded.
	/// </summary>
	public void doTame (Vector2 info) {
		if (controller.isGrounded == true) {
			GameObject tamer;
			if (Network.isServer || Network.isClient) {
				tamer = (GameObject)Network.Instantiate(powers[(int)(info.y-101)],transform.position,Quaternion.Euler(0,0,0),0);
			}
			
			else {
				tamer = (GameObject)Instantiate(powers[(int)(info.y-101)],transform.position,Quaternion.Euler(0,0,0));
			}
			
			tamer.transform.parent = transform;
			tamer.transform.localPosition = new Vector3(0,0,-2);
			updateEnergy(7);
		}
	}
	
	/// <summary>
	/// Same routing as doTeleport, through powers[5]'s network view.
	/// </summary>
	public void doLight (Vector2 info) {
	
		if (Network.isServer || Network.isClient) {
			powers[5].GetComponent<NetworkView>().RPC("usedLight",RPCMode.All);
		}
		
		else {
			BroadcastMessage("usedLight",SendMessageOptions.DontRequireReceiver);
		}
		
		updateEnergy(2);
	}
	
	/// <summary>
	/// Drops hail from 10.5 units above the player, rotated 90° on x and 180° on y.
	/// </summary>
	public void doHail (Vector2 info) {
		if (controller.isGrounded == true) {
		
			if (Network.isServer || Network.isClient) {
				Network.Instantiate(powers[(int)(info.y-101)],transform.position+new Vector3(0,10.5f,0),Quaternion.Euler(90,180,0),0);
			}
			
			else {
				Instantiate(powers[(int)(info.y-101)],transform.position+new Vector3(0,10.5f,0),Quaternion.Euler(90,180,0));
			}
			
			updateEnergy(6);
		}
	}
	
	/// <summary>
	/// Along with the parented effect, broadcasts gotHealth of 10 to the player's hierarchy before
	/// spending 10 energy.
	/// </summary>
	public void doDivine (Vector2 info) {
		if (controller.isGrounded == true) {
			GameObject divine;
			if (Network.isServer || Network.isClient) {
				divine = (GameObject)Network.Instantiate(powers[(int)(info.y-101)],transform.position,Quaternion.Euler(0,0,0),0);
			}
			
			else {
				divine = (GameObject)Instantiate(powers[(int)(info.y-101)],transform.position,Quaternion.Euler(0,0,0));
			}
			
			divine.transform.parent = transform;
			divine.transform.localPosition = new Vector3(0,0,-2);
			
			BroadcastMessage("gotHealth",10,SendMessageOptions.DontRequireReceiver);
			updateEnergy(10);
		}
	}
	
	/// <summary>
	/// Sends the cost as a positive amount; whatever handles doEnergy decides how it is deducted.
	/// </summary>
	public void updateEnergy (float amount) {
		BroadcastMessage("doEnergy",amount,SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Spawns the item prefab at the player's feet, but only when grounded; the item is used up
	/// only if spawned.
	/// </summary>
	public void spawnItem (Vector2 info) {
	
		if (controller.isGrounded == true) {
		
			if (Network.isServer || Network.isClient) {
				Network.Instantiate(items[(int)(info.y-1)],transform.position,Quaternion.Euler(0,0,0),0);
			}
			
			else {
				Instantiate(items[(int)(info.y-1)],transform.position,Quaternion.Euler(0,0,0));
			}
			
			updateItem(info);
		}
	}
	
	/// <summary>
	/// Places the tortoise 1 unit up, then pushes it along x by launchDist toward the facing
	/// direction.
	/// </summary>
	public void spawnTortoise (Vector2 info) {
	
		if (controller.isGrounded == true) {
			
		
			GameObject tortoise;
			if (Network.isServer || Network.isClient) {
				tortoise = (GameObject)Network.Instantiate(items[(int)(info.y-1)],transform.position + new Vector3(0,1,0),Quaternion.Euler(0,0,0),0);
			}
			
			else {
				tortoise = (GameObject)Instantiate(items[(int)(info.y-1)],transform.position + new Vector3(0,1,0),Quaternion.Euler(0,0,0));
			}
			
			// With no raycast hit, launchDist stays 0 and the object stays at the player's x.
			float launchDist = 0;
			if (transform.localScale.x > 0) {
				RaycastHit hit;
			
				if (Physics.Raycast(transform.position,transform.right,out hit)) {
					launchDist = hit.distance;
					// A wall at 5+ units caps the throw at 4; at 3.5 units it gives 1.5; at 2 or
					// less it gives -1.5, placing the object behind the player.
					if (launchDist >= 5) {
						launchDist = 4;
					}
					else {
						if (launchDist > 2) {
							launchDist = launchDist - 2;
						}
						else {
							// we are too close, we have to launch backwards! send to the Home script
							launchDist = -1.5f;
						}
					}
				}
			} else {
				RaycastHit hit2;
			
				if (Physics.Raycast(transform.position,-transform.right,out hit2)) {
					launchDist = hit2.distance;
					if (launchDist >= 5) {
						launchDist = 4;
					}
					else {
						if (launchDist > 2) {
							launchDist = launchDist - 2;
						}
						else {
							// we are too close, we have to launch backwards! send to the Home script
							launchDist = -1.5f;
						}
					}
				}
			}
			
			
			
			// Applies launchDist with the facing sign, e.g. facing left with a wall 3 units away
			// gives 1, so x decreases by 1.
			if (transform.localScale.x > 0) {
				tortoise.transform.position = new Vector3(tortoise.transform.position.x + launchDist,tortoise.transform.position.y,tortoise.transform.position.z);
			}
			else {
				tortoise.transform.position = new Vector3(tortoise.transform.position.x - launchDist,tortoise.transform.position.y,tortoise.transform.position.z);
			}
			
			updateItem(info);
			
		}
	}
	
	/// <summary>
	/// Same launch rules as spawnTortoise, but spawned 0.33 units below the player, and counted
	/// toward the falcon achievement.
	/// </summary>
	public void spawnFalcon (Vector2 info) {
	
		if (controller.isGrounded == true) {
			
			
			GameObject falcon;
			
			if (Network.isServer || Network.isClient) {
				falcon = (GameObject)Network.Instantiate(items[(int)(info.y-1)],transform.position + new Vector3(0,-0.33f,0),Quaternion.Euler(0,0,0),0);
			}
			
			else {
				falcon = (GameObject)Instantiate(items[(int)(info.y-1)],transform.position + new Vector3(0,-0.33f,0),Quaternion.Euler(0,0,0));
			}
			
			float launchDist = 0;
			if (transform.localScale.x > 0) {
			
				RaycastHit hit;
				if (Physics.Raycast(transform.position,transform.right,out hit)) {
					launchDist = hit.distance;
					if (launchDist >= 5) {
						launchDist = 4;
					}
					else {
						if (launchDist > 2) {
							launchDist = launchDist - 2;
						}
						else {
							// we are too close, we have to launch backwards! send to the Home script
							launchDist = -1.5f;
						}
					}
				}
			} 
			
			else {
				RaycastHit hit2;
				if (Physics.Raycast(transform.position,-transform.right,out hit2)) {
					launchDist = hit2.distance;
					if (launchDist >= 5) {
						launchDist = 4;
					}
					else {
						if (launchDist > 2) {
							launchDist = launchDist - 2;
						}
						else {
							// we are too close, we have to launch backwards! send to the Home script
							launchDist = -1.5f;
						}
					}
				}
			}
			
			
			
			if (transform.localScale.x > 0) {
				falcon.transform.position = new Vector3(falcon.transform.position.x + launchDist,falcon.transform.position.y,falcon.transform.position.z);
			}
			else {
				falcon.transform.position = new Vector3(falcon.transform.position.x - launchDist,falcon.transform.position.y,falcon.transform.position.z);
			}
			
			checkFalconAchieve();
			updateItem(info);
		}
	}
	
	// Checking Achievement for spawning 3 falcons!
	public void checkFalconAchieve () {
		// The falconer flag is not per save slot, so once it is earned no slot counts falcons any
		// further.
		int getFalcon = PlayerPrefs.GetInt("falconer");
		if (getFalcon == 0) {
			int counter = PlayerPrefs.GetInt("totalFalcons"+saveNum);
		
			// The per-slot count is saved before the check, so the third falcon across sessions on
			// one slot completes it.
			PlayerPrefs.SetInt("totalFalcons"+saveNum,counter + 1);
		
			if (counter+1 >= 3) {
				GameObject achieveRef = GameObject.Find("achievementManager");
				if (achieveRef != null) {
					achieveRef.SendMessage("completedAchievement","falconer");
				}
			
				PlayerPrefs.SetInt("falconer",1);
			}
		}
	}
	
	/// <summary>
	/// Buff items all broadcast a "used…" message, send their code to addBuff on the GUI, then
	/// subtract the item.
	/// </summary>
	public void doHoneycomb (Vector2 info) {
		BroadcastMessage("usedHoneycomb",SendMessageOptions.DontRequireReceiver);
		inv.BroadcastMessage("addBuff",info.y,SendMessageOptions.DontRequireReceiver);
		updateItem(info);
	}
	
	public void doFeather (Vector2 info) {
		BroadcastMessage("usedFeather",SendMessageOptions.DontRequireReceiver);
		inv.BroadcastMessage("addBuff",info.y,SendMessageOptions.DontRequireReceiver);
		updateItem(info);
	}
	
	public void doCoffeebean (Vector2 info) {
		BroadcastMessage("usedCoffeebean",SendMessageOptions.DontRequireReceiver);
		inv.BroadcastMessage("addBuff",info.y,SendMessageOptions.DontRequireReceiver);
		updateItem(info);
	}
	
	public void doLotus (Vector2 info) {
		BroadcastMessage("usedLotus",SendMessageOptions.DontRequireReceiver);
		inv.BroadcastMessage("addBuff",info.y,SendMessageOptions.DontRequireReceiver);
		updateItem(info);
	}
	
	public void doWitchHazel (Vector2 info) {
		BroadcastMessage("usedHazel",SendMessageOptions.DontRequireReceiver);
		inv.BroadcastMessage("addBuff",info.y,SendMessageOptions.DontRequireReceiver);
		updateItem(info);
	}
	
	public void doLuck (Vector2 info) {
		BroadcastMessage("usedLuck",SendMessageOptions.DontRequireReceiver);
		inv.BroadcastMessage("addBuff",info.y,SendMessageOptions.DontRequireReceiver);
		updateItem(info);
	}
	
	/// <summary>
	/// Wings skip addBuff; only the used message and the item subtraction happen.
	/// </summary>
	public void doWings (Vector2 info) {
		BroadcastMessage("usedWings",SendMessageOptions.DontRequireReceiver);
		updateItem(info);
	}
	
	public void doPinecone (Vector2 info) {
		BroadcastMessage("usedPinecone",SendMessageOptions.DontRequireReceiver);
		inv.BroadcastMessage("addBuff",info.y,SendMessageOptions.DontRequireReceiver);
		updateItem(info);
	}
	
	public void doVenom (Vector2 info) {
		BroadcastMessage("usedVenom",SendMessageOptions.DontRequireReceiver);
		inv.BroadcastMessage("addBuff",info.y,SendMessageOptions.DontRequireReceiver);
		updateItem(info);
	}
	
	/// <summary>
	/// Needs an AudioSource on this object for the one-shot sound.
	/// </summary>
	public void doTurnip (Vector2 info) {
		BroadcastMessage("gotFood",10,SendMessageOptions.DontRequireReceiver);
		GetComponent<AudioSource>().PlayOneShot(turnipSound);
		updateItem(info);
	}
	
	/// <summary>
	/// Places the hive 1 unit up and a fixed 4 units toward the facing direction, with no raycast.
	/// </summary>
	public void doBeehive (Vector2 info) {
	
		if (controller.isGrounded == true) {
			GameObject hive;
			
			if (Network.isServer || Network.isClient) {
				hive = (GameObject)Network.Instantiate(items[(int)(info.y-1)],transform.position + new Vector3(0,1,0),Quaternion.Euler(0,0,0),0);
			}
			
			else {
				hive = (GameObject)Instantiate(items[(int)(info.y-1)],transform.position + new Vector3(0,1,0),Quaternion.Euler(0,0,0));
			}
			
			if (transform.localScale.x > 0) {
				hive.transform.position = new Vector3(hive.transform.position.x + 4,hive.transform.position.y,hive.transform.position.z);
			}
			else {
				hive.transform.position = new Vector3(hive.transform.position.x - 4,hive.transform.position.y,hive.transform.position.z);
			}
			
			updateItem(info);
		}
	}
	
	/// <summary>
	/// Offline always applies; networked, only the owning copy applies, so the stored count rises
	/// once per use.
	/// </summary>
	public void doEssence (Vector2 info) {
		if (!Network.isServer && !Network.isClient) {
			applyEssence(info);
		}
		else {
			if (GetComponent<NetworkView>().isMine) {
				print("sending to apply essence");
				applyEssence(info);
			}
		}
	}
	
	// this is the actual application of the network logic
	public void applyEssence (Vector2 info) {
	
		// The saved count before this use decides whether a skull must be spawned.
		int counter = PlayerPrefs.GetInt("lifeEssence"+saveNum);
		
		PlayerPrefs.SetInt("lifeEssence"+saveNum,counter + 1);
		
		// First essence spawns the skull at z -10 without sending updateAmount.
		if (counter == 0) {
			deathSkull = (GameObject)Instantiate(items[(int)(info.y-1)],new Vector3(0.5f,0.3f,-10),Quaternion.Euler(0,0,0));
		}
		
		// if we already spawned this
		else {
			// If the stored count is above zero but no skull is held, e.g. one was destroyed, a
			// new one is spawned and then updated.
			if (deathSkull != null) {
				deathSkull.SendMessage("updateAmount",SendMessageOptions.DontRequireReceiver);
			}
			
			else {
				deathSkull = (GameObject)Instantiate(items[(int)(info.y-1)],new Vector3(0.5f,0.3f,-10),Quaternion.Euler(0,0,0));
				deathSkull.SendMessage("updateAmount",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public void doMoonflower (Vector2 info) {
		BroadcastMessage("usedMoonflower",SendMessageOptions.DontRequireReceiver);
		inv.BroadcastMessage("addBuff",info.y,SendMessageOptions.DontRequireReceiver);
		updateItem(info);
	}

	/// <summary>
	/// Passes the whole Vector2 so the GUI can identify which item was used.
	/// </summary>
	public void updateItem (Vector2 info) {
		inv.BroadcastMessage("subtractItem",info,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Skull marker from Start or applyEssence; stays null until either spawns it.
	/// </summary>
	private GameObject deathSkull;
	
	/// <summary>
	/// Needs deathSkull set beforehand; keeps x and y but moves the skull to z 30.
	/// </summary>
	public void showHead () {
	
		deathSkull.SendMessage("glowEyes",SendMessageOptions.DontRequireReceiver);
		int zOffset = 30;
		deathSkull.transform.position = new Vector3(deathSkull.transform.position.x,deathSkull.transform.position.y,zOffset);
	}
	
	/// <summary>
	/// Gates checkAssignType; set by Start's delay, fakeDeath and resumeLife.
	/// </summary>
	private bool canControl;
	
	/// <summary>
	/// Only blocks new item and power uses; effects already spawned keep running.
	/// </summary>
	public void fakeDeath () {
		canControl = false;
	}
	
	public void resumeLife () {
		canControl = true;
	}
	
}
