/*
 * Fades a GUITexture overlay from half alpha to clear over 2.5 s, then, after delayTime or on a
 * jump, click, space or OUYA O press, fades it back to half over 2.5 s and loads loadLevel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class deerGodFader : MonoBehaviour {
	public float delayTime = 2;
	public string loadLevel = "mainLevel";

	private bool fadeIn = true;
	private bool fadeOut;

	public virtual void Start ()
	{
		// Restores normal time speed, since these fades and WaitForSeconds run on scaled time.
		Time.timeScale = 1.0f;
		
		var colorChange = GetComponent<GUITexture>().color;
		colorChange.a = 0.5f;
		GetComponent<GUITexture>().color = colorChange;
	}

	public virtual void Update ()
	{
		if(fadeIn) {
			var fadeStep = GetComponent<GUITexture>().color.a - Time.deltaTime / 5;
			var colorChange = GetComponent<GUITexture>().color;
			colorChange.a = fadeStep;
			GetComponent<GUITexture>().color = colorChange;
			if(GetComponent<GUITexture>().color.a <= 0) {
				fadeIn = false;
				StartCoroutine(doFadeOut());
			}
		} else {
			
			//get input
			if(Input.GetButtonDown("p1jump") || Input.GetMouseButtonDown(0) || Input.GetKeyDown("space")) {
				if(loadLevel != string.Empty) {
					fadeIn = false;
					fadeOut = true;
				}
			}
		}
		
		if(fadeOut) {
			var fadeStep = GetComponent<GUITexture>().color.a + Time.deltaTime / 5;
			var colorChange = GetComponent<GUITexture>().color;
			colorChange.a = fadeStep;
			GetComponent<GUITexture>().color = colorChange;
			if(GetComponent<GUITexture>().color.a >= 0.5f) {
				fadeOut = false;
				if(loadLevel != string.Empty)
					Application.LoadLevel(loadLevel);
			}
		}
		
		// Checked every frame, so this button can start the fade out even during the fade in; the
		// level still loads only when loadLevel is set.
		if(OuyaSDK.OuyaInput.GetButtonDown(0, (int)OuyaSDK.KeyEnum.BUTTON_O)) {
			fadeIn = false;
			fadeOut = true;
		}
	}
	
	//wait for delay before fade out
	public virtual IEnumerator doFadeOut ()
	{
		yield return new WaitForSeconds(delayTime);
		
		if(loadLevel != string.Empty)
			fadeOut = true;
	}
}
