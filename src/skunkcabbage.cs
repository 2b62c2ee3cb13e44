using UnityEngine;

public class skunkcabbage : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other){
        // Any object entering the trigger gets scaredAway on itself and its children; objects
        // without it are ignored.
        other.BroadcastMessage("scaredAway", SendMessageOptions.DontRequireReceiver);
    }
}
