/*
 * Deals damage from this object to colliders tagged Enemy, Player or invisible, at most once per
 * 0.25 seconds. Offline it messages the hit object directly; in a networked game only the owner of
 * this object's NetworkView sends buffered RPCs through the victim's NetworkView. Both paths send
 * newTarget with this object, so a hit hunter targets it.
 */
using UnityEngine;

public class objectDamage : MonoBehaviour {
	public int damageAmount = 1;
	public GameObject bloodAnimation;
	public bool destroyOnTouch = true;
	private float counter = 0.25f;
	void Start () {
	}
	
	void Update () {
		counter += Time.deltaTime;
	}
	
	void OnTriggerStay(Collider other) {
		// counter starts at 0.25, so the first contact can deal damage after a single frame.
		if (counter > 0.25f) {
		if (other.name != "aggroCollider" && other.GetComponent<Collider>().isTrigger == false) {
			if (other.tag == "Enemy" || other.tag == "Player" || other.tag == "invisible") {
				counter = 0;
				if (transform.parent != null) {
					// When this object has a parent, colliders with the same name as the parent
					// are never damaged.
					if (other.transform.name != transform.parent.name) {
						if (Network.isServer || Network.isClient) {
							if (GetComponent<NetworkView>().isMine) doNetDamage(other.gameObject);
						} else doDamage(other.gameObject);
					}
				} else {
					if (Network.isServer || Network.isClient) {
						if (GetComponent<NetworkView>().isMine) doNetDamage(other.gameObject);
					} else doDamage(other.gameObject);
				}
				
				// With destroyOnTouch set, the object is removed after the first valid hit and can
				// leave a blood effect.
				if (destroyOnTouch && other.tag != "Untagged") {
					if (bloodAnimation != null) Instantiate(bloodAnimation, transform.position, Quaternion.Euler(0,0,0));					
					Destroy(gameObject);
				}
			}
		}
		}
	}
	
	void doDamage (GameObject other) {
		other.BroadcastMessage("OnDamage", damageAmount, SendMessageOptions.DontRequireReceiver);
		other.BroadcastMessage("enemyHit", damageAmount, SendMessageOptions.DontRequireReceiver);
		other.BroadcastMessage("newTarget", gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	void doNetDamage (GameObject other) {
		// Victims without a NetworkView take no damage on the networked path.
		if (other.GetComponent<NetworkView>()) {
			other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.AllBuffered, other.GetComponent<NetworkView>().isMine, damageAmount);
			other.GetComponent<NetworkView>().RPC("networkHit", RPCMode.AllBuffered, damageAmount);
			other.BroadcastMessage("newTarget", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	[RPC]
	void networkDamage (bool mine, int amount) {
	}
	
	[RPC]
	void networkHit (int amount) {
	}
}
