/*
 * Counts down one call per entry in objects and, once the count is used up, stores a finished flag
 * for the current save slot and removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class skunkManager : MonoBehaviour {

	private int amount;
	public GameObject[] objects;
	private int saveNum;
	public String finishString;

 public void Start () {
   // get the length
	saveNum = PlayerPrefs.GetInt("saveNum");
   	amount = objects.Length;
 }

 // removeObject is called from skunk
 public void removeObject() {
	amount --;
	// With three objects the third call fires this; an empty array fires on the first call, since
	// the count drops to -1.
	if(amount <= 0){
		PlayerPrefs.SetInt(finishString + saveNum, 1);
		Destroy(gameObject);
	}
 }
}
