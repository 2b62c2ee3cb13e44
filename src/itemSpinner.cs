using UnityEngine;

public class itemSpinner : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Start angle is random so pickups placed together do not spin in step; range is 0 to 179
        // degrees.
        int randomStart = Random.Range(0, 180);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, randomStart, transform.eulerAngles.z);	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 180 degrees per second about the Y axis, independent of frame rate.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + Time.deltaTime * 180, transform.eulerAngles.z);	
	}
}
