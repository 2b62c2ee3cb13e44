/*
 * Bobs the object up and down around its starting local height with a sine wave.
 */
using System;
using UnityEngine;

[Serializable]
public class sinWave : MonoBehaviour {

	public float speed = 8.0f;
	public float distance = 6.0f;
	public bool invert = false;
	
	private float origY;
	
	public void Start () {
		origY = transform.localPosition.y;
	}
	
	public void Update () {
		if(invert == false){
			Vector3 position = transform.localPosition;
			// The offset swings between plus and minus 1/distance, so the default 6 gives about
			// ±0.17, with a period of 2π/speed, about 0.79 s at speed 8.
			position.y = origY + Mathf.Sin(speed * Time.time)/distance;
			transform.localPosition = position;
		}
		else{
			Vector3 position = transform.localPosition;
			// Negating the phase mirrors the motion, so an inverted object rises while a normal
			// one sinks.
			position.y = origY + Mathf.Sin(-speed * Time.time)/distance;
			transform.localPosition = position;
		}
	}
}
