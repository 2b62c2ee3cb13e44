using UnityEngine;

/// <summary>
/// The inventory on "GUI/Inventory".
/// </summary>
[System.Serializable]
public class inventoryManager : MonoBehaviour
{
	public virtual float getDistanceTraveled () {
		return PlayerPrefs.GetFloat("playerX" + PlayerPrefs.GetInt("saveNum"));
	}
}
