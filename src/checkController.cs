using UnityEngine;

public class checkController : MonoBehaviour {
	int usingController;
	// Use this for initialization
	void Start () {
		// The setting is read here, and kept in step with each switch below.
		usingController = PlayerPrefs.GetInt("usingController");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButtonUp("key1left") || Input.GetButtonUp("key1right")){
			if(usingController == 1){
				PlayerPrefs.SetInt("usingController",0);
				usingController = 0;
			}
		}
		// A dead zone of 0.25 keeps stick drift from switching to controller mode.
		if(Input.GetAxis("p1horizontal") > 0.25f || Input.GetAxis("p1horizontal") < -0.25f){
			if(usingController == 0){
				PlayerPrefs.SetInt("usingController",1);
				usingController = 1;
			}
		}
	}
}
