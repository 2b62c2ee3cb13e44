/*
 * Trigger volume that, when a Player- or invisible-tagged collider enters, can stop the parent
 * colliding with it and passes that object upward through newTarget.
 */
using UnityEngine;
using System;

[System.Serializable]
public class bossAggro : MonoBehaviour {

    public bool ignorePhysics = false;

	public virtual void OnTriggerEnter(Collider other){
	
		if(other.tag == "Player" || other.tag == "invisible"){
		
            if (ignorePhysics == true)
            {
                Physics.IgnoreCollision(transform.parent.GetComponent<Collider>(), other.GetComponent<Collider>());
            }
			
			SendMessageUpwards("newTarget", other.gameObject);
		
		}
	
	}
}
