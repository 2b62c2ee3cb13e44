/*
 * Cycles an object's material alpha. It is hidden at start; after startDelay it fades up to 0.5,
 * stays for timeOnScreen, fades to 0, then waits timeOffScreen and repeats. When canLoop is false,
 * the object is destroyed after its first fade-out instead. The fadeIn and fadeOut flags drive
 * Update, and the two coroutines set them after their waits.
 */
using UnityEngine;
using System.Collections;

public class objectFader : MonoBehaviour {
	public float timeOnScreen = 4f;
	public float timeOffScreen = 4f;
	public float startDelay;
	public float fadeTime = 2f;
	
	public bool canLoop = true;
	
	private bool fadeIn = false;
	private bool fadeOut = false;

	IEnumerator Start () {
		//first hides it
		// Alpha goes to zero before the delay, so the object stays hidden until startDelay has
		// passed.
		var tempColor = GetComponent<Renderer>().material.color;
		tempColor.a = 0f;
		GetComponent<Renderer>().material.color = tempColor;
		
		//then shows it
		yield return new WaitForSeconds(startDelay);
		fadeIn = true;
	}
	
	void Update () {
		if(fadeIn == true){
			// Alpha changes by deltaTime/fadeTime per frame, so with fadeTime 2 rising from 0 to
			// 0.5 takes 1 s.
			var alpha = GetComponent<Renderer>().material.color.a + Time.deltaTime/fadeTime;
			var tempColor = GetComponent<Renderer>().material.color;
			tempColor.a = alpha;
			GetComponent<Renderer>().material.color = tempColor;
			if(GetComponent<Renderer>().material.color.a >= 0.5f){
				fadeIn = false;
				StartCoroutine(doFadeOut());
			}
		}
		if(fadeOut == true){
			var alphaOut = GetComponent<Renderer>().material.color.a - Time.deltaTime/fadeTime;
			var tempColorOut = GetComponent<Renderer>().material.color;
			tempColorOut.a = alphaOut;
			GetComponent<Renderer>().material.color = tempColorOut;
			if(GetComponent<Renderer>().material.color.a <= 0){
				fadeOut = false;
				// A looping object waits timeOffScreen before doFadeIn raises fadeIn again.
				if(canLoop == true){
					StartCoroutine(doFadeIn());
				} else {
					Destroy(gameObject);
				}
			}
		}
	}
	IEnumerator doFadeOut(){
		yield return new WaitForSeconds(timeOnScreen);
		fadeOut = true;
	}
	IEnumerator doFadeIn(){
		yield return new WaitForSeconds(timeOffScreen);
		fadeIn = true;
	}
}
