/*
 * Ends a cutscene by fading the GUITexture in and loading the scene named loadScene once its alpha
 * passes 0.75. The fade starts after delay seconds, or sooner if jump, space or the left mouse
 * button is pressed.
 */
using UnityEngine;
using System.Collections;

public class cutsceneEnd : MonoBehaviour {
	
	public float delay = 40;
	
	public string loadScene;
	
	private bool canFade;
	
	public IEnumerator Start ()
	{
		Screen.sleepTimeout = 0;
		// Keeps the device screen from dimming while the cutscene plays.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		yield return new WaitForSeconds (delay);
		canFade = true;
	}
	
	public void Update ()
	{
		if (canFade)
		{
			// Alpha rises 0.25 per second, so a fade from 0 passes 0.75 after about 3 seconds.
			float nextAlpha = GetComponent<GUITexture>().color.a + Time.deltaTime / 4;
			Color nextColor = GetComponent<GUITexture>().color;
			nextColor.a = nextAlpha;
			GetComponent<GUITexture>().color = nextColor;
			
			if (GetComponent<GUITexture>().color.a > 0.75f)
			{
				// Clearing canFade first means loadLevel is called once per fade.
				canFade = false;
				
				loadLevel();
			}
		}
		
		if (Input.GetButtonDown("p1jump") || Input.GetKeyDown("space") || Input.GetMouseButtonDown(0))
		{
			canFade = true;
		}
	}
	
	public void loadLevel ()
	{
		Application.LoadLevel(loadScene);
	}
}
