using UnityEngine;

public class fadeThenLoad : MonoBehaviour {
	bool fadeIn = false;
	string levelForLoad;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeIn){
			Color tempColor = GetComponent<GUITexture>().color;
			// Alpha rises by a third per second, so from 0 it takes about 1.8 seconds to reach
			// 0.6.
			tempColor.a += Time.deltaTime/3;
			GetComponent<GUITexture>().color = tempColor;
			//when it  amostreally black
			if(GetComponent<GUITexture>().color.a >= 0.6f){
				// Loads the level from levelForLoad, set only by fadeToLoad.
				Application.LoadLevel(levelForLoad);
			}
		}
	}
	
	public void fadeToLoad(string level){
		levelForLoad = level;
		fadeIn = true;
	}
}
