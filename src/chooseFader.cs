/*
 * After a choice, fades the screen overlay up and then loads the matching scene: mainLevel for
 * deer, endgrave for human.
 */
using UnityEngine;

[System.Serializable]
public class chooseFader : MonoBehaviour {
	
	private bool choseDeer=false, choseHuman=false;
	private bool fade;
	private int saveNum;
	
	public virtual void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if(fade) {
			
			// Alpha rises by 0.2 per second, so from 0 it reaches the 0.5 threshold after 2.5
			// seconds. Clearing fade makes the scene load only once.
			float alpha = GetComponent<GUITexture>().color.a + Time.deltaTime / 5;
			Color fadeColor = GetComponent<GUITexture>().color;
			fadeColor.a = alpha;
			GetComponent<GUITexture>().color = fadeColor;
			if(GetComponent<GUITexture>().color.a >= 0.5f) {
				fade = false;
				if(choseDeer) {
					Application.LoadLevel("mainLevel");
				}
				if (choseHuman) {
					Application.LoadLevel("endgrave");
				}
			}
		}
		
	}
	
	public virtual void loadDeer() {
		choseDeer = true;
		fade = true;

	}
	
	public virtual void loadHuman() {
		PlayerPrefs.SetInt("choseHuman"+saveNum, 1);
		choseHuman = true;
		fade = true;
	}
	
}
