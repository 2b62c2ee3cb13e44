/*
 * Plays a one-time stand-up texture animation when a player first enters the trigger, then loops
 * an idle animation with a three-second pause between loops.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class elderAnimator : MonoBehaviour {

	public Texture[] stand;
	public Texture[] idle;
	
	public float frameRate = 8;
	
	private bool standUp = false;
	private bool isUp = false;
	
	private bool doingIdle = false;

	private int i;
	private float counter;
	
	public virtual void Start () {
		GetComponent<Renderer>().material.mainTexture = stand[0];
	}
	
	
	public virtual void Update(){
		
	///////////////////////////////////playing animations////////////////////////////////
	if (standUp) {
		// counter advances frameRate frames per second and frame i is shown once counter passes i,
		// so at frameRate 8 the frame at index 3 appears after about 0.375 s.
		counter += 1* Time.deltaTime * frameRate;
		
		if (counter <= i) {
			return;
		}
			
			GetComponent<Renderer>().material.mainTexture = stand[i];
			i++;
			
			if (i >= stand.Length) {
				standUp = false;
				doingIdle = true;
				i = 0;
				counter = 0;
			}
		}
		
		if (doingIdle) {
			counter += 1* Time.deltaTime * frameRate;
		
			if (counter <= i) {
				return;
			}
				
				GetComponent<Renderer>().material.mainTexture = idle[i];
				i++;
				
				if (i >= idle.Length) {
					doingIdle = false;
					
					// i and counter keep their end values until resetIdle zeroes them after the
					// pause.
					StartCoroutine(resetIdle());
				}
		}
	}
	
	
	public virtual IEnumerator resetIdle () {
		yield return new WaitForSeconds(3);
		doingIdle = true;
		counter = 0;
		i = 0;
	}
	
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" || other.tag == "invisible") {
			// isUp stays set, so the stand-up animation plays only once.
			if (!isUp) {
				standUp = true;
				isUp = true;
			}
		}
	}
}
