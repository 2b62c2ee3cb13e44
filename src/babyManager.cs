/*
 * Checks three baby objects each frame. Once all are destroyed (Unity reports them as null), it
 * notifies the eagle boss, removes both water blockers and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class babyManager : MonoBehaviour {
	
	public GameObject	baby1, baby2, baby3;
	public GameObject 	waterBlocker1, waterBlocker2;
	public GameObject	eagleBoss;
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if(baby1==null && baby2==null && baby3==null) {
			eagleBoss.BroadcastMessage("babiesDied", SendMessageOptions.DontRequireReceiver);
			Destroy(waterBlocker1);
			Destroy(waterBlocker2);
			Destroy(gameObject);
		}
	}
}
