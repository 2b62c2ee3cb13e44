/*
 * Spawns a deer 20 units to the right of and 4 units above this object, then sends it goLeft a
 * quarter second later.
 */
using UnityEngine;
using System.Collections;

public class spawnDeer : MonoBehaviour {

	public GameObject		deer;

	public IEnumerator Start () {
		GameObject spawnedDeer = Instantiate (deer, transform.position + new Vector3(20,4,0), Quaternion.Euler(0, 0, 0)) as GameObject;
		yield return new WaitForSeconds(0.25f);
		spawnedDeer.BroadcastMessage("goLeft", SendMessageOptions.DontRequireReceiver);
	}
}
