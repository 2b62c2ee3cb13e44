/*
 * Fills marker slots with random prefabs when the object starts. A coroutine walks the direct
 * children named Food, Food2, Enemy, Enemy2 or LootContainer and rolls each against its category's
 * percent chance. On a win it spawns a random prefab from the matching array at the marker, then
 * hides the marker and waits briefly. Offline it spawns locally, on a network server over the
 * network, and on a client nothing. Once alreadyUsed has been called, later spawns are told they
 * are used too.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class contentSpawner : MonoBehaviour {
	
	//Chance defaults
	public float foodChance = 25f;
	public GameObject[] food;
	public float food2Chance = 25f;
	public GameObject[] food2;
	public float enemyChance = 50f;
	public GameObject[] enemies;
	public float enemy2Chance = 50f;
	public GameObject[] enemies2;
	public float containerChance = 50f;
	public GameObject[] lootContainers;
	public GameObject[] objectsToReplace;
	
	//Yield defaults
	private float yieldTime = 0.025f;
	
	//Multiplayer message support
	private bool  sendUsedMessages  ;

	public IEnumerator Start(){
		// GetComponentsInChildren also returns this object's own transform and deeper descendants,
		// so each block below also requires the marker's parent to be this transform.
		Component[] children = gameObject.GetComponentsInChildren(typeof(Transform));
		int i = 0;
		while(i<children.Length){
			bool canCheck = true;
		
			// With an empty category array the marker stays active and no delay is taken.
			if(canCheck && children[i] != null && children[i].name == "Food" && children[i].transform.parent == transform && food.Length != 0){
				float randFoodRange = Random.Range(0f,100f);
				// The roll spawns only when below the chance: with foodChance 25, a roll of 10
				// spawns and a roll of 30 does not, and a chance of 0 never spawns.
				if(!(randFoodRange >= foodChance)){
					int randFood = Random.Range(0, food.Length);
					GameObject foodPrefab = null;
					
					// On a client neither branch runs and foodPrefab stays null, so no message is
					// sent either.
					if(!Network.isServer && !Network.isClient ){
	 					foodPrefab = (GameObject)Instantiate(food[randFood],children[i].transform.position,Quaternion.Euler(0,0,0));
					}else if(Network.isServer){
						foodPrefab = (GameObject)Network.Instantiate(food[randFood],children[i].transform.position,Quaternion.Euler(0,0,0),0);
					}
					// BroadcastMessage reaches the spawned object and its children, so spawners
					// nested in it set their own flag; DontRequireReceiver avoids errors where no
					// receiver exists.
					if(foodPrefab!=null && sendUsedMessages) foodPrefab.BroadcastMessage("alreadyUsed",SendMessageOptions.DontRequireReceiver);
				}
				
				// The marker is hidden whether or not the roll spawned anything.
				children[i].gameObject.SetActive(false);
				
				canCheck = false;
				// Each handled marker costs one delay, so 40 markers take at least a second.
				yield return new WaitForSeconds(yieldTime);
			}
			
			if(canCheck && children[i] != null && children[i].name == "Food2" && children[i].transform.parent == transform && food2.Length != 0){
				float randFoodRange2 = Random.Range(0f,100f);
				if(!(randFoodRange2 >= food2Chance)){
					int randFood2 = Random.Range(0, food2.Length);
					GameObject foodPrefab2 = null;
					
					if(!Network.isServer && !Network.isClient ){
	 					foodPrefab2 = (GameObject)Instantiate(food2[randFood2],children[i].transform.position,Quaternion.Euler(0,0,0));
					}else if(Network.isServer){
						foodPrefab2 = (GameObject)Network.Instantiate(food2[randFood2],children[i].transform.position,Quaternion.Euler(0,0,0),0);
					}
					if(foodPrefab2!=null && sendUsedMessages) foodPrefab2.BroadcastMessage("alreadyUsed",SendMessageOptions.DontRequireReceiver);
				}

				children[i].gameObject.SetActive(false);
				
				canCheck = false;
				yield return new WaitForSeconds(yieldTime);
			}
			
			// Enemy, Enemy2 and LootContainer repeat the Food steps; a child has one name, so at
			// most one block matches it.
			if(canCheck && children[i] != null && children[i].name == "Enemy" && children[i].transform.parent == transform && enemies.Length != 0){
				float randEnemyRange = Random.Range(0f,100f);
				if(!(randEnemyRange >= enemyChance)){
					int randEnemy = Random.Range(0, enemies.Length);
					GameObject enemyPrefab = null;

					if(!Network.isServer && !Network.isClient ){
	 					enemyPrefab = (GameObject)Instantiate(enemies[randEnemy],children[i].transform.position,Quaternion.Euler(0,0,0));
					}else if(Network.isServer){
						enemyPrefab = (GameObject)Network.Instantiate(enemies[randEnemy],children[i].transform.position,Quaternion.Euler(0,0,0),0);
					}
					if(enemyPrefab!=null && sendUsedMessages) enemyPrefab.BroadcastMessage("alreadyUsed",SendMessageOptions.DontRequireReceiver);
				}

				children[i].gameObject.SetActive(false);
				yield return new WaitForSeconds(yieldTime);
			}
			
			if(canCheck && children[i] != null && children[i].name == "Enemy2" && children[i].transform.parent == transform && enemies2.Length != 0){
				float randEnemyRange2 = Random.Range(0f,100f);
				if(!(randEnemyRange2 >= enemy2Chance)){
					int randEnemy2 = Random.Range(0, enemies2.Length);
					GameObject enemyPrefab2 = null;

					if(!Network.isServer && !Network.isClient ){
	 					enemyPrefab2 = (GameObject)Instantiate(enemies2[randEnemy2],children[i].transform.position,Quaternion.Euler(0,0,0));
					}else if(Network.isServer){
						enemyPrefab2 = (GameObject)Network.Instantiate(enemies2[randEnemy2],children[i].transform.position,Quaternion.Euler(0,0,0),0);
					}
					if(enemyPrefab2!=null && sendUsedMessages) enemyPrefab2.BroadcastMessage("alreadyUsed",SendMessageOptions.DontRequireReceiver);
				}

				children[i].gameObject.SetActive(false);
				yield return new WaitForSeconds(yieldTime);
			}
			
			if(canCheck && children[i] != null && children[i].name == "LootContainer" && children[i].transform.parent == transform && lootContainers.Length != 0){
				float randContainerRange = Random.Range(0f,100f);
				if(!(randContainerRange >= containerChance)){
					int randContainer = Random.Range(0, lootContainers.Length);
					GameObject containerPrefab = null;

					if(!Network.isServer && !Network.isClient ){
	 					containerPrefab = (GameObject)Instantiate(lootContainers[randContainer],children[i].transform.position,Quaternion.Euler(0,0,0));
					}else if(Network.isServer){
						containerPrefab = (GameObject)Network.Instantiate(lootContainers[randContainer],children[i].transform.position,Quaternion.Euler(0,0,0),0);
					}
					if(containerPrefab!=null && sendUsedMessages) containerPrefab.BroadcastMessage("alreadyUsed",SendMessageOptions.DontRequireReceiver);
				}

				children[i].gameObject.SetActive(false);
				yield return new WaitForSeconds(yieldTime);
			}
			
			++i;
		}
	}

	/// <summary>
	/// Only spawns made after this call are affected; markers the coroutine already handled are
	/// not.
	/// </summary>
	public void alreadyUsed () {
		sendUsedMessages = true;
	}
}
