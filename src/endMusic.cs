using UnityEngine;

public class endMusic : MonoBehaviour {
	bool fadeVolume = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeVolume){
			// Drops a quarter of the volume per second, so full volume fades out in 4 seconds.
			GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume - Time.deltaTime/4;
			if(GetComponent<AudioSource>().volume <= 0){
				Destroy(gameObject);	
			}
		}
	}
	
	public void stopMusic(){
		fadeVolume = true;
	}
}
