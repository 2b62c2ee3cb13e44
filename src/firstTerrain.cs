/*
 * Offline, hides first and second once the player is right of this object's x and shows them again
 * when the player returns left, checking about every five seconds.
 */
using UnityEngine;

[System.Serializable]
public class firstTerrain : MonoBehaviour {
	
	public GameObject first;
	public GameObject second;
	private GameObject player;
	/// <summary>
	/// Starting at 4.75 puts the first check about a quarter second after start.
	/// </summary>
	private float checkCounter = 4.75f;
	private bool isActive = true;
	
	public void Start(){
		player = GameObject.FindGameObjectWithTag("Player");
		if(Network.isClient || Network.isServer)
			enabled = false;
	}
	
	public void Update(){
		if(player!=null){
		checkCounter += Time.deltaTime;
		if(checkCounter <= 5) return;
		checkCounter = 0;
		//fixed trigger
		if(player.transform.position.x > transform.position.x && isActive){
			isActive = false;
			first.SetActive(false);
			second.SetActive(false);
		}
		//infiniStop trigger
		if(player.transform.position.x < transform.position.x && !isActive){
			isActive = true;
			first.SetActive(true);
			second.SetActive(true);
		}
		}
	}
}
