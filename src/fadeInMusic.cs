using UnityEngine;

public class fadeInMusic : MonoBehaviour {
	public float fadeTime = 2f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reaches full volume in fadeTime seconds from silence; fadeTime must be non-zero.
		GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume + Time.deltaTime/fadeTime;
		if(GetComponent<AudioSource>().volume >= 1){
			GetComponent<AudioSource>().volume = 1;
			// Disabling stops further updates once volume is clamped to 1.
			enabled = false;
		}
	}
}
