/*
 * Runs a dropped pickup. Except on network clients, it is flung upward with a random sideways
 * push, falls under gravity, and is removed once nothing lies below it. After half a second,
 * touching a Player or invisible object collects it, directly when offline or through an RPC sent
 * by the server. pickupItem tells the GUI, shows a screen-space animation and a particle, then
 * destroys the item.
 */
using UnityEngine;
using System.Collections;

public class itemPickup : MonoBehaviour {
	
	public int itemId;
	public Texture guiTxtr;
	public GameObject guiAnimation;
	public GameObject takeParticle;
	
	private GameObject cam;
	
	private bool canPickup;
	
	private CharacterController controller;
	private Vector3 vel;
	private float goTime;
	
	public IEnumerator Start ()
	{
		if (!Network.isClient)
		{
			controller = GetComponent(typeof(CharacterController)) as CharacterController;
			// The launch is x in -9..9 and y in 10..17 units per second.
			vel = new Vector3(Random.Range(-9f, 9f), Random.Range(10f, 17f), 0);
		}
		// Items with these two names, cloned or not, are removed as soon as they spawn.
		if (transform.name == "itemDeerhead" || transform.name == "itemDeerhead(Clone)")
		{
			Destroy(gameObject);
		}
		if (transform.name == "itemLavender" || transform.name == "itemLavender(Clone)")
		{
			Destroy(gameObject);
		}
		
		// Collisions with other pickups, players and invisible objects are turned off, so the item
		// does not physically push against them.
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("pickup"))
		{
			if (g.transform != transform)
			{
				Physics.IgnoreCollision(g.GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
		
		foreach (GameObject p in GameObject.FindGameObjectsWithTag("Player"))
		{
			if (p.transform != transform)
			{
				Physics.IgnoreCollision(p.GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
		
		foreach (GameObject i in GameObject.FindGameObjectsWithTag("invisible"))
		{
			if (i.transform != transform)
			{
				Physics.IgnoreCollision(i.GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
		
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		// The half-second wait keeps the item from being collected at the moment it spawns.
		yield return new WaitForSeconds (0.5f);
		canPickup = true;
	}
	
	public void Update ()
	{
		if (!Network.isClient)
		{
			// goTime reaches 1 after half a second, so the sideways speed eases to zero by then,
			// while gravity takes 40 from vel.y each second.
			goTime += Time.deltaTime * 2;
			vel.y -= Time.deltaTime * 40;
			controller.Move(new Vector3(Mathf.Lerp(vel.x, 0, goTime) * Time.deltaTime, vel.y * Time.deltaTime, 0));
		}
		
		RaycastHit hit;
		// With no ground straight below, the item has left the level. The server removes it for
		// all peers, a client leaves it alone, and offline it is destroyed locally.
		if (Physics.Raycast(transform.position, -transform.up, out hit))
		{
			return;
		}
		else
		{
			if (Network.isServer || Network.isClient)
			{
				if (Network.isServer)
				{
					Network.Destroy(gameObject);
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && canPickup || other.tag == "invisible" && canPickup)
		{
			canPickup = false;
			if (Network.isServer || Network.isClient)
			{
				if (Network.isServer)
				{
					// Buffered so that later peers also get it; it sends whether the collector's
					// root NetworkView belongs to this server.
					GetComponent<NetworkView>().RPC ("networkPickup", RPCMode.AllBuffered, other.transform.root.GetComponent<NetworkView>().isMine);
				}
			}
			else
			{
				pickupItem();
			}
		}
		
		if (other.tag == "Enemy" || other.tag == "Friendly")
		{
			Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
		}
	}
	
	[RPC]
	public void networkHit (int amount)
	{
	}
	
	[RPC]
	public void networkPickup (bool mine)
	{
		// Only the peer that owns the collector runs pickupItem: the server when mine is true, a
		// client otherwise. Every other peer just destroys its copy.
		if (mine && Network.isServer || !mine && Network.isClient)
		{
			pickupItem();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	public void pickupItem ()
	{
		GameObject GUI = GameObject.Find("GUI");
		GUI.BroadcastMessage ("checkForExisting", itemId, SendMessageOptions.DontRequireReceiver);
		
		Vector3 pos = cam.GetComponent<Camera>().WorldToScreenPoint(transform.position);
		// Dividing screen pixels by width and height gives 0..1 coordinates, the space GUITexture
		// positions use.
		pos.x = pos.x / Screen.width;
		pos.y = pos.y / Screen.height;
		pos.z = 0;
		GameObject guiAnim = (GameObject)Instantiate (guiAnimation, pos, Quaternion.Euler(0, 0, 0));
		guiAnim.transform.GetComponent<GUITexture>().texture = guiTxtr;
		Instantiate (takeParticle, transform.position, Quaternion.Euler(0, 0, 0));
		Destroy(gameObject);
	}
	
	public void alreadyUsed ()
	{
		Destroy(gameObject);
	}
	
	public IEnumerator dropVelocity ()
	{
		// After the coroutine resumes, the launch velocity is replaced with a fixed (9, 9).
		yield return typeof(WaitForEndOfFrame);
		vel = new Vector3(9, 9, 0);
	}
}
