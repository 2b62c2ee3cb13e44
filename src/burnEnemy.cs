/*
 * Once per accumulated second, sends hitWithFire and gotHit(1) up the hierarchy; after the fourth
 * tick, destroys the object it sits on.
 */
using UnityEngine;

[System.Serializable]
public class burnEnemy : MonoBehaviour {
	
	private float counter;
	private int burnTimes;
	
	public void Update () {
		
		counter += Time.deltaTime;
		
		if (counter > 1) {
			
			SendMessageUpwards("hitWithFire",SendMessageOptions.DontRequireReceiver);
			SendMessageUpwards("gotHit",1,SendMessageOptions.DontRequireReceiver);
			counter = 0;
			burnTimes++;
		}
		
		if (burnTimes >= 4) {
			Destroy(gameObject);
		}
		
		
	}
	

}
