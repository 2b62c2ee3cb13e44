using UnityEngine;

/// <summary>
/// Sits on the root of each terrain block and keeps the id that mainTerrain gives it through
/// receiveId; the level's three opening blocks have theirs, 0 to 2, set here. The player standing
/// on the block (playerLocation) makes it the slot's "playerBlock" and has the generator check the
/// block after it, which is spawned or loaded, and load the one before it. heart asks for the id
/// with returnId, and repositionPlayer asks for the position of the block that matches with
/// returnMatchId.
/// </summary>
[System.Serializable]
public class blockId : MonoBehaviour {
	
	public int id;
	private int saveNum;

	public virtual void Start () {
		saveNum = PlayerPrefs.GetInt("saveNum");
	}
	
	public virtual void receiveId (int theId) {
		id = theId;
	}
	
	public virtual void checkId () {
		checkNetworkId(false);
	}
	
	// A client's player has the server's copy of this block do the check.
	public virtual void checkClientId () {
		GetComponent<NetworkView>().RPC("checkNetworkId", RPCMode.Server, true);
	}
	
	[RPC]
	public virtual void checkNetworkId (bool fromClient) {
		if (!fromClient)
			PlayerPrefs.SetInt("playerBlock" + saveNum, id);
		GameObject generator = GameObject.Find("Generators/MainTerrain");
		if (generator != null) {
			generator.SendMessage("checkBlock", id + 1);
			generator.SendMessage("checkPreviousBlock", id - 1);
		}
	}
	
	public virtual void returnId (GameObject asker) {
		asker.SendMessage("receiveId", id, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void returnMatchId (int matchId) {
		if (matchId == id)
			GameObject.Find("Generators/MainTerrain").SendMessage("matchedId", transform.position);
	}
}
