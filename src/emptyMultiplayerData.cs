/*
 * Resets save slot 0 for a new multiplayer game. Start points the "saveNum" preference at slot 0
 * and rewrites the slot's XML file with three fixed starting blocks. It then sets every per-slot
 * PlayerPrefs key to its starting value. Keys are a base name plus the slot suffix, and mpGameover
 * later reads several of them, such as "darkPowerRank0" and "enemyCount0". Update does nothing.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class emptyMultiplayerData : MonoBehaviour {

	// Use this for initialization
		 
	public void Start () {
	// saveNumStr is the int 0, and concatenation appends it as "0": "health" + saveNumStr gives
	// the key "health0", and the file name becomes "SaveData0.xml".
	var saveNumStr = 0;
	
        PlayerPrefs.SetInt ("saveNum" , 0);	
	
	string filePath = Application.persistentDataPath;
	string saveFileName = "SaveData"+ saveNumStr + ".xml"  ; 

	// The existence check only prints a message, because the file is deleted and recreated either
	// way.
	if (File.Exists(Application.persistentDataPath +"/SaveData"+ saveNumStr + ".xml" ))
      	print("file found");
    else { 
		print("file not found");
	}

    StreamWriter sw = null;
    
    FileInfo fi = new FileInfo(filePath + "/" + saveFileName  );
    
    // FileInfo.Delete does nothing when the file is absent, so any earlier save is cleared before
    // CreateText opens a fresh file.
    fi.Delete();
    
    sw = fi.CreateText();
    
    // Each line is an element named by its index, holding a type string and x, y, z values, with x
    // stepping by 37 (0, 37, 74).
    sw.WriteLine("<0><type>orchard-save-large01(Clone)</type><x>0</x><y>0</y><z>0</z></0>");
    sw.WriteLine("<1><type>orchard-uncommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>");
    sw.WriteLine("<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>");

    // Closing flushes the buffered writer, so the three lines reach the file before anything reads
    // it.
    sw.Close();
	//player 1
	
	PlayerPrefs.SetInt ("playerBlock"+ saveNumStr 	, -1);
	// Health is stored as an int, while hunger and energy are floats, so readers must use the
	// matching Get call for each key.
	PlayerPrefs.SetInt ("health"+ saveNumStr 	, 10);
	PlayerPrefs.SetFloat ("hunger"+ saveNumStr 	, 10);
	PlayerPrefs.SetFloat ("energy"+ saveNumStr 	, 10);
	PlayerPrefs.SetInt ("experience"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("currentBlock"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("deerType"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("questNum"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("questStage"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("lastKill"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("altarStage"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("relicStage"+ saveNumStr	, 0);
	PlayerPrefs.SetInt ("reincarnationType"+ saveNumStr, 0);
	// String keys are set to empty rather than deleted, so every key exists in a new game.
	PlayerPrefs.SetString ("lastWeatherUsed"+ saveNumStr, string.Empty);
	PlayerPrefs.SetString ("currentBiome"+ saveNumStr, string.Empty);
	PlayerPrefs.SetInt ("biomeCount"+ saveNumStr	, 0);
	PlayerPrefs.SetInt ("saveCount"+ saveNumStr	, 0);
	PlayerPrefs.SetInt ("elderCount"+ saveNumStr	, 0);
	PlayerPrefs.SetInt ("uncommonCount"+ saveNumStr	, 0);
	PlayerPrefs.SetInt ("questCount"+ saveNumStr	, 0);
	PlayerPrefs.SetInt ("altarCount"+ saveNumStr	, 0);
	PlayerPrefs.SetFloat ("lastPosX"+ saveNumStr 	, 0);
	PlayerPrefs.SetFloat ("lastPosY"+ saveNumStr 	, 0);
	PlayerPrefs.SetFloat ("darkKarma"+ saveNumStr 	, 0);
	PlayerPrefs.SetFloat ("lightKarma"+ saveNumStr  , 0);
	PlayerPrefs.SetInt ("darkPowerRank"+ saveNumStr	, 0);
	PlayerPrefs.SetInt ("lightPowerRank"+ saveNumStr, 0);
	PlayerPrefs.SetInt ("powerLimit"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("dashPower"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("jumpPower"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("razorPower"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("antlerPower"+ saveNumStr 	, 0);
	PlayerPrefs.SetFloat ("playerX"+ saveNumStr  	, 0);
	PlayerPrefs.SetFloat ("playerY"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("days"+ saveNumStr		, 0);
	PlayerPrefs.SetFloat ("saveX"+ saveNumStr 	, 0);
	PlayerPrefs.SetFloat ("saveY"+ saveNumStr 	, 0);
	PlayerPrefs.SetInt ("saveBlock"+ saveNumStr 	, 0);
	PlayerPrefs.SetFloat ("sunPos"+ saveNumStr	, 0);
	PlayerPrefs.SetFloat ("sunGoTime"+ saveNumStr	, 0);
	PlayerPrefs.SetString ("sunDay"+ saveNumStr, string.Empty);
	PlayerPrefs.SetString ("sunNight"+ saveNumStr, string.Empty);
	PlayerPrefs.SetFloat ("moonPos"+ saveNumStr	, 0);
	PlayerPrefs.SetFloat ("moonGoTime"+ saveNumStr	, 0);
	PlayerPrefs.SetString ("moonDay"+ saveNumStr, string.Empty);
	PlayerPrefs.SetString ("moonNight"+ saveNumStr, string.Empty);
	PlayerPrefs.SetInt ("firstBaby"+ saveNumStr	, 0);
	PlayerPrefs.SetInt ("firstPower"+ saveNumStr, 0);
	PlayerPrefs.SetInt ("gameFinished"+ saveNumStr , 0);
	PlayerPrefs.SetInt ("deerSaved"+ saveNumStr , 0);
	
	// Fifteen inventory slots, numbered 1 to 15, each get an Id and an Amount key; i = 0 writes
	// "slot1Id0" and "slot1Amount0".
	for (int i = 0 ; i < 15 ; i++)
	{	
		PlayerPrefs.SetInt ("slot"  + (i + 1)+ "Id" + saveNumStr , 0);
		PlayerPrefs.SetInt ("slot"  + (i + 1)+ "Amount" + saveNumStr , 0);
	}
	
	// Six assignment slots follow the same pattern, from "assign1Id0" to "assign6Amount0".
	for (int i = 0 ; i < 6 ; i++)
	   {
	    PlayerPrefs.SetInt ("assign"  + (i + 1) + "Id"  + saveNumStr, 0);	
	    PlayerPrefs.SetInt ("assign"  + (i + 1) + "Amount"  + saveNumStr, 0);
	   }
	   
	PlayerPrefs.SetFloat ("startTime"  + saveNumStr, 0);
	PlayerPrefs.SetInt ("rescueDeer"  + saveNumStr, 0);
	PlayerPrefs.SetInt ("isCarnivore"  + saveNumStr, 0);
	 
	PlayerPrefs.SetInt ("luck"  + saveNumStr , 0);
	PlayerPrefs.SetInt ("killedInSpikes"  + saveNumStr , 0);
	PlayerPrefs.SetInt ("lifeEssence"  + saveNumStr, 0);
	PlayerPrefs.SetInt ("lastKill"  + saveNumStr, 0);
	PlayerPrefs.SetInt ("isBeginning"  + saveNumStr, 0);
	
	//trinkets

	PlayerPrefs.SetInt ("witchHazel"  + saveNumStr, 0);
	// Trinket flags, all cleared to 0.
	PlayerPrefs.SetInt ("congregation"  + saveNumStr, 0);
	PlayerPrefs.SetInt ("leapoffaith"  + saveNumStr, 0);
	PlayerPrefs.SetInt ("monocle"  + saveNumStr, 0);
	PlayerPrefs.SetInt ("risenSub"  + saveNumStr, 0);
	PlayerPrefs.SetInt ("skunksGone"  + saveNumStr, 0);
	PlayerPrefs.SetInt ("familyPicture"  + saveNumStr, 0);

	PlayerPrefs.SetInt ("rescueDeer" + saveNumStr, 0);
	
	PlayerPrefs.SetInt ("clientId" + saveNumStr, 0);
	// This key carries a literal "0" suffix instead of saveNumStr, and mpGameover reads this exact
	// key for its enemy total.
	PlayerPrefs.SetInt ("enemyCount0", 0);

	}

	// Update is called once per frame
	public void Update () {
	
		
	
	}
}
