/*
 * Plays a timed sequence of camera shots with a dim fade between them. Each cameraSetup entry
 * pairs a 1-based camera number (x) with how many seconds that shot lasts (y). Start shows the
 * first entry; doSwitch then raises fadeIn, waits fadeSpeed seconds, switches camera, starts
 * fadeOut, and after the hold sets changeCam so Update starts the next doSwitch, until i reaches
 * the last entry.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cameraSwitch : MonoBehaviour {
	
	public GameObject[] cameras;
	public GUITexture fader;
	public float fadeSpeed = 1.0f;
	
	private int i = 0;
	public Vector2[] cameraSetup;
	private bool fadeIn = false;
	private bool fadeOut = true;
	private bool changeCam = false;
	
	//Set first camera active, change after a seconds.
	IEnumerator Start () {
	
		// Stops every animation so only the active camera's starts playing.
		for(int c=0;c<cameras.Length;c++)
		cameras[c].GetComponent<Animation>().Stop();

		fadeOut = true;
		cameras[0].GetComponent<Animation>().Play();
		setCamera(cameraSetup[i].x);
		yield return new WaitForSeconds(cameraSetup[i].y);
		if(i<cameraSetup.Length-1)
		{
		i++;
		StartCoroutine(doSwitch());
		}
	}
	
	void Update () {
	
	//Fade-to-black script.
	if(fadeIn == true)
	{
		Color fadeColor = fader.GetComponent<GUITexture>().color;
		// Alpha rises 0.5/fadeSpeed per second, so it reaches the 0.5 cap after fadeSpeed seconds,
		// the same wait doSwitch uses before cutting.
		fadeColor.a += Time.deltaTime/2/fadeSpeed;
		fader.GetComponent<GUITexture>().color = fadeColor;
		
		if(fader.GetComponent<GUITexture>().color.a > 0.5f)
		{
			fadeColor = fader.GetComponent<GUITexture>().color;
			fadeColor.a = 0.5f;
			fader.GetComponent<GUITexture>().color = fadeColor;
			fadeIn = false;
		}
	}
	
	//Fade-in script.
	if(fadeOut == true)
	{
		Color fadeColor = fader.GetComponent<GUITexture>().color;
		fadeColor.a -= Time.deltaTime/2/fadeSpeed;
		fader.GetComponent<GUITexture>().color = fadeColor;
		
		if(fader.GetComponent<GUITexture>().color.a <= 0)
		{
			fadeColor = fader.GetComponent<GUITexture>().color;
			fadeColor.a = 0;
			fader.GetComponent<GUITexture>().color = fadeColor;
			fadeOut = false;
		}
	}
	
	//Switch cameras script.
	if(changeCam == true)
	{
	changeCam = false;
	StartCoroutine(doSwitch());	
	}
	}
	
	//The detail of what happens when cameras are switched.
	IEnumerator doSwitch () {
		fadeIn = true;
		yield return new WaitForSeconds(fadeSpeed);
		
		setCamera(cameraSetup[i].x);
		fadeOut = true;
		yield return new WaitForSeconds(cameraSetup[i].y); //Length of camera view.
		if(i<cameraSetup.Length-1)
		{
		i++;
		changeCam = true;
		}
	}
	
	//Enable/Disable cameras at will.
	void setCamera (float cam) {
		// Compares against cam-1, so camera number 2 enables cameras[1] and plays its animation
		// while all others are disabled.
		for(int c=0;c<cameras.Length;c++)
		if(c != cam-1)
		cameras[c].GetComponent<Camera>().enabled = false;
		else
		{
		cameras[c].GetComponent<Camera>().enabled = true;
		cameras[c].GetComponent<Animation>().Play();
		}
	}
}
