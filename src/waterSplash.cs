using UnityEngine;

/// <summary>
/// Reacts to colliders that stay inside its trigger, checking only for the Player tag.
/// </summary>
public class waterSplash : MonoBehaviour {
    private float counter;
    
    public virtual void Start() {
    }
	
    public virtual void Update() {
    }
	
    public virtual void OnTriggerStay( Collider other) {
        if(other.tag=="Player"){
        }
    }
}
