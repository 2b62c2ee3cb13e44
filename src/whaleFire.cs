/*
 * Stages the whale fire sequence. The first Player- or invisible-tagged object to enter the
 * trigger becomes the target. lightFire then loops the fire textures, shows light and smoke,
 * shakes the camera and knocks the target up. After that it fades the screen, moves the target and
 * camera to the spray point, stores a value and spawns thrownHermit. The waits add up to 10.125
 * seconds, and target must be set before lightFire runs.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class whaleFire : MonoBehaviour {

	public Texture[] fireTextures;
	public GameObject fireLight;
	public GameObject smokeParticle;
	public GameObject sprayParticle;
	public GameObject thrownHermit;
	public GameObject teleportPoint;
	public GameObject whaleSmoke;
	
	private bool onFire = false;
	
	private float counter = 0.0F;
	private int i = 0;
	
	private GameObject target;
	
	private int saveNum = 0;

	// Use this for initialization
	public virtual void Start () {
	
		// The save slot index, appended to the PlayerPrefs key written in lightFire.
		saveNum = PlayerPrefs.GetInt("saveNum");
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		if(onFire == true){
	
			counter += Time.deltaTime * 6;
					
			if(counter > i && i < fireTextures.Length){
						
				GetComponent<Renderer>().material.mainTexture = fireTextures[i];
				i++;
			}
					
			if(i >= fireTextures.Length){
						
				counter = 0;
				i = 0;
						
			}
		}
	
	}
	
	public virtual IEnumerator lightFire(){
	
		onFire = true;
		fireLight.GetComponent<Light>().enabled = true;
		
		smokeParticle.GetComponent<ParticleSystem>().Play();
		whaleSmoke.GetComponent<ParticleSystem>().Play();
		
		yield return new WaitForSeconds(3);
		
		// Found by hierarchy path, as are the fader and Generators objects below.
		GameObject cam = GameObject.Find("001 - Camera/Gameplay Camera");
		cam.BroadcastMessage("startShaking", 4F, SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(3.55F);
		
		target.BroadcastMessage("knockbackUp", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.2F);
		
		GameObject fader = GameObject.Find("GUI/essenceFader");
		GameObject generator = GameObject.Find("Generators");
		
		fader.SendMessage("fastFadeIn", SendMessageOptions.DontRequireReceiver);
		generator.BroadcastMessage("wentOutdoors", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.375F);
				
		target.transform.position = sprayParticle.transform.position + new Vector3(0,2,0);
		target.BroadcastMessage("knockbackUp", SendMessageOptions.DontRequireReceiver);
		
		// Only x and y follow the target, so the camera keeps its depth.
		Vector3 camPos = cam.transform.position;
		camPos.x = target.transform.position.x;
		camPos.y = target.transform.position.y;
		cam.transform.position = camPos;
		
		fader.SendMessage("fastFadeOut", SendMessageOptions.DontRequireReceiver);
		
		PlayerPrefs.SetInt("matchesPickup" + saveNum, 2);
		
		yield return new WaitForSeconds(3);
		
		Instantiate(thrownHermit, sprayParticle.transform.position + new Vector3(0,2,0), Quaternion.Euler(0,0,0));
		
		sprayParticle.GetComponent<ParticleSystem>().Play();
		
	}
	
	public virtual void OnTriggerEnter(Collider other){
	
		if(other.tag == "Player" || other.tag == "invisible"){
		
			// Later entries never replace the first target.
			if(target == null){
			
				target = other.gameObject;
				
				print("whale fire got player as trigger");
			
			}
		
		}
	
	}
}
