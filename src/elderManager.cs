/*
 * Spawns at most one elder at spawnPoint on start, reading save data from PlayerPrefs keys
 * suffixed with the save slot. Offline, the quest number and stage pick from elders; on a network
 * server, the first unearned power picks from multiplayerElders.
 */
using UnityEngine;

[System.Serializable]
public class elderManager : MonoBehaviour {

	public GameObject[] elders;
	public GameObject[] multiplayerElders;
	private int saveNum;
	
	public GameObject spawnPoint;

/// <summary>
/// In a network game, an object marked as used loses this component.
/// </summary>
public void alreadyUsed(){
	if(Network.isServer || Network.isClient)
		Destroy(this);

}

public void Start(){
	// Disabling does not stop the doSpawn call below; on a client doSpawn matches no branch.
	if(Network.isClient)
		enabled = false;
	
	doSpawn();
}

public void doSpawn(){
	
	saveNum = PlayerPrefs.GetInt("saveNum");
	//single
	if(!Network.isServer && !Network.isClient ){
		saveNum = PlayerPrefs.GetInt("saveNum");
		int questNum = PlayerPrefs.GetInt("questNum"+saveNum);
		int questStage = PlayerPrefs.GetInt("questStage"+saveNum);
		
		int elderToSpawn = 0;
		bool canSpawn = false;
		
		// The quest tests are exclusive; quest 6 at stage 3 spawns elders[1].
		if(questNum == 2 && questStage == 3){
			elderToSpawn = 0;
			canSpawn = true;
		}
		if(questNum == 6 && questStage == 3){
			elderToSpawn = 1;
			canSpawn = true;
		}
		if(questNum == 8 && questStage == 1){
			elderToSpawn = 2;
			canSpawn = true;
		}
		if( (questNum == 11 && questStage == 2) || (questNum == 12 && questStage == 1) ){
			elderToSpawn = 3;
			canSpawn = true;
		}
		if(canSpawn){
			Instantiate(elders[elderToSpawn],spawnPoint.transform.position,Quaternion.Euler(0,0,0));
		}
	
	}else if(Network.isServer){
		//MULTI-HOST
		bool canSpawn = true;
		// Powers are checked in jump, dash, razor, antler order and canSpawn stops after the first
		// zero, so in slot 2 with jumpPower2 at 1 and dashPower2 at 0 only multiplayerElders[1]
		// spawns; a missing key reads as 0.
		if( PlayerPrefs.GetInt("jumpPower"+saveNum) == 0){
			if(canSpawn){
				canSpawn=false;
				Network.Instantiate(multiplayerElders[0],spawnPoint.transform.position,Quaternion.Euler(0,0,0),0);
				print("spawned elder");
			}
		}
		
		if( PlayerPrefs.GetInt("dashPower"+saveNum) == 0){
			if(canSpawn){
				canSpawn=false;
				Network.Instantiate(multiplayerElders[1],spawnPoint.transform.position,Quaternion.Euler(0,0,0),0);
				print("spawned elder");
			}
		}
		
		if( PlayerPrefs.GetInt("razorPower"+saveNum) == 0){
			if(canSpawn){
				canSpawn=false;
				Network.Instantiate(multiplayerElders[2],spawnPoint.transform.position,Quaternion.Euler(0,0,0),0);
				print("spawned elder");
			}
		}
		
		if( PlayerPrefs.GetInt("antlerPower"+saveNum) == 0){
			if(canSpawn){
				canSpawn=false;
				Network.Instantiate(multiplayerElders[3],spawnPoint.transform.position,Quaternion.Euler(0,0,0),0);
				print("spawned elder");
			}
		}
		
	
	}
}
}
