/*
 * Runs a toggled light that is turned on by usedLight and off by stopLight, both callable as
 * network RPCs. While on, Update plays the flare sound about once a second and broadcasts doEnergy
 * with 2 to the grandparent object. The trigger collider scares enemies that enter it and
 * activates objects named SmartTrigger. Update also fades the audio volume toward the target set
 * by the last on or off call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using OuyaSDK;

[Serializable]
public class antlerLight : MonoBehaviour {
	public GameObject flare;

	public AudioClip flareSound;

	public GameObject lightParticles;

	private bool isOn;

	/// <summary>
	/// Starting at .9 makes the first sound play about 0.1 s after the light turns on; stopLight
	/// restores this value.
	/// </summary>
	private float soundCounter = .9f;

	private float oldVolume;

	private float newVolume;

	private float goTime;

	private int lightPower;

	private int saveNum;

	/// <summary>
	/// Enemies now scared, kept so stopLight can end their scare, since a disabled collider sends
	/// them no exit.
	/// </summary>
	private List<Collider> scaredEnemies = new List<Collider>();

	public virtual void  Start (){
		saveNum = PlayerPrefs.GetInt("saveNum");
		addPower();
	}

	public virtual void  Update (){
		if(isOn){
			soundCounter += Time.deltaTime;

			if(soundCounter > 1){
				GetComponent<AudioSource>().PlayOneShot(flareSound);
				soundCounter = 0;

				// When networked, only the owning copy broadcasts, so the message is sent once
				// rather than by every peer.
				if(Network.isServer || Network.isClient){
					if(GetComponent<NetworkView>().isMine){
						transform.parent.transform.parent.BroadcastMessage("doEnergy", 2f, SendMessageOptions.DontRequireReceiver);
					}
				}else{
					transform.parent.transform.parent.BroadcastMessage("doEnergy", 2f, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		// This is checked every frame, so while the saved energy for this slot is 2 or below,
		// stopLight runs each frame even if the light is already off.
		if(((Input.GetKeyUp("left shift") && isOn) || Input.GetButtonUp("p1power") || PlayerPrefs.GetFloat("energy" + saveNum) <= 2)){
			if(Network.isServer || Network.isClient){
				GetComponent<NetworkView>().RPC("stopLight", RPCMode.All);
			}else{
				stopLight();
			}
		}
		if(OuyaInput.GetButtonUp(0, 97)){
			stopLight();
		}

		// goTime reaches 1 after 1.5 s, and Lerp clamps past 1; at 0.75 s the volume sits halfway
		// between oldVolume and newVolume.
		goTime += Time.deltaTime / 1.5f;
		GetComponent<AudioSource>().volume = Mathf.Lerp(oldVolume, newVolume, goTime);
	}

	public virtual void  mobilePowerButtonUp (){
		if(isOn){
			stopLight();
		}
	}

	public virtual void  OnTriggerEnter ( Collider other  ){
		if(other.tag == "Enemy" && isOn){
			other.BroadcastMessage("scaredAway", SendMessageOptions.DontRequireReceiver);
			scaredEnemies.Add(other);
		}
	}

	public virtual void  OnTriggerStay ( Collider other  ){
		if(isOn && other.name == "SmartTrigger"){
			other.SendMessage("activateByLight", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void  OnTriggerExit ( Collider other  ){
		if(other.tag == "Enemy" && isOn){
			other.BroadcastMessage("scaredEnd", SendMessageOptions.DontRequireReceiver);
			scaredEnemies.Remove(other);
		}
	}

	public virtual void  addPower (){
		lightPower = PlayerPrefs.GetInt("lightPower" + saveNum);
	}

	/**
	 * NETWORK STUFF
	 */
	[RPC]
	public virtual void  usedLight (){
		
		
		isOn = true;

		// Fading from the current volume avoids a jump if an earlier fade was still running.
		oldVolume = GetComponent<AudioSource>().volume;
		newVolume = .9f;
		goTime = 0;
		
		lightParticles.GetComponent<ParticleSystem>().Play();
		
		GetComponent<Collider>().enabled = true;
		
		BroadcastMessage("turnOnFlare", SendMessageOptions.DontRequireReceiver);
	}

	[RPC]
	public virtual void  stopLight (){
		soundCounter = .9f;
		isOn = false;

		oldVolume = GetComponent<AudioSource>().volume;
		newVolume = 0;
		goTime = 0;
		
		// Disabling the collider stops trigger messages while the light is off. The enemies still
		// in the light get no exit, so they are let go here.
		GetComponent<Collider>().enabled = false;
		foreach(Collider enemy in scaredEnemies){
			if(enemy != null){
				enemy.BroadcastMessage("scaredEnd", SendMessageOptions.DontRequireReceiver);
			}
		}
		scaredEnemies.Clear();

		BroadcastMessage("turnOffFlare", SendMessageOptions.DontRequireReceiver);
		lightParticles.GetComponent<ParticleSystem>().Stop();
	}
}
