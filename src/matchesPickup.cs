/*
 * A matches pickup that is thrown out with a random velocity and falls under gravity, moved only
 * offline or on the host, and it can be collected half a second after spawning. Offline, a player
 * touching it collects it directly. Online, the server sends an RPC to all peers, and each peer
 * either collects it or removes its copy. Collecting records the pickup in PlayerPrefs for the
 * save slot, spawns a GUI animation at its screen position plus a particle effect, then destroys
 * the pickup.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class matchesPickup : MonoBehaviour {

public Texture guiTxtr;
public GameObject guiAnimation;
public GameObject takeParticle;

private GameObject cam;
private bool canPickup;
private CharacterController controller;
private Vector3 vel;
private float goTime;
private int saveNum;
	
public IEnumerator Start () {
	saveNum = PlayerPrefs.GetInt("saveNum");
	if(!Network.isClient) {
	controller = GetComponent<CharacterController>();
	// Sideways speed is random in -9..9 and eased to zero in Update; upward speed of 10..17 is
	// pulled down at 40 per second.
	vel = new Vector3(Random.Range(-9.0f,9.0f), Random.Range(10.0f,17.0f), 0);
	}
	
	//Ignore collisions with similar objects
	foreach(GameObject pickups in GameObject.FindGameObjectsWithTag("pickup")) {
	if(pickups.transform != transform)
	Physics.IgnoreCollision(pickups.GetComponent<Collider>(), GetComponent<Collider>());
	}
	foreach(GameObject player in GameObject.FindGameObjectsWithTag("Player")) {
	if(player.transform != transform)
	Physics.IgnoreCollision(player.GetComponent<Collider>(), GetComponent<Collider>());
	}
	foreach(GameObject invisPlayer in GameObject.FindGameObjectsWithTag("invisible")) {
	if(invisPlayer.transform != transform)
	Physics.IgnoreCollision(invisPlayer.GetComponent<Collider>(), GetComponent<Collider>());
	}
	
	cam = GameObject.Find("001 - Camera/Gameplay Camera");
	
	yield return new WaitForSeconds(0.5f);
	canPickup = true;
	}

public void Update () {
	if(!Network.isClient) {
	// goTime reaches 1 after half a second, so the sideways drift has stopped by then.
	goTime += Time.deltaTime * 2;
	vel.y -= Time.deltaTime * 40;
	controller.Move(new Vector3(Mathf.Lerp(vel.x, 0, goTime) * Time.deltaTime, vel.y * Time.deltaTime, 0));
	}
	
	RaycastHit hit; 

    // If no collider lies anywhere below, the pickup is removed; on a network only the server
    // destroys it, for all peers.
    if(Physics.Raycast(transform.position, -transform.up, out hit))
    return;
    
    if(Network.isServer || Network.isClient) {
    if(Network.isServer)
    Network.Destroy(gameObject);
    }
    else
    Destroy(gameObject);
    }
    
public void OnTriggerEnter (Collider other) {
	//Checks for collision with characters
	if(other.tag == "Player" && canPickup || other.tag == "invisible" && canPickup) {
	// Cleared at once so a second trigger contact cannot collect it twice.
	canPickup = false;
	if(Network.isServer || Network.isClient) {			//Networking stuff (if on, continue)
	if(Network.isServer)
	GetComponent<NetworkView>().RPC("networkPickup", RPCMode.All, other.transform.root.GetComponent<NetworkView>().isMine);
	}
	else
	pickupItem(); 	//If not on, use normal functions
	}
	
	//Ignore collisions with seekers or peasants
	if(other.tag == "Enemy" || other.tag == "Friendly")
	Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
	}
	
[RPC] public void networkHit(int amount) {}
	
[RPC] public void networkPickup(bool mine) {
	// The server collects when its own player touched the pickup, and clients collect when it was
	// not the server's player; otherwise the copy is just destroyed.
	if((mine && Network.isServer) || (!mine && Network.isClient))
	pickupItem();
	else
	Destroy(gameObject);
}
	
public void pickupItem() {
	PlayerPrefs.SetInt("matchesPickup"+saveNum, 1);
	
	Vector3 screenPos = cam.GetComponent<Camera>().WorldToScreenPoint(transform.position); 
	// Dividing by the screen size gives the 0..1 coordinates a GUITexture uses; e.g. pixel (480,
	// 270) on a 960x540 screen becomes (0.5, 0.5).
	screenPos.x = screenPos.x/Screen.width;
	screenPos.y = screenPos.y/Screen.height;
	screenPos.z = 0;
	
	GameObject anim = Instantiate(guiAnimation, screenPos, Quaternion.Euler(0, 0, 0)) as GameObject;
	anim.transform.GetComponent<GUITexture>().texture = guiTxtr;
	
	Instantiate(takeParticle, transform.position, Quaternion.Euler(0, 0, 0));
	Destroy(gameObject);
}
	
public void alreadyUsed() {
	Destroy(gameObject);
}

public IEnumerator dropVelocity() {
	yield return null;
	vel = new Vector3(9, 9, 0);
}
}
