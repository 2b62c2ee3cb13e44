/*
 * Keeps this object only while the active save slot's stored quest matches questId at questStage;
 * otherwise Start destroys the whole object.
 */
using System;

using UnityEngine;

[System.Serializable]
public class checkQuest : MonoBehaviour
	{
		public int questId;
		public int questStage;
		int saveNum;
		
		public checkQuest ()
		{
			questId = 4;
			questStage = 1;
		}
		
		public virtual void Start ()
		{
			saveNum = UnityEngine.PlayerPrefs.GetInt("saveNum");
			
			int tempQuestId = UnityEngine.PlayerPrefs.GetInt ("questNum" + saveNum);
			int tempQuestStage = UnityEngine.PlayerPrefs.GetInt ("questStage" + saveNum);
			
			// A questStage of 0 matches any stored stage of that quest.
			if (tempQuestId == questId && tempQuestStage == questStage || tempQuestId == questId && questStage == 0)
			{
 				enabled = false;
			}
			
			else
			{
				UnityEngine.Object.Destroy (gameObject);
			}
		}
		
		public virtual void Main ()
		{
		}
	}
