/*
 * Spawns the animal prefab, unrotated, at this object's position 0.6 seconds after start.
 */
using UnityEngine;
using System.Collections;

public class spawnAnimal : MonoBehaviour {

	public GameObject		animal;

	public IEnumerator Start () {
		yield return new WaitForSeconds(0.6f);
		Instantiate(animal, transform.position, Quaternion.Euler(0, 0, 0));


	}

}
