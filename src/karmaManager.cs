/*
 * Tracks two opposing karma meters, dark and light, for the current save slot, stores them in
 * PlayerPrefs and shows them as a text rank and two GUI bars. Start loads the slot's values. Each
 * add method raises one meter, trims the other so the sum stays within 100, saves both and redraws
 * through updateStatus.
 */
using UnityEngine;

[System.Serializable]
public class karmaManager : MonoBehaviour
{
	
	public GUITexture darkBar;
	public GUITexture lightBar;
	
	public GUIText alignmentStatus;

	/// <summary>
	/// Both meters run from 0 to 100 and are stored under keys ending in saveNum, so slot 2 uses
	/// "darkKarma2" and "lightKarma2".
	/// </summary>
	private float darkKarma;
	private float lightKarma;
	private int saveNum;
	
	public virtual void  Start (){
		// PlayerPrefs returns 0 for a missing key, so a fresh slot starts with both meters at 0
		// and shows Neutral.
		saveNum = PlayerPrefs.GetInt("saveNum");
		darkKarma = PlayerPrefs.GetFloat("darkKarma"+saveNum);
		lightKarma = PlayerPrefs.GetFloat("lightKarma"+saveNum);
		updateStatus();
	}
	
	public virtual void  Update (){
	
	}
	
	public virtual void  addLightKarma ( float amount  ){
		lightKarma += amount;
		
		// Any excess over 100 comes off the dark meter: dark 30, light 60 and amount 20 give light
		// 80, total 110, then dark 20.
		float totalKarma = (darkKarma+lightKarma);
		if(totalKarma > 100)
		{
			darkKarma = darkKarma - (totalKarma-100);
		}
		
		// Reaching 100 pins the meters at the extremes and may award the light achievement.
		if(lightKarma >= 100)
		{
			lightKarma = 100;
			darkKarma = 0;
			checkLightAchieve();
		}
		
		PlayerPrefs.SetFloat("darkKarma"+saveNum,darkKarma);
		PlayerPrefs.SetFloat("lightKarma"+saveNum,lightKarma);
		updateStatus();
	}
	
	public virtual void  addDarkKarma ( float amount  ){
		darkKarma += amount;
		
		// Mirror of addLightKarma, with the excess taken from the light meter.
		float totalKarma = (darkKarma+lightKarma);
		if(totalKarma > 100)
		{
			lightKarma = lightKarma - (totalKarma-100);
		}
		
		if(darkKarma >= 100)
		{
			darkKarma = 100;
			lightKarma = 0;
			checkDarkAchieve();
		}
		
		PlayerPrefs.SetFloat("darkKarma"+saveNum,darkKarma);
		PlayerPrefs.SetFloat("lightKarma"+saveNum,lightKarma);
		updateStatus();
	}
	
	public virtual void  updateStatus (){
		// Net alignment runs from -100 (all dark) to 100 (all light) in bands 12.5 wide; dark 20
		// and light 80 give 60, which is Spiritual, and only exactly 0 is Neutral.
		float karmaStatus = (-1*darkKarma)+lightKarma;
		
		if(karmaStatus <= -87.5f && karmaStatus >= -100)
		alignmentStatus.GetComponent<GUIText>().text = "Evil";
		if(karmaStatus <= -75 && karmaStatus > -87.5f)
		alignmentStatus.GetComponent<GUIText>().text = "Ruthless";
		if(karmaStatus <= -62.5f && karmaStatus > -75)
		alignmentStatus.GetComponent<GUIText>().text = "Merciless";
		if(karmaStatus <= -50 && karmaStatus > -62.5f)
		alignmentStatus.GetComponent<GUIText>().text = "Malicious";
		if(karmaStatus <= -37.5f && karmaStatus > -50)
		alignmentStatus.GetComponent<GUIText>().text = "Corrupt";
		if(karmaStatus <= -25 && karmaStatus > -37.5f)
		alignmentStatus.GetComponent<GUIText>().text = "Sinful";
		if(karmaStatus <= -12.5f && karmaStatus > -25)
		alignmentStatus.GetComponent<GUIText>().text = "Immoral";
		if(karmaStatus < 0 && karmaStatus > -12.5f)
		alignmentStatus.GetComponent<GUIText>().text = "Deviant";
		if(karmaStatus == 0)
		alignmentStatus.GetComponent<GUIText>().text = "Neutral";
		if(karmaStatus < 12.5f && karmaStatus > 0)
		alignmentStatus.GetComponent<GUIText>().text = "Kind";
		if(karmaStatus < 25 && karmaStatus >= 12.5f)
		alignmentStatus.GetComponent<GUIText>().text = "Benevolent";
		if(karmaStatus < 37.5f && karmaStatus >= 25)
		alignmentStatus.GetComponent<GUIText>().text = "Merciful";
		if(karmaStatus < 50 && karmaStatus >= 37.5f)
		alignmentStatus.GetComponent<GUIText>().text = "Healer";
		if(karmaStatus < 62.5f && karmaStatus >= 50)
		alignmentStatus.GetComponent<GUIText>().text = "Spiritual";
		if(karmaStatus < 75 && karmaStatus >= 62.5f)
		alignmentStatus.GetComponent<GUIText>().text = "Angelic";
		if(karmaStatus < 87.5f && karmaStatus >= 75)
		alignmentStatus.GetComponent<GUIText>().text = "Divine";
		if(karmaStatus <= 100 && karmaStatus >= 87.5f)
		alignmentStatus.GetComponent<GUIText>().text = "Godly";
		
		// A full meter of 100 gives an x scale of 0.1325, and shifting by half the width keeps the
		// dark bar's right edge at -0.015 so it grows leftward.
		float karmaX1 = 0.001325f * darkKarma;
		Vector3 scale1 = darkBar.transform.localScale;
		scale1.x = karmaX1;
		darkBar.transform.localScale = scale1;
		float x1 = -0.015f-(darkBar.transform.localScale.x/2);	
		Vector3 temp1 = darkBar.transform.localPosition;
		temp1.x = x1;
		darkBar.transform.localPosition = temp1;
		
		float karmaX2 = 0.001325f * lightKarma;
		Vector3 scale2 = lightBar.transform.localScale;
		scale2.x = karmaX2;
		lightBar.transform.localScale = scale2;
		// Likewise the light bar's left edge stays at 0.012 and it grows rightward.
		float x2 = 0.012f+(lightBar.transform.localScale.x/2);	
		Vector3 temp2 = lightBar.transform.localPosition;
		temp2.x = x2;
		lightBar.transform.localPosition = temp2;
	}
	
	public virtual void checkLightAchieve(){
		// This flag is not tied to saveNum, so the message goes out only the first time any slot
		// reaches full light karma, and the flag is set even if no achievementManager object
		// exists.
		int blessedSoul = PlayerPrefs.GetInt("blessedSoul");
		if(blessedSoul == 0)
		{
			GameObject achieveObj = GameObject.Find("achievementManager");
			if(achieveObj != null)
				achieveObj.SendMessage("completedAchievement", "blessedSoul");
			PlayerPrefs.SetInt("blessedSoul",1);
		}
	}
	
	public virtual void checkDarkAchieve(){
		// Same one-time check for full dark karma.
		int serialKill = PlayerPrefs.GetInt("serialKiller");
		if(serialKill == 0)
		{
			GameObject achieveObj = GameObject.Find("achievementManager");
			if(achieveObj != null)
				achieveObj.SendMessage("completedAchievement", "serialKiller");
			PlayerPrefs.SetInt("serialKiller",1);
		}
	}
}
