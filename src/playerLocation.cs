/*
 * Restores the player's saved position on start and, while alive, periodically raycasts straight
 * down, messages the parent of whatever it hits, writes the current x and y to PlayerPrefs for the
 * active save slot, and checks a one-time distance achievement. Start loads saveNum, which every
 * later key suffix depends on. In networked play, copies not owned locally are disabled and no
 * saved position is applied. died sets isDead and disables the component, which ends Update.
 */
using System;
using UnityEngine;

[Serializable]
public class playerLocation : MonoBehaviour
{
	private GameObject generator;

	private GameObject terrain;

	private RaycastHit ray;

	private float counter;

	private bool isDead;

	private int saveNum;

	private bool checkedDist;

	public virtual void Start()
	{
		if (Network.isServer || Network.isClient)
		{
			if (!GetComponent<NetworkView>().isMine)
			{
				base.enabled = false;
			}
		}
		saveNum = PlayerPrefs.GetInt("saveNum");
		generator = GameObject.Find("Generators/MainTerrain");
		terrain = GameObject.Find("Terrain");
		int gameMode = PlayerPrefs.GetInt("gameMode" + saveNum);
		float posX = 0;
		float posY = 0;
		if (!Network.isServer && !Network.isClient)
		{
			if (gameMode == 1)
			{
				posX = PlayerPrefs.GetFloat("saveX" + saveNum);
				posY = PlayerPrefs.GetFloat("saveY" + saveNum);
			}
			else
			{
				posX = PlayerPrefs.GetFloat("playerX" + saveNum);
				posY = PlayerPrefs.GetFloat("playerY" + saveNum);
			}
			// A saved x of exactly zero counts as no saved position, so the spawn placement is
			// left unchanged.
			if (posX != 0)
			{
				GetComponent<Transform>().position = new Vector3(posX, posY + 1, 0.5f);
			}
		}
	}

	public virtual void Update()
	{
		counter += Time.deltaTime;
		// The body runs only after more than 0.1 seconds accumulate, which at 60 fps is roughly
		// every seventh frame.
		if (!(counter <= 0.1f))
		{
			if (!isDead)
			{
				// Saving happens only when the ray hits something that has a parent.
				if (Physics.Raycast(GetComponent<Transform>().position, -GetComponent<Transform>().up, out RaycastHit hitInfo) && hitInfo.transform.parent != null)
				{
					if (!Network.isServer && !Network.isClient)
					{
						hitInfo.transform.parent.SendMessage("checkId", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						if (Network.isServer)
						{
							hitInfo.transform.parent.SendMessage("checkNetworkId", false, SendMessageOptions.DontRequireReceiver);
						}
						if (Network.isClient)
						{
							hitInfo.transform.parent.SendMessage("checkClientId", SendMessageOptions.DontRequireReceiver);
						}
					}
					PlayerPrefs.SetFloat("playerX" + saveNum, GetComponent<Transform>().position.x);
					PlayerPrefs.SetFloat("playerY" + saveNum, GetComponent<Transform>().position.y);
					if (GetComponent<Transform>().position.x >= 50020f && !checkedDist)
					{
						checkedDist = true;
						checkDistAchieve();
					}
				}
				counter = 0;
			}
		}
	}

	public virtual void checkDistAchieve()
	{
		int achieved = PlayerPrefs.GetInt("longJohnSilver");
		if (achieved == 0)
		{
			GameObject achievementManager = GameObject.Find("achievementManager");
			if (achievementManager != null)
			{
				achievementManager.SendMessage("completedAchievement", "longJohnSilver");
			}
			// The flag is set even when no achievement manager is found.
			PlayerPrefs.SetInt("longJohnSilver", 1);
		}
	}

	public virtual void died()
	{
		isDead = true;
		base.enabled = false;
	}
}
