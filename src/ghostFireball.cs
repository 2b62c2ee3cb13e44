/*
 * Grows a fireball from zero to full size. If a target has been given through getTarget, it then
 * detaches the ball and flies it in a straight line toward where the target was at that moment.
 * The ball damages and is destroyed by a Player, invisible or Friendly object it touches. It is
 * also destroyed when its velocity drops to zero on an axis it is flying along. When networked,
 * only the owning peer moves it and sends damage, while other peers read its velocity from
 * objectNetUpdate.
 */
using UnityEngine;

[System.Serializable]
public class ghostFireball : MonoBehaviour {
	
	public float speed = 14;
	public GameObject impactParticle;
	public int damageAmount = 4;
	
	private bool shotBall = false;
	
	private float scale = 0;
	
	private GameObject target;
	private CharacterController controller;
	/// <summary>
	/// Flight direction, fixed once when growth finishes; it does not follow the target afterwards.
	/// </summary>
	private Vector3 dir;
	
	public virtual void Start () {
		
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		
		if (syncScript == null)
			syncScript = (objectNetUpdate)GetComponent(typeof(objectNetUpdate));
	}
	
	private objectNetUpdate syncScript;
	private Vector3 vel;
	
	public virtual void Update() {
		// Non-owner peers take velocity from the synced script, since they never call Move on this
		// controller.
		if (Network.isClient || Network.isServer) {
			if (!GetComponent<NetworkView>().isMine)
				vel = syncScript.checkVelocity();
			else
				vel = controller.velocity;
		} else {
			vel = controller.velocity;
		}
		
		if (!(scale >= 1) && !shotBall) {
		
			// At 2.2 scale units per second, the ball reaches full size in about 0.45 s.
			scale += Time.deltaTime *2.2f;
			
			if (scale >= 1) {
				shotBall = true;
				scale = 1;
				
				if (target != null) {
					transform.parent = null;
					dir = (target.transform.position - transform.position).normalized;
				}
			}
			// While parented, scale is divided by the parent's scale so the parent's scale does
			// not enlarge or shrink the ball.
			if (transform.parent != null)
				transform.localScale = new Vector3(scale/transform.parent.transform.localScale.x, scale/transform.parent.transform.localScale.y, scale/transform.parent.transform.localScale.z);
			else
				transform.localScale = new Vector3(scale, scale, scale);
		}
		
		if (Network.isServer || Network.isClient) {
			if (GetComponent<NetworkView>().isMine) {
				if (shotBall && target != null) {
					
					shotCounter += Time.deltaTime;
					
					controller.Move(dir * Time.deltaTime * speed);
					
					// After a 0.25 s grace period, a zero x or y velocity on an axis that the ball flies
					// along is treated as having hit something.
					if (shotCounter > 0.25f) {
						if ((vel.x == 0 && dir.x != 0) || (vel.y == 0 && dir.y != 0)) {
							if (impactParticle != null)
								Network.Instantiate(impactParticle, transform.position, Quaternion.Euler(0,0,0), 0);
							Network.Destroy(gameObject);
						}
					}
				}
			}
		} else {
			if (shotBall && target != null) {
				
				shotCounter += Time.deltaTime;
				
				controller.Move(dir * Time.deltaTime * speed);
				
				// Same grace-period stop check as the networked branch.
				if (shotCounter > 0.25f) {
					if ((vel.x == 0 && dir.x != 0) || (vel.y == 0 && dir.y != 0)) {
						if (impactParticle != null)
							Instantiate(impactParticle, transform.position, Quaternion.Euler(0,0,0));
						print("destroyed here");
						Destroy(gameObject);
					}
				}
			}
		}
	}
	
	public virtual void getTarget (GameObject other) {
		target = other;
	}
	
	private float shotCounter;
	
	public virtual void OnTriggerEnter (Collider other) {
		// Collisions count only after the ball has finished growing.
		if (shotBall) {
			if (other.tag == "Player" || other.tag == "invisible") {
				
				if (Network.isServer || Network.isClient) {
					// Only the owning peer sends the damage RPC; the local impact particle and
					// destroy still run on each peer that sees the trigger.
					if (GetComponent<NetworkView>().isMine)
						other.GetComponent<NetworkView>().RPC("networkDamage", RPCMode.AllBuffered, other.GetComponent<NetworkView>().isMine, damageAmount);
				} else {
					other.SendMessage ("OnDamage", damageAmount, SendMessageOptions.DontRequireReceiver);
				}
				
				if (impactParticle != null)
					Instantiate(impactParticle, transform.position, Quaternion.Euler(0,0,0));
				Destroy(gameObject);
			}
			
			if (other.tag == "Friendly") {
			
				if (Network.isServer || Network.isClient) {
					if (GetComponent<NetworkView>().isMine)
						other.GetComponent<NetworkView>().RPC("networkHit", RPCMode.AllBuffered, damageAmount);
				} else {
					other.SendMessage("gotHit", damageAmount, SendMessageOptions.DontRequireReceiver);
				}
				
				if (impactParticle != null)
					Instantiate(impactParticle, transform.position, Quaternion.Euler(0,0,0));
				Destroy(gameObject);
			}
			
			if (other.tag == "Enemy") {
				// Enemy colliders are ignored so the ball passes through other enemies.
				Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
	}
}
