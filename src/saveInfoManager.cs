/*
 * Shows the summary for one save slot on the menu. Start derives the slot number from the object's
 * name and hides everything. turnOnSlot refreshes the text from that slot's PlayerPrefs keys and
 * shows the panel, while turnOffSlot hides it again. The optional continue, new-game and warning
 * texts are handled only when continueInfo is assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class saveInfoManager : MonoBehaviour
{
	public GUIText saveNum;

	public GUIText growthText;

	public GUIText progressText;

	public GUIText dayText;

	public GUIText gameTypeText;

	public GUITexture deerImage;

	public Texture[] deerTextures;

	public GUIText continueInfo;

	public GUIText newInfo1;

	public GUIText newInfo2;

	public GUIText warningInfo;

	/// <summary>
	/// Set to 1 to 3 from the names Save 1 to Save 3; any other name leaves 0, so the keys end in
	/// 0.
	/// </summary>
	private int saveType;

	public virtual void Start()
	{
		if (transform.name == "Save 1")
		{
			saveType = 1;
		}
		if (transform.name == "Save 2")
		{
			saveType = 2;
		}
		if (transform.name == "Save 3")
		{
			saveType = 3;
		}
		turnOffSlot();
	}

	public virtual void turnOnSlot(int state)
	{
		updateInfo();
		GetComponent<GUITexture>().enabled = true;
		saveNum.enabled = true;
		growthText.enabled = true;
		progressText.enabled = true;
		dayText.enabled = true;
		gameTypeText.enabled = true;
		deerImage.enabled = true;
		if (continueInfo != null)
		{
			// State 0 shows the continue hint and state 1 the new-game texts and warning; other
			// values show none of them.
			if (state == 0)
			{
				continueInfo.enabled = true;
			}
			if (state == 1)
			{
				newInfo1.enabled = true;
				newInfo2.enabled = true;
				warningInfo.enabled = true;
			}
		}
	}

	public virtual void turnOffSlot()
	{
		GetComponent<GUITexture>().enabled = false;
		saveNum.enabled = false;
		growthText.enabled = false;
		progressText.enabled = false;
		dayText.enabled = false;
		gameTypeText.enabled = false;
		deerImage.enabled = false;
		if (continueInfo != null)
		{
			continueInfo.enabled = false;
			newInfo1.enabled = false;
			newInfo2.enabled = false;
			warningInfo.enabled = false;
		}
	}

	public virtual void updateInfo()
	{
		int choseHuman = PlayerPrefs.GetInt("choseHuman" + saveType);
		int playerBlock = PlayerPrefs.GetInt("playerBlock" + saveType);
		// A slot counts as used only when playerBlock is neither 0 nor -1 and the human choice
		// flag is not 1; PlayerPrefs returns 0 for a missing key, so a never-written slot reads as
		// empty.
		if (playerBlock != 0 && playerBlock != -1 && choseHuman != 1)
		{
			saveNum.text = transform.name;
			int deerType = PlayerPrefs.GetInt("deerType" + saveType);
			if (deerType == 0)
			{
				growthText.text = "Fawn";
			}
			if (deerType == 1)
			{
				growthText.text = "Young Teen";
			}
			if (deerType == 2)
			{
				growthText.text = "Teen";
			}
			if (deerType == 3)
			{
				growthText.text = "Young Adult";
			}
			if (deerType == 4)
			{
				growthText.text = "Adult";
			}
			if (deerType == 5)
			{
				growthText.text = "Elder";
			}
			// Indexes by deerType, so deerTextures needs an entry for every stored growth stage.
			deerImage.texture = deerTextures[deerType];
			// The stored quest number is one ahead of the quests done: questNum 7 gives 6/13 × 100
			// = 46.15, shown as 46% Complete.
			float questsDone = PlayerPrefs.GetInt("questNum" + saveType) - 1;
			if (questsDone < 0f)
			{
				questsDone = 0f;
			}
			int gameFinished = PlayerPrefs.GetInt("gameFinished" + saveType);
			if (gameFinished == 0)
			{
				progressText.text = Mathf.RoundToInt(questsDone / 13f * 100f) + "% Complete";
			}
			else
			{
				progressText.text = "100% Complete";
			}
			int days = PlayerPrefs.GetInt("days" + saveType);
			if (days == 1)
			{
				dayText.text = days.ToString() + " Day";
			}
			else
			{
				dayText.text = days.ToString() + " Days";
			}
			int gameMode = PlayerPrefs.GetInt("gameMode" + saveType);
			if (gameMode == 0)
			{
				gameTypeText.text = "Hardcore Mode";
			}
			if (gameMode == 1)
			{
				gameTypeText.text = "Normal Mode";
			}
		}
		else
		{
			saveNum.text = "Empty";
			growthText.text = null;
			progressText.text = null;
			dayText.text = null;
			gameTypeText.text = null;
			deerImage.texture = null;
		}
	}
}
