/*
 * Keeps a GUITexture button dim by fading its alpha down to minimum at one unit per second, while
 * the doFlash and doTextureFlash coroutines pulse it bright by setting alpha to 0.75, which Update
 * then fades back.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class buttonFader : MonoBehaviour {
	public float minimum = 0.075f;
	public float maximum = 0.25f;
	public bool skillButton;
	
	public Texture tutTexture;

	public virtual void Start ()
	{
		// Skill buttons hide themselves unless the stored buttonSet value is non-zero.
		if(skillButton && PlayerPrefs.GetInt("buttonSet") == 0)
			gameObject.SetActive(false);
	}

	public virtual void Update ()
	{
		//check it above min
		if(GetComponent<GUITexture>().color.a > minimum) {
			//fade out
			var fadeStep2 = GetComponent<GUITexture>().color.a - Time.deltaTime;
			var colorChange = GetComponent<GUITexture>().color;
			colorChange.a = fadeStep2;
			GetComponent<GUITexture>().color = colorChange;
			
			//check it below min
			if(GetComponent<GUITexture>().color.a < minimum) {
				var colorMin = GetComponent<GUITexture>().color;
				colorMin.a = minimum;
				GetComponent<GUITexture>().color = colorMin;
			}
		}
	}
	
	public virtual IEnumerator doFlash ()
	{
		
		yield return new WaitForSeconds(1);//give a bit to see 
		
		// Eight pulses half a second apart; each fall from 0.75 to 0.075 takes about 0.68 s, so
		// the next pulse lands mid-fade.
		for(var i = 0; i < 8; i++) {
			//jog on
			var jogOn = GetComponent<GUITexture>().color;
			jogOn.a = 0.75f;
			GetComponent<GUITexture>().color = jogOn;
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public virtual IEnumerator doTextureFlash ()
	{
		// The tutorial texture shows for the whole run, about 5 s (1 s wait plus eight 0.5 s
		// pulses), then is cleared.
		GetComponent<GUITexture>().texture = tutTexture;
		
		yield return new WaitForSeconds(1);//give a bit to see
		
		for(var i = 0; i < 8; i++) {
			//jog on
			var jogOn = GetComponent<GUITexture>().color;
			jogOn.a = 0.75f;
			GetComponent<GUITexture>().color = jogOn;
			
			yield return new WaitForSeconds(0.5f);
		}
		
		GetComponent<GUITexture>().texture = null;
	}
}
