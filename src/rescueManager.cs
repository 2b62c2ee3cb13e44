using System;
using UnityEngine;

[Serializable]
public class rescueManager : MonoBehaviour {

	private int saveNum;

 public void Start () {
   saveNum = PlayerPrefs.GetInt("saveNum");
 }

 // so you when you get the deers, it will give you the check mark
 public void OnTriggerEnter(Collider other){
	if(other.name == "DeerFriendly(Clone)"){
		print("deers were rescued");

		// Stored per save slot, so each slot keeps its own deer rescue flag; the value 1 marks it
		// done.
		PlayerPrefs.SetInt("rescueDeer" + saveNum, 1);
	}
 }
}
