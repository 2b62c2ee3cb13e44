/*
 * Hit box on a child of the boss. It ignores collisions with its parent and passes hits to the
 * parent's takeHealth, either locally or as an RPC to the server. While a Player- or
 * invisible-tagged collider stays inside, it asks its ancestors to setupAttack at most once every
 * 0.25 seconds.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class bossHitBox : MonoBehaviour {

	public bool canSend = true;

	// Use this for initialization
	public virtual void Start () {
	
		Physics.IgnoreCollision(transform.parent.GetComponent<Collider>(), transform.GetComponent<Collider>());
	
	}
	
	[RPC]
	public virtual void networkHit(int amount){
	
		transform.parent.GetComponent<NetworkView>().RPC("takeHealth", RPCMode.Server, amount);
	
	}
	
	[RPC]
	public virtual void networkDamage(bool mine, int amount){
	
		
	}
	
	public virtual void gotHit(int amount){
	
		SendMessageUpwards("takeHealth", amount, SendMessageOptions.DontRequireReceiver);
	
	}
	
	public virtual void OnTriggerStay(Collider other){
	
		if(canSend == true){
	
			if(other.tag == "Player" || other.tag == "invisible"){
		
				canSend = false;
			
				// True offline (neither server nor client) or on the server, so clients never
				// start the attack themselves.
				if(!Network.isServer && !Network.isClient || Network.isServer){
				
					SendMessageUpwards("setupAttack", SendMessageOptions.DontRequireReceiver);
					
				}
				
				StartCoroutine(resetSend());
			
			}
			
		}
	}
	
	public virtual IEnumerator resetSend(){
	
		yield return new WaitForSeconds(0.25F);
		
		canSend = true;
	
	}
	
}
