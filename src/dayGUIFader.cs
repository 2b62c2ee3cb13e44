/*
 * Shows a Day N banner each time addDay is called. addDay counts the day, saves it under the
 * current save slot and starts a fade in; Update raises the text alpha by a third per second,
 * keeps blackText at a third of that alpha, and once fully visible waits two seconds before fading
 * both out at the same rate. A delayed check after each day awards an achievement in game mode 0
 * from day 50.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dayGUIFader : MonoBehaviour {
	public GUIText blackText;

	private bool fadeIn;
	private bool fadeOut;
	
	private int dayAmount;
	private int saveNum;

	public virtual void Start ()
	{
		saveNum = PlayerPrefs.GetInt("saveNum");
		// The key is days followed by the slot number, e.g. slot 2 reads days2, so each save keeps
		// its own count.
		dayAmount = PlayerPrefs.GetInt(("days" + saveNum));
		
		var colorChange = GetComponent<GUIText>().color;
		colorChange.a = 0;
		GetComponent<GUIText>().color = colorChange;
		
		var colorChange2 = blackText.color;
		colorChange2.a = 0;
		blackText.color = colorChange2;
	}

	public virtual void Update ()
	{
		if(fadeIn) {
			var fadeStep = GetComponent<GUIText>().color.a + Time.deltaTime / 3;
			var colorChange = GetComponent<GUIText>().color;
			colorChange.a = fadeStep;
			GetComponent<GUIText>().color = colorChange;
			
			// blackText follows at one third of the main alpha, peaking near 0.33.
			var fadeStep2 = GetComponent<GUIText>().color.a / 3;
			var colorChange2 = blackText.GetComponent<GUIText>().color;
			colorChange2.a = fadeStep2;
			blackText.GetComponent<GUIText>().color = colorChange2;
			
			// Reached after about three seconds; clearing fadeIn here means the fade out is
			// scheduled just once.
			if(GetComponent<GUIText>().color.a >= 1) {
				fadeIn = false;
				StartCoroutine(waitForFadeOut());
			}
		}
		
		if(fadeOut) {
			var fadeStep = GetComponent<GUIText>().color.a - Time.deltaTime / 3;
			var colorChange = GetComponent<GUIText>().color;
			colorChange.a = fadeStep;
			GetComponent<GUIText>().color = colorChange;
			
			var fadeStep2 = GetComponent<GUIText>().color.a / 3;
			var colorChange2 = blackText.GetComponent<GUIText>().color;
			colorChange2.a = fadeStep2;
			blackText.GetComponent<GUIText>().color = colorChange2;
			
			if(GetComponent<GUIText>().color.a <= 0)
				fadeOut = false;
		}
	}
	
	public virtual void addDay ()
	{
		dayAmount++;
		PlayerPrefs.SetInt(("days" + saveNum), dayAmount);
		
		GetComponent<GUIText>().text = ("Day " + dayAmount.ToString());
		
		blackText.text = GetComponent<GUIText>().text;
		
		fadeIn = true;
		
		GameObject achObj = GameObject.Find("achievementManager");
		if(achObj != null)
			achObj.SendMessage("checkDaysAchieve", SendMessageOptions.DontRequireReceiver);
		
		StartCoroutine(checkDayAchieve());
	}
	
	public virtual IEnumerator waitForFadeOut ()
	{
		yield return new WaitForSeconds(2); //wait a bit
		
		fadeOut = true;
	}
	
	public virtual IEnumerator checkDayAchieve ()
	{
		yield return new WaitForSeconds(2); //wait a bit
		
		//double check
		int checkAchieve = PlayerPrefs.GetInt("survivalist");
		// Runs two seconds after the day change and rechecks the saved flag so the award is sent
		// only once.
		if(checkAchieve == 0) {//hasn't gotten it
			int checkMode = PlayerPrefs.GetInt(("gameMode" + saveNum));
			if(checkMode == 0 && dayAmount >= 50) {
				//survival mode
				GameObject achObj = GameObject.Find("achievementManager");
				if(achObj != null)
					achObj.SendMessage("completedAchievement", "survivalist");
				PlayerPrefs.SetInt("survivalist", 1);
			}
		}
	}
}
