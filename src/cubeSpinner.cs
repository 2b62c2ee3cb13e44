/*
 * Spins the object around y and z from a random start angle, at random rates of 80 to 120 and 40
 * to 80 degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class cubeSpinner : MonoBehaviour {
	
	private float ySpeed, zSpeed;
	
	public virtual void Start () {
		
		transform.eulerAngles = new Vector3(0,Random.Range(-180,0),Random.Range(-180,0));
		ySpeed = Random.Range(80f,120f);
		zSpeed = Random.Range(40f,80f);
	}
	
	public virtual void Update () {
	
		transform.eulerAngles = transform.eulerAngles + new Vector3(0, ySpeed*Time.deltaTime, zSpeed*Time.deltaTime);
	
	}
}
