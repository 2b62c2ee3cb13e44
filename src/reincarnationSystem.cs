using UnityEngine;

public class reincarnationSystem : MonoBehaviour {
	public GameObject player;
	public GameObject[] playerTypes;
	
	public bool test = false;
	public int testNum = 0;
	
	int saveNum = 0;
	
	
	// Use this for initialization
	void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
		// Each save slot has its own keys, built by appending saveNum.
		int reincarnationType = PlayerPrefs.GetInt("reincarnationType"+saveNum);
		float reincarnationX,reincarnationY;
		
		if(test == false){
			// Type 0 keeps the placed player; a missing key also reads as 0.
			if(reincarnationType != 0){//assumes that 0 is the default setting
				//set current position to that
			 	reincarnationX = PlayerPrefs.GetFloat("playerX"+saveNum);
				// A missing saved position reads as 0, 0.
				reincarnationY = PlayerPrefs.GetFloat("playerY"+saveNum);

				//set their saved position if there is one
				Destroy(player);//destroy original kitty object

				//make a new instance of the type that they turned into
				Instantiate(playerTypes[reincarnationType-1],new Vector3(reincarnationX, reincarnationY + 0.25f, 0.5f), Quaternion.Euler(0,0,0));
			}
		}
		else{
			// Test mode saves testNum and uses playerTypes[testNum-1], as a later load does.
			PlayerPrefs.SetInt("reincarnationType"+saveNum,testNum);
			reincarnationX = PlayerPrefs.GetFloat("playerX"+saveNum);
			reincarnationY = PlayerPrefs.GetFloat("playerY"+saveNum);

			Destroy(player);//destroy original kitty object

			//make a new instance of the type that they turned into
			Instantiate(playerTypes[testNum-1],new Vector3(reincarnationX, reincarnationY + 0.25f, 0.5f), Quaternion.Euler(0,0,0));
		}
	}
}
