/*
 * In single-player only, removes this object when its growthLimit is higher than the player's
 * deerType for the current save.
 */
using UnityEngine;

[System.Serializable]
public class enemyLimiter : MonoBehaviour {
	
	public int growthLimit;
	private int saveNum;

	public virtual void Start () {
		if (!Network.isServer && !Network.isClient) {
			saveNum = PlayerPrefs.GetInt("saveNum");
			int playerType = PlayerPrefs.GetInt("deerType"+saveNum);
			if (growthLimit > playerType)
				Destroy(gameObject);
		}
	}
}
