/*
 * Counts a set of objects. When all are gone, it waits a delay, swaps the placeholder for the
 * finished object, grants 4 light karma through the GUI and removes itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class eventManager : MonoBehaviour {
	
	public GameObject placeholderObject;
	public GameObject finishedObject;
	public GameObject[] objectsToDestroy;
	public float activateDelay;
	
	private int objectCount;
	
	// Use this for initialization
	public virtual void Start () {
	
		int i;
		
		for(i=0; i<objectsToDestroy.Length; i++) {
			// Each object is given this manager so it can call lostObject back; with three
			// objects, the third call completes the event.
			objectsToDestroy[i].SendMessage("eventObject", gameObject, SendMessageOptions.DontRequireReceiver);
			objectCount++;
		}
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual IEnumerator lostObject() {
		
		objectCount--;
	
		// With an empty list the count starts at 0, so the first lostObject call completes the
		// event.
		if(objectCount<=0) {
			
			yield return new WaitForSeconds(activateDelay);
			
			finishedObject.SetActive(true);
			placeholderObject.SetActive(false);
			
			GameObject gui = GameObject.Find("GUI");
			gui.BroadcastMessage("addLightKarma", 4f, SendMessageOptions.DontRequireReceiver);

			
			Destroy(gameObject);
		}
	}
}
