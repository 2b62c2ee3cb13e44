/*
 * While shaking is on, jitters this object's local position by one random step per interval.
 * startShaking turns shaking on for a set time; stopShaking ends it and returns the object to the
 * local origin.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class camerashake : MonoBehaviour {
	
	public float	intensity = 0.03f, speed = 0.05f;
	public bool		shakeX = true, shakeY = true;

	// Private Variables
	private float counter = 0;
	private bool isShaking = false;

	public virtual void Start () {
	
		
	
	}
	
	public virtual void Update () {
		
		if (isShaking) {
			
			counter += Time.deltaTime;
			
			// speed is the interval in seconds between steps: at 0.05, each axis moves by up to
			// intensity about every 0.05 seconds.
			if (counter > speed) {

			if(shakeX == true) {
				// Each offset is added to the current position, so the offsets build up step by
				// step.
				float xShake = transform.localPosition.x + Random.Range(-intensity,intensity); 
				Vector3 posShake = transform.localPosition;
				posShake.x = xShake;
				transform.localPosition = posShake;
			}
			if(shakeY == true) {
				float yShake = transform.localPosition.y + Random.Range(-intensity,intensity); 
				Vector3 posShake = transform.localPosition;
				posShake.y = yShake;
				transform.localPosition = posShake;
			}
			counter = 0;
			
			}
		}
	}
	
	[RPC]
	public virtual IEnumerator startShaking(float shakeTime) {
		
		isShaking = true;
		
		yield return new WaitForSeconds(shakeTime);
		
		// The timed end keeps the accumulated offset; only stopShaking resets the position.
		isShaking = false;
	}
	
	[RPC]
	public virtual void stopShaking() {
		isShaking = false;
		transform.localPosition = new Vector3(0,0,0);
	}

}
