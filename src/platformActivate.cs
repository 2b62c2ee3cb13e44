/*
 * At start, deactivates its object unless forAndroid is set.
 */
using UnityEngine;

public class platformActivate : MonoBehaviour {

	public bool forIos = false;
	public bool forStandalone = false;
	public bool forAndroid = false;
	
	/// <summary>
	/// False unless set in Start, which then hides the object.
	/// </summary>
	bool keep = false;
	
	// Use this for initialization
	void Start () {
	
		if(forAndroid)
			keep = true;
	
		if(!keep)
			gameObject.SetActive(false);
	}
}
