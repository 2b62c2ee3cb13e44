using UnityEngine;

/// <summary>
/// The teleport power: powers[7] of playerPowers (type 108), a child of the player. playerPowers
/// sends it teleport (by RPC online, by broadcast offline), and playerHealth broadcasts it to get
/// the player out of spikes or out of an early death. None of them says where it takes the player:
/// it moves the player distance ahead in the way it faces, and stops where something solid is.
/// </summary>
[System.Serializable]
public class teleportPower : MonoBehaviour {

	public float distance = 5;

	[RPC]
	public void teleport () {
		Transform player = transform.parent;
		player.GetComponent<CharacterController>().Move(new Vector3(player.localScale.x > 0 ? distance : -distance, 0, 0));
	}
}
