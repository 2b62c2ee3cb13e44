/*
 * Shows the relics on an altar for the current save slot and reveals newly collected ones when the
 * player walks in. Progress is kept in two per-slot PlayerPrefs counters: relicStage counts
 * collected relics and altarStage counts those already shown. Start therefore shows the first
 * altarStage relics, and entering the trigger plays the missing ones in turn. Each entry also asks
 * the player and the main terrain to save. After the sixth relic is shown, the GUI is told to
 * start the ending fade.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class altarManager : MonoBehaviour {
	
	public GameObject[] 	relics;
	public AudioClip[]	sounds;
	public GameObject	particles;
	
	private int altarStage, relicStage;
	private bool revealing;
	
	private int saveNum;
	
	public virtual void Start () {
		
		saveNum = PlayerPrefs.GetInt("saveNum");
		particles.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		
		altarStage = PlayerPrefs.GetInt("altarStage"+saveNum);
		relicStage = PlayerPrefs.GetInt("relicStage"+saveNum);
		
		// All relics start hidden; relicsOnStart then shows only the ones placed on an earlier
		// visit.
		for(int i = 0; i < relics.Length; i++) {
			relics[i].GetComponent<Renderer>().enabled = false;
		}
		
		relicsOnStart();
		
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		
		if(other.tag=="Player" || other.tag=="invisible") {
			
			altarStage = PlayerPrefs.GetInt("altarStage"+saveNum);
			relicStage = PlayerPrefs.GetInt("relicStage"+saveNum);
			
			// Only newly collected relics are revealed, from index altarStage up to relicStage
			// minus one.
			// A reveal still running is not started again on a re-entry.
			if(altarStage<relicStage && !revealing) {
				revealing = true;
				StartCoroutine(updateRelics());
			}
			
			// Saving happens on every entry, whether or not any relic is revealed.
			other.BroadcastMessage("savePassiveGame", SendMessageOptions.DontRequireReceiver);
			GameObject terrain = GameObject.Find("Generators/MainTerrain");
			terrain.BroadcastMessage("saveTerrainData", true, SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	public virtual IEnumerator updateRelics() {
		
		particles.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.6f);
		
		// Each relic takes 0.8 seconds after a 1.6-second particle lead. For example, altarStage 2
		// and relicStage 4 shows relics[2] and then relics[3] and finishes after 3.2 seconds, so
		// sounds and relics need at least relicStage entries.
		for(int i = altarStage; i < relicStage; i++) {
			yield return new WaitForSeconds(0.3f);
			GetComponent<AudioSource>().PlayOneShot(sounds[i]);
			
			yield return new WaitForSeconds(0.1f);
			relics[i].GetComponent<Renderer>().enabled = true;
			yield return new WaitForSeconds(0.4f);
		}
		
		particles.BroadcastMessage("stopParticle", SendMessageOptions.DontRequireReceiver);
		
		// The stage is written only after all reveals, so if the scene unloads mid-reveal the
		// unfinished relics stay hidden and replay on the next entry.
		PlayerPrefs.SetInt("altarStage"+saveNum, relicStage);
		revealing = false;
		
		if(relicStage==6) {
			StartCoroutine(doEndGame());
		}
	}
	
	public virtual void relicsOnStart() {
		for(int i = 0; i < altarStage; i++) {
			relics[i].GetComponent<Renderer>().enabled = true;
		}
	}
	
	public virtual IEnumerator doEndGame() {
	
		GameObject gameGUI = GameObject.Find("GUI");
		
		yield return new WaitForSeconds(0.6f);
		
		gameGUI.BroadcastMessage("doEndFade", SendMessageOptions.DontRequireReceiver);
		
	}
	
}
