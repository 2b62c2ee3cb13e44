/*
 * Deals one point of damage to enemies in its trigger at most once a second and moves the hail hit
 * effect sideways every 0.05 seconds. After ten seconds it stops its particles and destroys itself
 * two seconds later.
 */
using UnityEngine;
using System.Collections;

public class hailStorm : MonoBehaviour {

	public GameObject		hailHit;
	private float			counter;
	private	float			damageCounter;
	private	bool			canHail = true;
	private	float			hitCounter;

	public void Start () {
	}

	public void Update () {
		damageCounter += Time.deltaTime;
		counter += Time.deltaTime;
		// canHail keeps the coroutine from starting again on every frame after ten seconds.
		if(counter >= 10 && canHail == true) {
			StartCoroutine(setForDestroy());
		}
		hitCounter += Time.deltaTime;
		if(hitCounter > 0.05f) {
			Vector3 mPos = hailHit.transform.localPosition;
				mPos.x = Random.Range(-9f, 9f);
			hailHit.transform.localPosition = mPos;
			hitCounter = 0;
		}
	}
	public void OnTriggerStay (Collider other) {
		// One shared timer limits the damage to one hit per second in total, not one per enemy.
		if(other.tag == "Enemy" && damageCounter > 1) {
			damageCounter = 0;
			other.BroadcastMessage("gotHit", 1, SendMessageOptions.DontRequireReceiver);
		}
	}

	public IEnumerator setForDestroy() {
		canHail = false;
		GetComponent<Collider>().enabled = false;
		GetComponent<ParticleSystem>().Stop();
		yield return new WaitForSeconds(2);
		Destroy (gameObject);

	}
}
