/*
 * Shows a power icon that fades in to half alpha over about 1.5 seconds, holds for two seconds,
 * then slides toward the top-left of the screen while fading out, and finally destroys itself. It
 * is also destroyed on any frame where the game is paused (timeScale 0). updateIcon chooses the
 * texture by power index.
 */
using UnityEngine;
using System.Collections;

public class addPowerGUI : MonoBehaviour {

public Texture[] powerTextures;
private bool fadingIn = true;
private bool moveFade;
private float goTime;

public void Start () {
Color color = GetComponent<GUITexture>().color;
color.a = 0;
GetComponent<GUITexture>().color = color;
}

public void Update () {
Color color;
if(fadingIn) {
color = GetComponent<GUITexture>().color;
color.a += Time.deltaTime/3;
GetComponent<GUITexture>().color = color;
if(GetComponent<GUITexture>().color.a >= 0.5f) {
fadingIn = false;
StartCoroutine(setMoveFade());
}
}
if(moveFade) {
	goTime += Time.deltaTime/4;
	// The Lerp factor rises by a quarter per second from the current position, so the approach
	// speeds up and the icon arrives within four seconds.
	transform.position = Vector3.Lerp(transform.position, new Vector3(0.6f/10, 0.9f, 0), goTime);
	color = GetComponent<GUITexture>().color;
	color.a -= Time.deltaTime/3;
	GetComponent<GUITexture>().color = color;
	if(GetComponent<GUITexture>().color.a <= 0)
	Destroy(gameObject);
}
if(Time.timeScale == 0)
Destroy(gameObject);
}

public IEnumerator setMoveFade () {
	yield return new WaitForSeconds(2.0f);
	moveFade = true;
}

public void updateIcon(int powerType) {	//Moving down into corner after the fade in, displays the type
GetComponent<GUITexture>().texture = powerTextures[powerType];
}
}
