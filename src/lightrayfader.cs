/*
 * Fades a light ray and its light in over 3 s, holds 4 s, fades out over 3 s and destroys it,
 * playing lifeSound once at start.
 */
using UnityEngine;
using System.Collections;

public class lightrayfader : MonoBehaviour {
	public AudioClip lifeSound;
	
	public Light rayLight;
	
	private bool fadeIn = true;
	private bool fadeOut = false;
	
	private float alphaCounter = 0.0f;
	
	void Start(){
		if(lifeSound != null){
			GetComponent<AudioSource>().PlayOneShot(lifeSound);
		}
		rayLight.GetComponent<Light>().intensity = 0;
		// Only the alpha of _TintColor changes; the RGB stays fixed.
		GetComponent<Renderer>().material.SetColor("_TintColor", new Vector4(0.016f,0.016f,0.008f,0f));
	}
	
	void Update(){
		if(fadeIn == true){
			// alphaCounter gains deltaTime/6, reaching 0.5 after 3 s; intensity is four times it,
			// peaking at 2.
			alphaCounter += Time.deltaTime/6;
			rayLight.GetComponent<Light>().intensity = alphaCounter*4;
			GetComponent<Renderer>().material.SetColor("_TintColor", new Vector4(0.016f,0.016f,0.008f,alphaCounter));
			if(alphaCounter >= 0.5f){
				fadeIn = false;
				StartCoroutine(waitForFade());
			}
		}
		if(fadeOut == true){
			alphaCounter -= Time.deltaTime/6;
			rayLight.GetComponent<Light>().intensity = alphaCounter*4;
			GetComponent<Renderer>().material.SetColor("_TintColor", new Vector4(0.016f,0.016f,0.008f,alphaCounter));
			// The fade-out ends once alpha reaches or passes 0.
			if(alphaCounter <= 0){
				fadeOut = false;
				Destroy(gameObject);
			}
		}
	}
	IEnumerator waitForFade(){
		yield return new WaitForSeconds(4);
		fadeOut = true;
	}
}
