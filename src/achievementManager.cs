using UnityEngine;
using System.Collections;

[System.Serializable]
public class achievementManager : MonoBehaviour {
	
	// Every achievement id; each is also the PlayerPrefs flag that its sender sets.
	public string[] achievements = {"deerBoss", "goodyTwoShoes", "reincarnationist", "trainRider", "eagleEye", "blessedSoul", "chooseHuman", "cowTipper", "foxFire", "jackOfAllTrades", "longJohnSilver", "oneUpper", "powersThatBe", "psychopath", "putEmOnIce", "serialKiller", "survivalist", "tortoiseMaster", "treasureHunter", "falconer", "foodie", "hungryJack"};
	public string distanceLeaderboard = "distanceTraveled";
	
	// Private Variables
	private int saveNum;
	private int completed;
	
	public virtual void Start () {
		// Read once at Start, so a slot change later in this scene keeps using the old slot key.
		saveNum = PlayerPrefs.GetInt("saveNum");
		StartCoroutine(checkCompletedAllAchievements());
	}
	
	public virtual void Update () {
	}
	
	public virtual void checkBossesAchieve() {
		// Each flag counts 1 when set, so all five bosses give exactly 5.
		int bosses = PlayerPrefs.GetInt("turtleDefeated")+PlayerPrefs.GetInt("cobraDefeated")+PlayerPrefs.GetInt("wolverineDefeated")+PlayerPrefs.GetInt("toadDefeated")+PlayerPrefs.GetInt("eagleEye");
		
		if(bosses==5) {
			
			int bossAchieve = PlayerPrefs.GetInt("deerBoss");
			
			if(bossAchieve==0) {
				// The flag is written after the coroutine starts, but the coroutine reads the flags
				// only after its wait, so the order changes nothing here.
				StartCoroutine(checkCompletedAllAchievements());
				PlayerPrefs.SetInt("deerBoss", 1);
			}
			
		}
		
	}
	
	public virtual void checkDaysAchieve() {
		// This counter is per save slot, while the achievement flags below are shared across all
		// slots.
		int dayCount = PlayerPrefs.GetInt("daysWithoutKilling"+saveNum);
		dayCount = dayCount + 1;
		PlayerPrefs.SetInt("daysWithoutKilling"+saveNum, dayCount);
		
		// With a stored count of 14, this call makes 15 and unlocks the achievement.
		if(dayCount >= 15) {
			int achieve = PlayerPrefs.GetInt("goodyTwoShoes");
			
			if(achieve==0) {
				StartCoroutine(checkCompletedAllAchievements());
				PlayerPrefs.SetInt("goodyTwoShoes", 1);
			}
		}
	}
	
	public virtual void resetDaysCounter() {
		PlayerPrefs.SetInt("daysWithoutKilling"+saveNum, 0);
	}
	
	public virtual void checkReincarnationAchieve(int type) {
		
		int lastType = PlayerPrefs.GetInt("lastReincarnationType");
		
		// Only a change of type counts.
		if(lastType!=type) {
			PlayerPrefs.SetInt("lastReincarnationType", type);
			int count = PlayerPrefs.GetInt("reincarnationCount");
			count = count+1;
			PlayerPrefs.SetInt("reincarnationCount", count);
			
			if(count>=3) {
				int achieve = PlayerPrefs.GetInt("reincarnationist");
				
				if(achieve==0) {
					StartCoroutine(checkCompletedAllAchievements());
					PlayerPrefs.SetInt("reincarnationist", 1);
				}
			}
		}
	}
	
	public virtual IEnumerator checkCompletedAllAchievements() {
		
		yield return new WaitForSeconds(4);
		
		// Reports every achievement whose flag is set, also those earned while no manager was in
		// the scene.
		foreach(string achievement in achievements) {
			if(PlayerPrefs.GetInt(achievement) == 1) {
				completedAchievement(achievement);
			}
		}
		
	}
	
	public virtual void completedAchievement(string achievement) {
		Social.ReportProgress(achievement, 100.0, (bool success) => {});
	}
	
	public virtual void updateDistanceLeaderboard(float distance) {
		Social.ReportScore((long)distance, distanceLeaderboard, (bool success) => {});
	}
}
