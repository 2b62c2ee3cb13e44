using UnityEngine;

/// <summary>
/// The player's name tag, a child of the player, shown and hidden by the broadcasts from
/// locatePlayer as the other player comes within 4 units or leaves.
/// </summary>
[System.Serializable]
public class multiplayerName : MonoBehaviour {

	public void turnNameOn()
	{
		GetComponent<Renderer>().enabled = true;
	}

	public void turnNameOff()
	{
		GetComponent<Renderer>().enabled = false;
	}
}
