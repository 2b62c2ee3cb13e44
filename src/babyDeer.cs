using UnityEngine;

/// <summary>
/// The baby deer that heart spawns. It keeps the id of the block it was born on, and when the
/// parent dies playerHealth sends setBlock, so the next load starts the player at the baby.
/// </summary>
[System.Serializable]
public class babyDeer : MonoBehaviour {
	
	private int blockId;
	private int saveNum;
	
	public virtual void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
	}
	
	public virtual void receiveId (int theId) {
		blockId = theId;
	}
	
	public virtual void setBlock () {
		PlayerPrefs.SetFloat("playerX" + saveNum, transform.position.x);
		PlayerPrefs.SetFloat("playerY" + saveNum, transform.position.y);
		// Zero means no block id was received, as in heart, so the player's block is kept.
		if(blockId != 0)
			PlayerPrefs.SetInt("playerBlock" + saveNum, blockId);
	}
}
