/*
 * Drives a full-screen texture that fades out after a one-second delay at scene start. When a fade
 * request method or the networkFade RPC is called, the texture fades back in to half opacity and
 * the scene is then left. The flags those methods set pick the destination; with none set in
 * single-player, the death scene loads.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class sceneFader : MonoBehaviour
{
	private bool fadingOut;

	private bool fadingIn;

	private bool isGameOver;

	private bool isPunished;

	private bool isFinished;

	private bool isEndGame;

	private bool isNetwork;

	private bool deerReturn;

	private int saveNum;

	public virtual void Start()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		GetComponent<GUITexture>().enabled = true;
		StartCoroutine_Auto(fadeInDelay());
	}

	public virtual void Update()
	{
		if (!isFinished)
		{
			if (fadingOut)
			{
				// Drops 1/5 per second, so a fully opaque texture clears in five seconds.
				float alpha = GetComponent<GUITexture>().color.a - Time.deltaTime / 5f;
				Color color = GetComponent<GUITexture>().color;
				color.a = alpha;
				GetComponent<GUITexture>().color = color;
				if (!(GetComponent<GUITexture>().color.a > 0f))
				{
					fadingOut = false;
				}
			}
			if (fadingIn)
			{
				// Rises 1/9 per second and stops at 0.5, so starting from clear this takes 4.5
				// seconds.
				float alpha = GetComponent<GUITexture>().color.a + Time.deltaTime / 9f;
				Color color = GetComponent<GUITexture>().color;
				color.a = alpha;
				GetComponent<GUITexture>().color = color;
				if (!(GetComponent<GUITexture>().color.a < 0.5f))
				{
					fadingIn = false;
					// This branch runs only when not connected as server or client; the flags are
					// tested separately, not as alternatives.
					if (!Network.isServer && !Network.isClient)
					{
						if (!isGameOver && !isPunished && !isEndGame && !deerReturn)
						{
							PlayerPrefs.GetInt("darkPowerRank" + saveNum, 0);
							PlayerPrefs.GetInt("lightPowerRank" + saveNum, 0);
							Application.LoadLevel("deathScene");
						}
						if (isPunished)
						{
							Application.LoadLevel("punish");
						}
						if (isGameOver)
						{
							// Stops all further fading in this scene.
							isFinished = true;
							loadMenu();
						}
						if (isEndGame)
						{
							// The end-game path loads no scene itself; it clears the other flags
							// and asks MainTerrain under Generators to run doProphecySave.
							deerReturn = false;
							isPunished = false;
							isNetwork = false;
							isGameOver = false;
							GameObject gameObject = GameObject.Find("Generators/MainTerrain");
							gameObject.BroadcastMessage("doProphecySave", SendMessageOptions.DontRequireReceiver);
						}
						if (deerReturn)
						{
							Application.LoadLevel("returnDeer");
						}
					}
					if (isNetwork && Network.isServer)
					{
						// Only the server sends this; AllBuffered also delivers it to clients that
						// connect later, so every peer loads mp-gameover.
						GetComponent<NetworkView>().RPC("loadGameOver", RPCMode.AllBuffered, new object[0]);
					}
				}
			}
		}
	}

	public virtual IEnumerator fadeInDelay()
	{
		yield return new WaitForSeconds(1f);
		fadingOut = true;
	}

	public virtual void doFade()
	{
		fadingIn = true;
	}

	public virtual void doEndFade()
	{
		fadingIn = true;
		isEndGame = true;
	}

	public virtual void doPunishFade()
	{
		fadingIn = true;
		isPunished = true;
	}

	public virtual void doDeleteFade()
	{
		fadingIn = true;
		isGameOver = true;
	}

	public virtual void deerReturnFade()
	{
		fadingIn = true;
		deerReturn = true;
	}

	[RPC]
	public virtual void networkFade()
	{
		fadingIn = true;
		isNetwork = true;
	}

	[RPC]
	public virtual void loadGameOver()
	{
		Application.LoadLevel("mp-gameover");
	}

	public virtual void loadMenu()
	{
		GameObject gameObject = GameObject.Find("Generators/MainTerrain");
		gameObject.BroadcastMessage("deleteGame", SendMessageOptions.DontRequireReceiver);
		Application.LoadLevel("mainMenu");
	}
}
