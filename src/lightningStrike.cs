/*
 * A lightning bolt that shakes the gameplay camera and deals 5 damage to anything entering its
 * trigger in the first quarter second. It fades its light and material, and destroys itself eight
 * seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class lightningStrike : MonoBehaviour {

	public Light			lightningLight;
	private GameObject		cam;

	public IEnumerator Start () {
		cam = GameObject.Find("001 - Camera/Gameplay Camera");
		cam.BroadcastMessage("startShaking", 0.5f, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.25f);
		GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(7.75f);
		Destroy (gameObject);

	}
	public void Update () {
		lightningLight.intensity -= Time.deltaTime * 8;
		// Alpha falls by 8/2.5 = 3.2 per second, so starting from 1 the material is transparent
		// after about 0.31 seconds.
		float fade = GetComponent<Renderer>().material.color.a - Time.deltaTime/2.5f*8;
		Color tempColor = GetComponent<Renderer>().material.color;
		tempColor.a = fade;
		GetComponent<Renderer>().material.color = tempColor;
	}

	public void OnTriggerEnter (Collider other) {
		other.BroadcastMessage("gotHit", 5, SendMessageOptions.DontRequireReceiver);
	}
}
