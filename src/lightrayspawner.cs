/*
 * Spawns the lightray prefab here, rotated -90 on x, 1.5 s after Start or 2.5 s after fakeDeath
 * starts.
 */
using UnityEngine;
using System.Collections;

public class lightrayspawner : MonoBehaviour {
	public GameObject lightray;
	
	IEnumerator Start () {
		yield return new WaitForSeconds(1.5f);
		Instantiate(lightray,transform.position,Quaternion.Euler(-90,0,0));
	}
	IEnumerator fakeDeath(){
		yield return new WaitForSeconds(2.5f);
		Instantiate(lightray,transform.position,Quaternion.Euler(-90,0,0));
	}
}
