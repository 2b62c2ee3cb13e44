/*
 * An obelisk that, if the save slot holds a nonzero reincarnation type, runs a one-time activation
 * on player contact. The activation copies light karma into dark karma, clears the carnivore flag,
 * fades in the light and starts the particles. A second later it asks the GUI to run the return
 * fade. Every player contact also asks the player to save.
 */
using UnityEngine;
using System.Collections;

public class obeliskManager : MonoBehaviour {

public GameObject particleLight;

public GameObject particles;

private int type;

private bool activated;
private bool fadeLight;
private float goTime;
private int saveNum;

public void Start () {
	saveNum = PlayerPrefs.GetInt("saveNum");
	type = PlayerPrefs.GetInt("reincarnationType"+saveNum);
	particleLight.GetComponent<Light>().intensity = 0;
}

public void Update () {
	if(fadeLight) {
	goTime += Time.deltaTime;
	// goTime grows by deltaTime, so the light reaches full intensity one second after activation.
	particleLight.GetComponent<Light>().intensity = Mathf.Lerp(0, 1, goTime);
	}
}
	
public void OnTriggerEnter (Collider other) {
	if(other.tag == "Player" || other.tag == "invisible") {
	if(type != 0 && !activated) {
	activated = true;
	other.BroadcastMessage("stopAnimalPlayer", SendMessageOptions.DontRequireReceiver);
	StartCoroutine(doActivation());
	}
	other.BroadcastMessage("savePassiveGame", SendMessageOptions.DontRequireReceiver);
	}
}
	
public IEnumerator doActivation () {
	PlayerPrefs.SetFloat("darkKarma"+saveNum, PlayerPrefs.GetFloat("lightKarma"+saveNum));
	PlayerPrefs.SetInt("isCarnivore"+saveNum, 0);
	fadeLight = true;
	particles.BroadcastMessage("startParticle", SendMessageOptions.DontRequireReceiver);
	
	yield return new WaitForSeconds(1.0f);
	
	GameObject fader = GameObject.Find("GUI");
	fader.BroadcastMessage("deerReturnFade", SendMessageOptions.DontRequireReceiver);
}
}
