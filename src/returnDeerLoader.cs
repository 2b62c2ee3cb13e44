/*
 * Clears the reincarnation type for the current save slot and then loads mainLevel.
 */
using UnityEngine;

public class returnDeerLoader : MonoBehaviour {

private int saveNum;

// Use this for initialization
public void Start () {
	saveNum = PlayerPrefs.GetInt("saveNum");
	
	PlayerPrefs.SetInt("reincarnationType"+saveNum, 0);
	Application.LoadLevel("mainLevel");
}
}
