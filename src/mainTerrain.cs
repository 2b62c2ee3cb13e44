/*
 * Builds an endless side-scrolling level by chaining terrain prefabs end to start, using counters
 * saved per save slot in PlayerPrefs to decide what comes next. Start restores the slot's
 * counters, current biome and last end position. Update rolls a new biome whenever biomeCount runs
 * out. spawnNewBlock lowers the counters, picks an entrance, exit, statue or weighted random block
 * from the current biome's pool, aligns it on lastEndPosition, and broadcasts an XML record of it
 * via CreateXML. loadBlock rebuilds blocks from such records, using usedObjects to skip ids
 * already present. deleteGame resets a slot to three starting blocks.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityScript.Lang;

[System.Serializable]
 public class mainTerrain : MonoBehaviour
{
	/// <summary>
	/// When set, the next spawnNewBlock places this prefab instead of choosing one and then clears
	/// it; that pass leaves every counter untouched.
	/// </summary>
	public GameObject testBlock;
	/// <summary>
	/// The use flags are read only by Start for a slot with no saved biome. Each later true flag
	/// overrides the earlier ones in the order orchard, cliff, swamp, snow, cave, desert, jungle,
	/// so the last true one wins.
	/// </summary>
	public bool useOrchard = true;
	public bool useCliff;
	public bool useSwamp;
	public bool useSnow;
	public bool useCave;
	public bool useDesert;
	public bool useJungle;
	/// <summary>
	/// Blocks left in the current biome. spawnNewBlock decrements it before choosing, and Update
	/// rolls a new biome once it is zero or below. A nonzero saved value replaces this inspector
	/// value in Start.
	/// </summary>
	public int biomeCount = 8;
	public xmlManager xmlScript;
	/// <summary>
	/// Prefab pools per biome. Block kinds are told apart only by substrings of the prefab names,
	/// such as "entrance", "exit", "-puzzle", "-common-", "-uncommon-", "-lesscommon", "save" and
	/// "-altar".
	/// </summary>
	public GameObject[] orchardTerrain;
	public GameObject[] cliffTerrain;
	public GameObject[] swampTerrain;
	public GameObject[] snowTerrain;
	public GameObject[] caveTerrain;
	public GameObject[] desertTerrain;
	public GameObject[] jungleTerrain;
	/// <summary>
	/// Parent of every placed block; repositionPlayer broadcasts through it.
	/// </summary>
	public GameObject terrain;
	/// <summary>
	/// Pool of the current biome. All choices in spawnNewBlock, and the statue, quest and elder
	/// lookups, search only this array.
	/// </summary>
	private GameObject[] terrainObjects;
	private int curBlock;
	private bool canCheck = true;
	private string theString;
	/// <summary>
	/// World point where the next block's Start Point child is placed. It advances to each placed
	/// block's End Point and is persisted as lastPosX/lastPosY.
	/// </summary>
	private Vector3 lastEndPosition;
	/// <summary>
	/// Ids of blocks already present, seeded with 0, 1 and 2, which are the ids of the three
	/// records deleteGame writes. loadBlock skips ids found here, spawnNewBlock adds to it, and
	/// removeBlockId takes entries out.
	/// </summary>
	private Array usedObjects;
	/// <summary>
	/// Length of the current biome as rolled. When biomeCount equals origBiomeCount - 1, the block
	/// being placed is the first of the biome and must be an entrance.
	/// </summary>
	private int origBiomeCount;
	/// <summary>
	/// Limits statues to one per biome. Rolling a biome sets it and placing a statue clears it; it
	/// starts false, so no statue appears until the first roll in a session.
	/// </summary>
	private bool canSpawnStatue;
	/// <summary>
	/// These are cooldowns counted in spawns. Each spawn lowers them, and a type becomes eligible
	/// at zero or below; a pick then resets the count (uncommon 8, save 10, altar 20, quest 10 or
	/// 50). Start overwrites these initial values with the saved ones, which are 0 for a fresh
	/// slot.
	/// </summary>
	private int saveCount =  5;
	private int elderCount =  10;
	private int uncommonCount =  3;
	private int altarCount =  20;
	private int questCount =  5;
	/// <summary>
	/// Name of the current biome, saved per slot so Start can restore the same pool.
	/// </summary>
	private string currentBiome;
	/// <summary>
	/// Every prefab of every biome in one array, so loadBlock can find a saved block by name
	/// without knowing its biome.
	/// </summary>
	private GameObject[] allTerrain;
	/// <summary>
	/// Slot number appended to every per-slot PlayerPrefs key.
	/// </summary>
	private int saveNum;
	private int gameFinished;
	/// <summary>
	/// True on a network server. Blocks are then created with Network.Instantiate, altars stay
	/// disabled, and quest rolls place elder blocks instead.
	/// </summary>
	private bool isMultiplayer;
	/// <summary>
	/// Cleared when Start finds no saved end position, so receiveLastEndPosition cannot replace the
	/// fixed starting point.
	/// </summary>
	private bool canReceiveLastPos = true;
	public void Start ()
	{
		// Disabling the component on a client stops Update, so biome rolls happen only on the
		// server or in single player.
		if (Network.isServer) 
		{
			isMultiplayer = true;
		}
		if (Network.isClient) 
		{
			enabled = false;
		}
		// gameFinished for this slot gates altar blocks in spawnNewBlock and the final quest altar
		// in getQuestBlock.
		saveNum = PlayerPrefs.GetInt("saveNum");
		gameFinished = PlayerPrefs.GetInt("gameFinished" + saveNum);
		
		// When two prefabs share a name, loadBlock uses the first one in this concatenation order:
		// swamp, cliff, orchard, snow, cave, desert, jungle.
		allTerrain = swampTerrain.Concat(cliffTerrain).Concat(orchardTerrain).Concat(snowTerrain).Concat(caveTerrain).Concat(desertTerrain).Concat(jungleTerrain).ToArray();
		// 0, 1 and 2 are the ids of the starting records, so loading them again is skipped.
		usedObjects = new Array(new object[]{0, 1, 2});
		currentBiome = PlayerPrefs.GetString("currentBiome" + saveNum);
		// A stored 0 means the slot has no saved length, so the inspector value stays. If that
		// value is also 0, a fresh length of 18 to 23 is rolled.
		var tempBiomeCount = PlayerPrefs.GetInt("biomeCount" + saveNum);
		if (tempBiomeCount != 0) 
		{
			biomeCount = tempBiomeCount;
		}
		if (biomeCount == 0) 
		{
			updateBiomeCount();
		}
		// A fresh slot stores 0 for each counter, so every special type is eligible from the first
		// spawn, subject only to its dice roll.
		saveCount = PlayerPrefs.GetInt("saveCount" + saveNum);
		elderCount = PlayerPrefs.GetInt("elderCount" + saveNum);
		uncommonCount = PlayerPrefs.GetInt("uncommonCount" + saveNum);
		questCount = PlayerPrefs.GetInt("questCount" + saveNum);
		altarCount = PlayerPrefs.GetInt("altarCount" + saveNum);
		// A zero quest count on a server becomes 50 so quest rolls wait 50 spawns. getElderBlock
		// sets 50 again each time it finds an elder block.
		if (questCount == 0 && isMultiplayer) 
		{
			questCount = 50; //disable all quests
		}
		// The saved count may already be partway through a biome. For example, a slot saved with
		// 12 left gives origBiomeCount 12, so the next spawn, at count 11, places an entrance.
		origBiomeCount = biomeCount;
		// An empty saved name marks a fresh slot: the use flags choose the biome. Otherwise the
		// pool is restored from the saved name.
		if (currentBiome == string.Empty) 
		{
			if (useOrchard) 
			{
				terrainObjects = orchardTerrain;
				currentBiome = "orchard";
			}
			if (useCliff) 
			{
				terrainObjects = cliffTerrain;
				currentBiome = "cliff";
			}
			if (useSwamp) 
			{
				terrainObjects = swampTerrain;
				currentBiome = "swamp";
			}
			if (useSnow) 
			{
				terrainObjects = snowTerrain;
				currentBiome = "snow";
			}
			if (useCave) 
			{
				terrainObjects = caveTerrain;
				currentBiome = "cave";
			}
			if (useDesert) 
			{
				terrainObjects = desertTerrain;
				currentBiome = "desert";
			}
			if (useJungle) 
			{
				terrainObjects = jungleTerrain;
				currentBiome = "jungle";
			}
		}
		else 
		{
			if (currentBiome == "orchard") 
			{
				terrainObjects = orchardTerrain;
			}
			if (currentBiome == "cliff") 
			{
				terrainObjects = cliffTerrain;
			}
			if (currentBiome == "swamp") 
			{
				terrainObjects = swampTerrain;
			}
			if (currentBiome == "snow") 
			{
				terrainObjects = snowTerrain;
			}
			if (currentBiome == "cave") 
			{
				terrainObjects = caveTerrain;
			}
			if (currentBiome == "desert") 
			{
				terrainObjects = desertTerrain;
			}
			if (currentBiome == "jungle") 
			{
				terrainObjects = jungleTerrain;
			}
		}
		// The biome is saved at once, so a reload before any spawn keeps it.
		PlayerPrefs.SetString("currentBiome" + saveNum, currentBiome);
		// An empty pool forces biomeCount to 0, so Update rolls another biome on its first frame.
		if (terrainObjects.Length == 0) 
		{
			biomeCount = 0;
		}
		// A saved X of exactly 0 means no saved position. The chain then starts at x 111.5, past
		// the three starting blocks at x 0, 37 and 74 that deleteGame writes. Otherwise
		// lastEndPosition is left for receiveLastEndPosition to set.
		float lastEndPosX = PlayerPrefs.GetFloat("lastPosX" + saveNum);
		float lastEndPosY = PlayerPrefs.GetFloat("lastPosY" + saveNum);
		if (lastEndPosX == 0) 
		{
			lastEndPosition = new Vector3(111.5f+0, 0+0, 0);
			canReceiveLastPos = false;
		}
	}
	
	/// <summary>
	/// Takes an end position supplied by a caller and stores it in memory and in the slot's
	/// lastPosX/lastPosY, but only when Start found a saved position; a fresh slot keeps its fixed
	/// start.
	/// </summary>
	public void receiveLastEndPosition (Vector3 tempPos)
	{
		if (canReceiveLastPos) 
		{
			PlayerPrefs.SetFloat("lastPosX" + saveNum, tempPos.x);
			PlayerPrefs.SetFloat("lastPosY" + saveNum, tempPos.y);
			lastEndPosition = tempPos;
		}
	}
	
	/// <summary>
	/// Resets slot saveNum. It rewrites SaveData&lt;n&gt;.xml in persistentDataPath with three
	/// starting records, writes a default into every per-slot key, and writes back the global
	/// graphics, tutorial and volume settings that it read first.
	/// </summary>
	public void deleteGame ()
	{
		var tempNum = saveNum;
		var path = Application.persistentDataPath;
		var tempstring = "SaveData" + saveNum + ".xml";
		System.IO.StreamWriter writer = null;
		// FileInfo.Delete does not throw when the file is missing, and CreateText then makes a new
		// file. The three lines use the record format that spawnNewBlock emits and loadBlock
		// parses.
		var fileInfo = new System.IO.FileInfo(path + "/" + tempstring);
		fileInfo.Delete();
		writer = fileInfo.CreateText();
		writer.WriteLine("<0><type>orchard-elder01(Clone)</type><x>0</x><y>0</y><z>0</z></0>");
		writer.WriteLine("<1><type>orchard-lesscommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>");
		writer.WriteLine("<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>");
		writer.Close();
		// These global keys carry no slot suffix. They are read here and written back unchanged at
		// the end.
		var keepShadowSet = PlayerPrefs.GetInt("shadowSet");
		var keepDOFSet = PlayerPrefs.GetInt("dofSet");
		var keepBloomSet = PlayerPrefs.GetInt("bloomSet");
		var keepSunshaftsSet = PlayerPrefs.GetInt("sunshaftSet");
		var keepContrastSet = PlayerPrefs.GetInt("contrastSet");
		var keepVignetteSet = PlayerPrefs.GetInt("vignetteSet");
		var keepGrainSet = PlayerPrefs.GetInt("grainSet");
		var keepTutorialSet = PlayerPrefs.GetInt("tutorialSet");
		var keepVolumeSet = PlayerPrefs.GetFloat("volumeSet");
		// -1 matches none of the ids 0, 1 and 2 of the starting records, so loadBlock does not
		// move the player when rebuilding them.
		PlayerPrefs.SetInt("playerBlock" + saveNum, -1);
		PlayerPrefs.SetInt("health" + saveNum, 10);
		PlayerPrefs.SetFloat("hunger" + saveNum, 10);
		PlayerPrefs.SetFloat("energy" + saveNum, 10);
		PlayerPrefs.SetInt("experience" + saveNum, 0);
		PlayerPrefs.SetInt("currentBlock" + tempNum, 0);
		PlayerPrefs.SetInt("deerType" + tempNum, 0);
		PlayerPrefs.SetInt("questNum" + tempNum, 0);
		PlayerPrefs.SetInt("questStage" + tempNum, 0);
		PlayerPrefs.SetInt("lastKill" + tempNum, 0);
		PlayerPrefs.SetInt("altarStage" + tempNum, 0);
		PlayerPrefs.SetInt("relicStage" + tempNum, 0);
		PlayerPrefs.SetInt("reincarnationType" + tempNum, 0);
		PlayerPrefs.SetString("lastWeatherUsed" + tempNum, string.Empty);
		// An empty biome and zero counts make the next Start treat the slot as fresh: the use
		// flags choose the biome, a new length is rolled, and every cooldown is already at 0.
		PlayerPrefs.SetString("currentBiome" + tempNum, string.Empty);
		PlayerPrefs.SetInt("biomeCount" + tempNum, 0);
		PlayerPrefs.SetInt("saveCount" + tempNum, 0);
		PlayerPrefs.SetInt("elderCount" + tempNum, 0);
		PlayerPrefs.SetInt("uncommonCount" + tempNum, 0);
		PlayerPrefs.SetInt("questCount" + tempNum, 0);
		PlayerPrefs.SetInt("altarCount" + tempNum, 0);
		// lastPosX 0 makes Start fall back to the fixed starting position at x 111.5.
		PlayerPrefs.SetFloat("lastPosX" + tempNum, 0);
		PlayerPrefs.SetFloat("lastPosY" + tempNum, 0);
		PlayerPrefs.SetFloat("darkKarma" + tempNum, 0);
		PlayerPrefs.SetFloat("lightKarma" + tempNum, 0);
		PlayerPrefs.SetInt("darkPowerRank" + tempNum, 0);
		PlayerPrefs.SetInt("lightPowerRank" + tempNum, 0);
		PlayerPrefs.SetInt("powerLimit" + tempNum, 0);
		PlayerPrefs.SetInt("dashPower" + tempNum, 0);
		PlayerPrefs.SetInt("jumpPower" + tempNum, 0);
		PlayerPrefs.SetInt("razorPower" + tempNum, 0);
		PlayerPrefs.SetInt("antlerPower" + tempNum, 0);
		PlayerPrefs.SetFloat("playerX" + tempNum, 0);
		PlayerPrefs.SetFloat("playerY" + tempNum, 0);
		PlayerPrefs.SetInt("days" + tempNum, 0);
		PlayerPrefs.SetFloat("saveX" + tempNum, 0);
		PlayerPrefs.SetFloat("saveY" + tempNum, 0);
		PlayerPrefs.SetInt("babyDeerCount" + tempNum, 0);
		PlayerPrefs.SetInt("falconNumber" + tempNum, 0);
		PlayerPrefs.SetInt("foodAchieve" + tempNum, 0);
		PlayerPrefs.SetInt("cowsKilled" + tempNum, 0);
		PlayerPrefs.SetInt("friendlyDeerKilled" + tempNum, 0);
		PlayerPrefs.SetInt("hunterFreezeCount" + tempNum, 0);
		PlayerPrefs.SetInt("turnipCount" + tempNum, 0);
		PlayerPrefs.SetInt("eggCount" + tempNum, 0);
		PlayerPrefs.SetInt("cabbageCount" + tempNum, 0);
		PlayerPrefs.SetInt("mushroomCount" + tempNum, 0);
		PlayerPrefs.SetInt("daysWithoutKilling" + tempNum, 0);
		PlayerPrefs.SetInt("foxFireKilled" + tempNum, 0);
		PlayerPrefs.SetInt("saveBlock" + tempNum, 0);
		PlayerPrefs.SetFloat("sunPos" + tempNum, 0);
		PlayerPrefs.SetFloat("sunGoTime" + tempNum, 0);
		PlayerPrefs.SetString("sunDay" + tempNum, string.Empty);
		PlayerPrefs.SetString("sunNight" + tempNum, string.Empty);
		PlayerPrefs.SetFloat("moonPos" + tempNum, 0);
		PlayerPrefs.SetFloat("moonGoTime" + tempNum, 0);
		PlayerPrefs.SetString("moonDay" + tempNum, string.Empty);
		PlayerPrefs.SetString("moonNight" + tempNum, string.Empty);
		PlayerPrefs.SetInt("firstBaby" + tempNum, 0);
		PlayerPrefs.SetInt("firstPower" + tempNum, 0);
		PlayerPrefs.SetInt("gameFinished" + tempNum, 0);
		PlayerPrefs.SetInt("deerSaved" + tempNum, 0);
		// Fifteen inventory slots and six assigned slots, with 1-based keys such as "slot1Id"
		// through "slot15Amount".
		for (var i = 0; i < 15; i++) 
		{
			PlayerPrefs.SetInt("slot" + (i+1).ToString() + "Id" + tempNum, 0);
			PlayerPrefs.SetInt("slot" + (i+1).ToString() + "Amount" + tempNum, 0);
		}
		for (var j = 0; j < 6; j++) 
		{
			PlayerPrefs.SetInt("assign" + (j+1).ToString() + "Id" + tempNum, 0);
			PlayerPrefs.SetInt("assign" + (j+1).ToString() + "Amount" + tempNum, 0);
		}
		PlayerPrefs.SetFloat("startTime" + tempNum, 0);
		PlayerPrefs.SetInt("rescueDeer" + tempNum, 0);
		PlayerPrefs.SetInt("isCarnivore" + tempNum, 0);
		PlayerPrefs.SetInt("luck" + tempNum, 0);
		PlayerPrefs.SetInt("killedInSpikes" + tempNum, 0);
		PlayerPrefs.SetInt("lifeEssence" + tempNum, 0);
		PlayerPrefs.SetInt("lastKill" + tempNum, 0);
		PlayerPrefs.SetInt("isBeginning" + tempNum, 0);
		PlayerPrefs.SetInt("witchHazel" + tempNum, 0);
		PlayerPrefs.SetInt("congregation" + tempNum, 0);
		PlayerPrefs.SetInt("leapoffaith" + tempNum, 0);
		PlayerPrefs.SetInt("monocle" + tempNum, 0);
		PlayerPrefs.SetInt("risenSub" + tempNum, 0);
		PlayerPrefs.SetInt("skunksGone" + tempNum, 0);
		PlayerPrefs.SetInt("familyPicture" + tempNum, 0);
		PlayerPrefs.SetInt("rescueDeer" + tempNum, 0);
		PlayerPrefs.SetInt("matchesPickup" + saveNum, 0);
		PlayerPrefs.SetInt("choseHuman" + saveNum, 0);
		PlayerPrefs.SetInt("shadowSet", keepShadowSet);
		PlayerPrefs.SetInt("dofSet", keepDOFSet);
		PlayerPrefs.SetInt("bloomSet", keepBloomSet);
		PlayerPrefs.SetInt("sunshaftSet", keepSunshaftsSet);
		PlayerPrefs.SetInt("contrastSet", keepContrastSet);
		PlayerPrefs.SetInt("vignetteSet", keepVignetteSet);
		PlayerPrefs.SetInt("grainSet", keepGrainSet);
		PlayerPrefs.SetInt("tutorialSet", keepTutorialSet);
		PlayerPrefs.SetFloat("volumeSet", keepVolumeSet);
		PlayerPrefs.SetInt("firstTimeLoaded", 1);
	}
	
	/// <summary>
	/// Rolls a new biome once the current one is used up. Random.Range(0, 7) gives 0 to 6: 0
	/// orchard, 1 cliff, 2 swamp, 3 cave, 4 snow, 5 desert, 6 jungle. This order differs from the
	/// order of the use flags in Start.
	/// </summary>
	public void Update ()
	{
		int newBiome;
		GameObject[] previousTerrainObjects = null;
		if (biomeCount <= 0) 
		{
			canSpawnStatue = true;
			newBiome = Random.Range(0, 7);
			// questCount keeps falling while a due quest block cannot be placed. Below -30,
			// forceBiome picks the biome the quest needs, and the clamp to -30 means the next
			// spawn pushes it below again, so every later roll is forced until a quest block
			// resets the count.
			if (questCount < -30) 
			{
				newBiome = forceBiome();
				print("rand biome chosen: " + newBiome);
				questCount = -30;
			}
			
			// Kept so the check below can tell whether the roll assigned a different pool.
			previousTerrainObjects = terrainObjects;
			if (newBiome == 0 && orchardTerrain.Length != 0)
			{
				terrainObjects = orchardTerrain;
				currentBiome = "orchard";
				updateBiomeCount();
			}
			
			if (newBiome == 1 && cliffTerrain.Length != 0) 
			{
				terrainObjects = cliffTerrain;
				currentBiome = "cliff";
				updateBiomeCount();
			}
			if (newBiome == 2 && swampTerrain.Length != 0) 
			{
				terrainObjects = swampTerrain;
				currentBiome = "swamp";
				updateBiomeCount();
			}
			if (newBiome == 3 && caveTerrain.Length != 0) 
			{
				terrainObjects = caveTerrain;
				currentBiome = "cave";
				updateBiomeCount();
			}
			if (newBiome == 4 && snowTerrain.Length != 0) 
			{
				terrainObjects = snowTerrain;
				currentBiome = "snow";
				updateBiomeCount();
			}
			if (newBiome == 5 && desertTerrain.Length != 0) 
			{
				terrainObjects = desertTerrain;
				currentBiome = "desert";
				updateBiomeCount();
			}
			if (newBiome == 6 && jungleTerrain.Length != 0) 
			{
				terrainObjects = jungleTerrain;
				currentBiome = "jungle";
				updateBiomeCount();
			}
			
		}
		// After a roll, an unchanged pool reference means the rolled biome was empty, the same as
		// the current one, or matched no branch. biomeCount returns to 0 and the next frame rolls
		// again, so a biome never follows itself. Without a roll, previousTerrainObjects is null
		// and only an empty pool triggers this.
		if (terrainObjects.Length == 0 || previousTerrainObjects == terrainObjects) 
		{
			biomeCount = 0;
		}
	}
	
	/// <summary>
	/// Rolls a new length of 18 to 23, since the integer maximum is exclusive. For example, a roll
	/// of 20 makes the first spawn give 19, which is origBiomeCount - 1, so an entrance is placed.
	/// Counts 18 down to 1 give normal blocks, and 0 gives the exit.
	/// </summary>
	public void updateBiomeCount ()
	{
		biomeCount = Random.Range(18, 24);
		origBiomeCount = biomeCount;
		PlayerPrefs.SetInt("biomeCount" + saveNum, biomeCount);
		PlayerPrefs.SetString("currentBiome" + saveNum, currentBiome);
	}
	
	/// <summary>
	/// Places one block under the id withId. Without a test block, the counters drop and are saved,
	/// then biomeCount decides the kind. The first block of a biome is an entrance, count 0 is an
	/// exit, and any other count gives a normal block. A normal block is a statue on a 1 in 4 roll
	/// while one is allowed, otherwise a weighted random pick.
	/// </summary>
	public void spawnNewBlock (int withId)
	{
		GameObject newPiece = null;
		int curIndex;
		int curObject;
		bool usePuzzle;
		float darkKarma;
		float lightKarma;
		float darkPowerRank;
		float lightPowerRank;
		int powerLimit;
		GameObject tempBlock;
		int numRandomizer;
		float statueVariable;
		float statueRand; 
		int decider;
		var temporaryBlocks = new Array();
		string blockType = null;
		GameObject thechosenOne = null;
		bool noblock = true;
		int notrain = 0;
		int randomPick;
		int matchId;
		GameObject endPoint;
		GameObject startPoint;
		string tempString;
		float tempFloat;
		Vector3 tempVector;
		float tempFloat2;
		Vector3 tempVector2;
		if (testBlock == null) {
		    // Every cooldown drops by one per spawn; at zero or below, its block type becomes
		    // eligible.
		    biomeCount--;
		    elderCount--;
		    saveCount--;
		    uncommonCount--;
		    questCount--;
		    // On a server, altarCount is set to 100 on every spawn, so the altar test (count at or
		    // below 0) never passes there.
		    if (!isMultiplayer) 
		    {
				altarCount--;
			}
		    else 
		    {
				altarCount = 100; //disable all altars permanently
			}
		    // Counts are saved before the choice. A failed pass adds one back in memory and the
		    // retry subtracts and saves again, so after a retry the saved counts are those of this
		    // pass.
		    PlayerPrefs.SetInt("saveCount" + saveNum, saveCount);
		    PlayerPrefs.SetInt("elderCount" + saveNum, elderCount);
		    PlayerPrefs.SetInt("uncommonCount" + saveNum, uncommonCount);
		    PlayerPrefs.SetInt("altarCount" + saveNum, altarCount);
		    PlayerPrefs.SetInt("questCount" + saveNum, questCount);
		    PlayerPrefs.SetInt("biomeCount" + saveNum, biomeCount);
		    PlayerPrefs.SetString("currentBiome" + saveNum, currentBiome);
		    // With a length of 20, this branch covers counts 19 to 1; count 0 goes to the exit
		    // search below.
		    if (biomeCount != 0) {
		        if (biomeCount == origBiomeCount - 1) {
		            curIndex = 0;
					// Looks for a prefab named with "entrance". If the pool has none, newPiece
					// stays null and the retry path runs.
					for (curIndex = 0; curIndex<terrainObjects.Length; curIndex++) 
					{
						curObject = terrainObjects[curIndex].name.IndexOf("entrance");
						if (curObject != -1) 
						{
							if (!isMultiplayer) 
							{
								newPiece = (GameObject)Instantiate(terrainObjects[curIndex], lastEndPosition, Quaternion.Euler(0, 0, 0));
							}
							else 
							{
								newPiece = (GameObject)Network.Instantiate(terrainObjects[curIndex], lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
							}
						}
					}
		        }
		        else {
		            usePuzzle = true;
		            // Karma and power ranks are read fresh for each normal block. The ranks pick
		            // which statue checkForDarkPower or checkForLightPower looks for.
		            darkKarma = PlayerPrefs.GetFloat("darkKarma" + saveNum);
		            lightKarma = PlayerPrefs.GetFloat("lightKarma" + saveNum);
		            darkPowerRank = PlayerPrefs.GetInt("darkPowerRank" + saveNum)*1;
		            lightPowerRank = PlayerPrefs.GetInt("lightPowerRank" + saveNum)*1;
		            powerLimit = PlayerPrefs.GetInt("powerLimit" + saveNum);
		            tempBlock = null;
		            // Range(0, 4) gives 0 to 3, so a statue is tried on one normal block in four
		            // while canSpawnStatue holds.
		            numRandomizer = Random.Range(0, 4);
		            if (numRandomizer == 3 && canSpawnStatue) {
		                // statueVariable is the light share of karma, from 0 to 1. The dark statue
		                // is placed when the roll is above it, so a larger dark share favours the
		                // dark statue. With both karmas at 0 the division is 0/0 (NaN), and the
		                // equality check below then sets 0.5.
		                statueVariable = lightKarma/(darkKarma+lightKarma);
		                if (darkKarma == 0 && lightKarma != 0) 
						{
							statueVariable = 1;
						}
		                if (darkKarma != 0 && lightKarma == 0) 
						{
							statueVariable = 0;
						}
		                if (darkKarma == lightKarma) 
						{
							statueVariable = 0.5f;
						}
		                // For example, dark 3 and light 1 give 0.25, so rolls above 0.25, about
		                // three in four, look for a dark statue.
		                statueRand = Random.Range(0f, 1f);
		                if (statueVariable < statueRand) {
		                    // The lookup searches only the current pool. If this biome lacks the
		                    // statue for the rank, it returns null, usePuzzle stays true, and the
		                    // normal choice below runs instead.
		                    tempBlock = checkForDarkPower((int) darkPowerRank);
		                    if (tempBlock != null) {
		                        if (!isMultiplayer) 
		                        {
		                        	newPiece = (GameObject)Instantiate(tempBlock, lastEndPosition, Quaternion.Euler(0, 0, 0));
		                        }
		                        else 
		                        {
		                        	newPiece = (GameObject)Network.Instantiate(tempBlock, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
		                        }
		                        usePuzzle = false;
		                        // Clearing the flag stops further statues until Update rolls the
		                        // next biome.
		                        canSpawnStatue = false;
		                    }
		                }
		                else {
		                    tempBlock = checkForLightPower((int) lightPowerRank);
		                    if (tempBlock != null) {
		                        if (!isMultiplayer) 
		                        {
		                        	newPiece = (GameObject)Instantiate(tempBlock, lastEndPosition, Quaternion.Euler(0, 0, 0));
		                        }
		                        else 
		                        {
		                        	newPiece = (GameObject)Network.Instantiate(tempBlock, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
		                        }
		                        usePuzzle = false;
		                        canSpawnStatue = false;
		                    }
		                }
		            }
		            if (usePuzzle) 
					{
		                // decider runs from 0 to 20. Its bands: 0-1 uncommon, 2 save, 3-5 quest,
		                // 6-20 puzzle, with 7 also altar, 8-11 also lesscommon and 12-20 also
		                // common. The puzzle band overlaps the last three, so for example decider
		                // 9 puts both puzzle and lesscommon prefabs into one list and picks among
		                // them evenly.
		                decider = Random.Range(0, 21);
		                temporaryBlocks = new Array();
		                blockType = null;
		    			// Uncommon blocks need a 2 in 21 roll and an expired cooldown. Each match
		    			// resets the cooldown to 8.
		    			if (decider >= 0 && decider <= 1 && uncommonCount <= 0) 
						{
							curIndex = 0;
							for (curIndex = 0; curIndex < terrainObjects.Length; curIndex++) 
							{
								curObject = terrainObjects[curIndex].name.IndexOf("-uncommon-");
								if (curObject != -1) 
								{
									temporaryBlocks.Add(terrainObjects[curIndex]);
									uncommonCount = 8;
									PlayerPrefs.SetInt("uncommonCount" + saveNum, uncommonCount);
									blockType = "Uncommon";
								}
							}
						}
						// Save blocks need the single value 2 and an expired cooldown, which then
						// resets to 10.
						if (decider == 2 && saveCount <= 0) 
						{
							curIndex = 0;
							for (curIndex = 0; curIndex < terrainObjects.Length; curIndex++) 
							{
								curObject = terrainObjects[curIndex].name.IndexOf("save");
								if (curObject != -1) 
								{
									temporaryBlocks.Add(terrainObjects[curIndex]);
									saveCount = 10;
									PlayerPrefs.SetInt("saveCount" + saveNum, saveCount);
									blockType = "Save";
								}
							}
						}
						// Quest rolls are 3 in 21 once questCount is at or below 0. In single
						// player the current quest stage picks the block; on a server an elder
						// block is used.
						if (decider >= 3 && decider <= 5 && questCount <= 0) 
						{
							thechosenOne = null;
							if (!isMultiplayer) 
							{
								thechosenOne = getQuestBlock();
							}
							else 
							{
								thechosenOne = getElderBlock();
							}
							if (thechosenOne != null) 
							{
								temporaryBlocks.Add(thechosenOne);
								blockType = "Quest";
							}
						}
						if (decider >= 6) 
						{
							curIndex = 0;
							for (curIndex = 0; curIndex < terrainObjects.Length; curIndex++) 
							{
								curObject = terrainObjects[curIndex].name.IndexOf("-puzzle");
								if (curObject != -1) 
								{
									temporaryBlocks.Add(terrainObjects[curIndex]);
									blockType = "Puzzle";
								}
							}
						}
						// Altars also need the game unfinished and relicStage above 0. A match
						// adds altars to the puzzles already gathered for decider 7 and resets the
						// altar cooldown to 20.
						if (decider == 7 && altarCount <= 0 && gameFinished == 0 && PlayerPrefs.GetInt("relicStage" + saveNum) > 0) 
						{
							curIndex = 0;
							for (curIndex = 0; curIndex < terrainObjects.Length; curIndex++) 
							{
								curObject = terrainObjects[curIndex].name.IndexOf("-altar");
								if (curObject != -1) 
								{
									temporaryBlocks.Add(terrainObjects[curIndex]);
									altarCount = 20;
									PlayerPrefs.SetInt("altarCount" + saveNum, altarCount);
									blockType = "Altar";
								}
							}
						}
						if (decider >= 8 && decider <= 11) 
						{
							curIndex = 0;
							for (curIndex = 0; curIndex < terrainObjects.Length; curIndex++) 
							{
								curObject = terrainObjects[curIndex].name.IndexOf("-lesscommon");
								if (curObject != -1) 
								{
									temporaryBlocks.Add(terrainObjects[curIndex]);
									blockType = "Less Common";
								}
							}
						}
						// blockType ends as the last type that matched; it is only used in the
						// failure message below.
						if (decider > 11) 
						{
							curIndex = 0;
							for (curIndex = 0; curIndex < terrainObjects.Length; curIndex++) 
							{
								curObject = terrainObjects[curIndex].name.IndexOf("-common-");
								if (curObject != -1) 
								{
									temporaryBlocks.Add(terrainObjects[curIndex]);
									blockType = "Common";
								}
							}
						}
						noblock = true;
						notrain = 0;
						thechosenOne = null;
						// Unity's integer Random.Range returns 0 when both bounds are 0, and that
						// pick is never used, since both branches below need at least one
						// candidate.
						randomPick = Random.Range(0, temporaryBlocks.length);
						// Two or more candidates take the random index; a single candidate is
						// handled below with index 0.
						if (temporaryBlocks.length != 0 && temporaryBlocks.length != 1) 
						{
							thechosenOne = temporaryBlocks[randomPick] as GameObject;
		                   	matchId = PlayerPrefs.GetInt("matchesPickup" + saveNum);
		                   	// Two specific prefabs are gated on matchesPickup: the train block is
		                   	// withheld when it is 1 and the iceberg block when it is 0. A withheld
		                   	// block leaves newPiece null, so the pass retries.
		                   	if (thechosenOne.name == "desert-uncommon-large06train" && matchId == 1) 
		                   	{
		                   		randomPick = 0;
		                   		noblock = false;
		                   		print("train block stopped from spawning");
		                   	}
		                   	if (thechosenOne.name == "snow-uncommon-iceberg-large05" && matchId == 0) 
		                   	{
		                   		randomPick = 0;
		                   		noblock = false;
		                   		print("whale block stopped from spawning");
		                   	}
							// A name containing "dash" needs dashPower 1. With several candidates,
							// a server never places such a block, so it retries.
							notrain = thechosenOne.name.IndexOf("dash");
							if (noblock) 
							{
								if (notrain == -1) 
								{
									if (!isMultiplayer) 
									{
										newPiece = (GameObject)Instantiate(temporaryBlocks[randomPick] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0));
									}
									else 
									{
										newPiece = (GameObject)Network.Instantiate(temporaryBlocks[randomPick] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
									}
								}
								else if (PlayerPrefs.GetInt("dashPower" + saveNum) == 1) 
								{
									if (!isMultiplayer) 
									{
										newPiece = (GameObject)Instantiate(temporaryBlocks[randomPick] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0));
									}
									else 
									{
										print("DASH BLOCK CAME UP IN MULTIPLAYER, RETRYING");
									}
								}
								else 
								{
									print("BLOCK THAT REQUIRES DASH SHOWED UP. HAVE TO RETRY.");
								}
							}
						}
						// The single-candidate case applies the same gates. Here a dash block with
						// dashPower 1 is placed on a server too, with Network.Instantiate.
						if (temporaryBlocks.length == 1) 
						{
		                   	noblock = true;
		                   	thechosenOne = temporaryBlocks[0] as GameObject;
		                   	matchId = PlayerPrefs.GetInt("matchesPickup" + saveNum);
		                   	if (thechosenOne.name == "desert-uncommon-large06train" && matchId == 1) 
		                   	{
		                   		randomPick = 0;
		                   		noblock = false;
		                   		print("train block stopped from spawning");
		                   	}
		                   	if (thechosenOne.name == "snow-uncommon-iceberg-large05" && matchId == 0) 
		                   	{
		                   		randomPick = 0;
		                   		noblock = false;
		                   		print("whale block stopped from spawning");
		                   	}
							notrain = thechosenOne.name.IndexOf("dash");
							if (noblock) 
							{
								if (notrain == -1) 
								{
									if (!isMultiplayer) 
									{
										newPiece = (GameObject)Instantiate(temporaryBlocks[0] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0));
									}
									else 
									{
										newPiece = (GameObject)Network.Instantiate(temporaryBlocks[0] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
									}
								}
								else if (PlayerPrefs.GetInt("dashPower" + saveNum) == 1) 
								{
									if (!isMultiplayer) 
									{
										newPiece = (GameObject)Instantiate(temporaryBlocks[0] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0));
									}
									else 
									{
										newPiece = (GameObject)Network.Instantiate(temporaryBlocks[0] as GameObject, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
									}
								}
								else 
								{
									print("BLOCK THAT REQUIRES DASH SHOWED UP. HAVE TO RETRY");
								}
							}
						}
						// An empty list leaves newPiece null and triggers the retry after the
						// message.
						if (temporaryBlocks.length == 0) 
						{
							if (blockType == null) 
							{
								print("No block was chosen. Requirements were not met for given type.");
							}
							else
							{
								print("Failed to choose " + blockType + " block.");
							}
						}
		            }
		        }
		    }
		    else {
		        // Count 0 ends the biome with a prefab named with "exit"; Update then rolls the
		        // next biome on the following frame.
		        curIndex = 0;
				for (curIndex = 0; curIndex<terrainObjects.Length; curIndex++) 
				{
					curObject = terrainObjects[curIndex].name.IndexOf("exit");
					if (curObject != -1) 
					{
						if (!isMultiplayer) 
						{
							newPiece = (GameObject)Instantiate(terrainObjects[curIndex], lastEndPosition, Quaternion.Euler(0, 0, 0));
						}
						else 
						{
							newPiece = (GameObject)Network.Instantiate(terrainObjects[curIndex], lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
						}
					}
				}
		    }
		    // The block was created at lastEndPosition and is moved so its Start Point child lands
		    // there. For example, end (111.5, 0, 0) and Start Point local (-10, 2, 0) give
		    // position (121.5, -2, 0). Subtracting localPosition is exact here because the
		    // rotation is identity, provided the block has unit scale.
		    if (newPiece != null) {
		        // Recording the id makes loadBlock skip a saved record carrying it.
		        usedObjects.Add(withId);
		        newPiece.transform.parent = terrain.transform;
				newPiece.BroadcastMessage("receiveId", withId, SendMessageOptions.DontRequireReceiver);
				startPoint = newPiece.transform.Find("Start Point").gameObject;
				newPiece.transform.position = lastEndPosition - startPoint.transform.localPosition;
				tempFloat = 0;
				tempVector = newPiece.transform.position;
				// z is forced to 0 so every block lies in one plane.
				tempVector.z = tempFloat;
				newPiece.transform.position = tempVector;
		        endPoint = newPiece.transform.Find("End Point").gameObject;
		        // The new End Point becomes the attach point for the next spawn and is persisted
		        // for the slot.
		        lastEndPosition = endPoint.transform.position;
		        PlayerPrefs.SetFloat("lastPosX" + saveNum, endPoint.transform.position.x);
		        PlayerPrefs.SetFloat("lastPosY" + saveNum, endPoint.transform.position.y);
		        BroadcastMessage("replaceLastPos", endPoint.transform.position, SendMessageOptions.DontRequireReceiver);
		        // The record format is "<id><type>name</type><x>..</x><y>..</y><z>..</z></id>".
		        // Unity names instantiated objects with a "(Clone)" suffix, which loadBlock strips
		        // off.
		        tempString = "<" + withId + "><type>" + newPiece.transform.name + "</type><x>" + newPiece.transform.position.x + "</x><y>" + newPiece.transform.position.y + "</y><z>" + newPiece.transform.position.z + "</z></" + withId + ">";
		        BroadcastMessage("CreateXML", tempString, SendMessageOptions.DontRequireReceiver);
		    }
		    else {
		        // No prefab was placed on this pass (wrong type, a filter hit, or a dash or match
		        // gate blocked it). The counters are restored and the whole choice is retried
		        // with the same id. An entrance or exit that was due but that the biome has no
		        // prefab for is passed over: its count is kept, so the retry takes another block.
		        // The recursion only ends once some roll yields a block, so a biome with no other
		        // matching prefabs can recurse without end.
		        if (biomeCount != 0 && biomeCount != origBiomeCount - 1) {
		            biomeCount++;
		        }
		        elderCount++;
		        saveCount++;
		        uncommonCount++;
		        questCount++;
		        altarCount++;
		        spawnNewBlock(withId);
		    }
		}
		else {
			if (!isMultiplayer) 
			{
				newPiece = (GameObject)Instantiate(testBlock, lastEndPosition, Quaternion.Euler(0, 0, 0));
			}
			else 
			{
				newPiece = (GameObject)Network.Instantiate(testBlock, lastEndPosition, Quaternion.Euler(0, 0, 0), 0);
			}
		    // Cleared so the test block is placed only once.
		    testBlock = null;
		    newPiece.transform.parent = terrain.transform;
		    newPiece.BroadcastMessage("receiveId", withId, SendMessageOptions.DontRequireReceiver);
			startPoint = newPiece.transform.Find("Start Point").gameObject;
			newPiece.transform.position = lastEndPosition - startPoint.transform.localPosition;
			tempFloat2 = 0;
			tempVector2 = newPiece.transform.position;
			tempVector2.z = tempFloat2;
			newPiece.transform.position = tempVector2;
		    endPoint = newPiece.transform.Find("End Point").gameObject;
		    lastEndPosition = endPoint.transform.position;
		    PlayerPrefs.SetFloat("lastPosX" + saveNum, endPoint.transform.position.x);
		    PlayerPrefs.SetFloat("lastPosY" + saveNum, endPoint.transform.position.y);
		    tempString = "<" + withId + "><type>" + newPiece.transform.name + "</type><x>" + newPiece.transform.position.x + "</x><y>" + newPiece.transform.position.y + "</y><z>" + newPiece.transform.position.z + "</z></" + withId + ">";
		    BroadcastMessage("CreateXML", tempString, SendMessageOptions.DontRequireReceiver);
		    newPiece = null;
		}
	}
	
	/// <summary>
	/// Coroutine that recreates one saved record. It finds the prefab by name in allTerrain, reads
	/// the position and id, skips ids already in usedObjects, places the block under terrain, waits
	/// 0.1 s, broadcasts alreadyUsed, and repositions the player when the block is the player's
	/// saved block and one of the two train prefabs.
	/// </summary>
	public IEnumerator loadBlock (string blockInfo)
	{
		var type1 = blockInfo.IndexOf("<type>");
		var type2 = blockInfo.IndexOf("</type>");
		// The length drops the 6 characters of "<type>" and the 7 of "(Clone)". For
		// "<type>orchard-elder01(Clone)</type>", type2 - type1 is 28, so 28 - 13 = 15 characters
		// give "orchard-elder01".
		var blockType = blockInfo.Substring(type1+6, (type2-type1)-13); //<type>
		var blockNumber = -1;
		int i;
		// Setting i to the length ends the loop at the first matching name.
		for (i = 0; i<allTerrain.Length; i++) 
		{
			var objectName = allTerrain[i].name;
			if (objectName == blockType) 
			{
				blockNumber = i;
				i = allTerrain.Length;
			}
		}
		// When no prefab name matches, blockNumber stays -1 and the record is skipped.
		if (blockNumber == -1) 
		{
			print("NO BLOCK WAS FOUND WHEN LOOKING TO LOAD A NEW BLOCK");
			yield break;
		}
		var x1 = blockInfo.IndexOf("<x>");
		var x2 = blockInfo.IndexOf("</x>");
		// The length drops "<x>". For "<x>37</x>", x2 - x1 is 5, so 2 characters give "37"; y and
		// z work the same way.
		var blockX = blockInfo.Substring(x1+3, (x2-x1)-3); //<x>
		var xFloat = UnityBuiltins.parseFloat(blockX); //(for when you have actual numbers in a string)
		var y1 = blockInfo.IndexOf("<y>");
		var y2 = blockInfo.IndexOf("</y>");
		var blockY = blockInfo.Substring(y1+3, (y2-y1)-3); //<y>
		var yFloat = UnityBuiltins.parseFloat(blockY); //(for when you have actual numbers in a string)
		var z1 = blockInfo.IndexOf("<z>");
		var z2 = blockInfo.IndexOf("</z>");
		var blockZ = blockInfo.Substring(z1+3, (z2-z1)-3); //<z>
		var zFloat = UnityBuiltins.parseFloat(blockZ); //(for when you have actual numbers in a string)
		// This holds only when the record begins with "<" at index 0, as both writers produce. For
		// "<12><type>", bracket2 is 3, so Substring(1, 2) gives "12".
		var bracket1 = blockInfo.IndexOf("<");
		var bracket2 = blockInfo.IndexOf(">");
		var idString = blockInfo.Substring(bracket1+1, bracket2-1); //<
		var id = UnityBuiltins.parseInt(idString); //(for when you have actual numbers in a string)
		// Seeds the list the same way as Start, in case this runs first.
		if (usedObjects == null) usedObjects = new Array(new object[]{0, 1, 2});
		int arrayCount;
		for (arrayCount = 0; arrayCount<usedObjects.length; arrayCount++) 
		{
			var arrayObj = usedObjects[arrayCount];
			// Ids are stored boxed, and object.Equals compares boxed ints by value.
			if (object.Equals(arrayObj, id)) 
			{
				id = -1; //this id is already used!
				arrayCount = usedObjects.length;
			}
		}
		if (id != -1) 
		{
			usedObjects.Add(id);
			GameObject newBlock = null;
			if (!isMultiplayer) 
			{
				newBlock = (GameObject)Instantiate(allTerrain[blockNumber], new Vector3(xFloat, yFloat, zFloat), Quaternion.Euler(0, 0, 0));
			}
			else 
			{
				newBlock = (GameObject)Network.Instantiate(allTerrain[blockNumber], new Vector3(xFloat, yFloat, zFloat), Quaternion.Euler(0, 0, 0), 0);
			}
			newBlock.transform.parent = terrain.transform;
			newBlock.BroadcastMessage("receiveId", id, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.1f); //need this for slower computers to have objects hit each other
			// Unity's null check also catches a block destroyed during the wait.
			if (newBlock != null) { newBlock.BroadcastMessage("alreadyUsed", SendMessageOptions.DontRequireReceiver); }
			// The player's saved block decides whether the player needs moving; only the two train
			// prefabs trigger repositionPlayer.
			if (id == PlayerPrefs.GetInt("playerBlock" + saveNum)) //current block
			{
				if (allTerrain[blockNumber].name == "desert-uncommon-large06train" || allTerrain[blockNumber].name == "desert-uncommon-large07train") 
				{
					repositionPlayer();
				}
			}
		}
	}
	
	/// <summary>
	/// Removes the given id from usedObjects, so a later record with that id is loaded again rather
	/// than skipped.
	/// </summary>
	public void removeBlockId (int theId)
	{
		int arrayCount;
		for (arrayCount = 0; arrayCount<usedObjects.length; arrayCount++) 
		{
			var arrayObj = usedObjects[arrayCount];
			if (object.Equals(theId, arrayObj)) 
			{
				usedObjects.RemoveAt(arrayCount);
			}
		}
	}
	
	/// <summary>
	/// Maps dark rank 0 to 4 to one statue name substring and returns the last prefab in the
	/// current pool containing it. It returns null for any other rank, or when the current biome
	/// has no such prefab.
	/// </summary>
	public GameObject checkForDarkPower (int darkPowerRank)
	{
		print("DARK POWER PUZZLE SEARCHING: " + darkPowerRank);
		GameObject thechosenOne = null;
		int curObject1;
		int curIndex1;
		if (darkPowerRank == 0) {
		    curIndex1 = 0;
			for (curIndex1 = 0; curIndex1<terrainObjects.Length; curIndex1++) 
			{
				curObject1 = terrainObjects[curIndex1].name.IndexOf("cave-statue-fire");
				if (curObject1 != -1) 
				{
					thechosenOne = terrainObjects[curIndex1];
				}
			}
		}
		if (darkPowerRank == 1) {
		    curIndex1 = 0;
			for (curIndex1 = 0; curIndex1<terrainObjects.Length; curIndex1++) 
			{
				curObject1 = terrainObjects[curIndex1].name.IndexOf("snow-statue-ice");
				if (curObject1 != -1) 
				{
					thechosenOne = terrainObjects[curIndex1];
				}
			}
		}
		if (darkPowerRank == 2) {
		    curIndex1 = 0;
			for (curIndex1 = 0; curIndex1<terrainObjects.Length; curIndex1++) 
			{
				curObject1 = terrainObjects[curIndex1].name.IndexOf("orchard-statue-hailstorm");
				if (curObject1 != -1) 
				{
					thechosenOne = terrainObjects[curIndex1];
				}
			}
		}
		if (darkPowerRank == 3) {
		    curIndex1 = 0;
			for (curIndex1 = 0; curIndex1<terrainObjects.Length; curIndex1++) 
			{
				curObject1 = terrainObjects[curIndex1].name.IndexOf("desert-statue-fireshield");
				if (curObject1 != -1) 
				{
					thechosenOne = terrainObjects[curIndex1];
				}
			}
		}
		if (darkPowerRank == 4) {
		    curIndex1 = 0;
			for (curIndex1 = 0; curIndex1<terrainObjects.Length; curIndex1++) 
			{
				curObject1 = terrainObjects[curIndex1].name.IndexOf("snow-statue-lightning");
				if (curObject1 != -1) 
				{
					thechosenOne = terrainObjects[curIndex1];
				}
			}
		}
		return thechosenOne;
	}
	
	/// <summary>
	/// Same lookup as checkForDarkPower for light ranks 0 to 4, with their own statue names. Other
	/// ranks, or a pool without the prefab, give null.
	/// </summary>
	public GameObject checkForLightPower (int lightPowerRank)
	{
		print("LIGHT POWER PUZZLE SEARCHING");
		GameObject thechosenOne = null;
		int curObject1;
		int curIndex1;
		if (lightPowerRank == 0) {
			curIndex1 = 0;
			for (curIndex1 = 0; curIndex1<terrainObjects.Length; curIndex1++) 
			{
				curObject1 = terrainObjects[curIndex1].name.IndexOf("cliff-statue-light");
				if (curObject1 != -1) 
				{
					thechosenOne = terrainObjects[curIndex1];
				}
			}
		}
		if (lightPowerRank == 1) {
			curIndex1 = 0;
			for (curIndex1 = 0; curIndex1<terrainObjects.Length; curIndex1++) 
			{
				curObject1 = terrainObjects[curIndex1].name.IndexOf("jungle-statue-vine");
				if (curObject1 != -1) 
				{
					thechosenOne = terrainObjects[curIndex1];
				}
			}
		}
		if (lightPowerRank == 2) {
			curIndex1 = 0;
			for (curIndex1 = 0; curIndex1<terrainObjects.Length; curIndex1++) 
			{
				curObject1 = terrainObjects[curIndex1].name.IndexOf("swamp-statue-teleport");
				if (curObject1 != -1) 
				{
					thechosenOne = terrainObjects[curIndex1];
				}
			}
		}
		if (lightPowerRank == 3) {
			curIndex1 = 0;
			for (curIndex1 = 0; curIndex1<terrainObjects.Length; curIndex1++) 
			{
				curObject1 = terrainObjects[curIndex1].name.IndexOf("orchard-statue-divine");
				if (curObject1 != -1) 
				{
					thechosenOne = terrainObjects[curIndex1];
				}
			}
		}
		if (lightPowerRank == 4) {
			curIndex1 = 0;
			for (curIndex1 = 0; curIndex1<terrainObjects.Length; curIndex1++) 
			{
				curObject1 = terrainObjects[curIndex1].name.IndexOf("desert-statue-tame");
				if (curObject1 != -1) 
				{
					thechosenOne = terrainObjects[curIndex1];
				}
			}
		}
		return thechosenOne;
	}
	
	/// <summary>
	/// Maps the saved quest number and stage to a prefab name substring. The pairs do not overlap,
	/// so at most one name is chosen. The first prefab in the current pool containing it is
	/// returned, and questCount becomes 10 while altarCount gains 5. An unknown pair, or a name
	/// missing from this biome, returns null, and spawnNewBlock then retries.
	/// </summary>
	public GameObject getQuestBlock ()
	{
		print("Started looking for a quest block...");
		var questNum = PlayerPrefs.GetInt("questNum" + saveNum);
		var questStage = PlayerPrefs.GetInt("questStage" + saveNum);
		string objectName = null;
		if (questNum == 1 && questStage == 2 || questNum == 2 && questStage == 1) 
		{
			objectName = "hermit";
		}
		if (questNum == 2 && questStage == 3) 
		{
			objectName = "elder01";
		}
		if (questNum == 3 && questStage == 1) 
		{
			objectName = "leap";
		}
		if (questNum == 3 && questStage == 2 || questNum == 4 && questStage == 1) 
		{
			objectName = "sadwoman";
		}
		if (questNum == 4 && questStage == 2 || questNum == 5 && questStage == 1) 
		{
			objectName = "priest";
		}
		if (questNum == 5 && questStage == 2) 
		{
			objectName = "ghost";
		}
		if (questNum == 6 && questStage == 1) 
		{
			objectName = "oasis";
		}
		if (questNum == 6 && questStage == 2) 
		{
			objectName = "ghost";
		}
		if (questNum == 6 && questStage == 3) 
		{
			objectName = "elder01";
		}
		if (questNum == 7 && questStage == 1) 
		{
			objectName = "turtle";
		}
		if (questNum == 8 && questStage == 1) 
		{
			objectName = "elder01";
		}
		if (questNum == 8 && questStage == 2 || questNum == 9 && questStage == 1) 
		{
			objectName = "witch1";
		}
		if (questNum == 9 && questStage == 2 || questNum == 10 && questStage == 1) 
		{
			objectName = "witch2";
		}
		if (questNum == 10 && questStage == 2 || questNum == 11 && questStage == 1) 
		{
			objectName = "-sub";
		}
		if (questNum == 11 && questStage == 2) 
		{
			objectName = "elder01";
		}
		if (questNum == 12 && questStage == 1) 
		{
			objectName = "deer-rescue";
		}
		if (questNum == 12 && questStage == 2) 
		{
			objectName = "eagle";
		}
		if (questNum == 13 && questStage == 1 && gameFinished == 0) 
		{
			objectName = "altar";
		}
		GameObject thechosenOne = null;
		int curIndex;
		int curObject;
		// A null name means the pair has no mapping, so nothing can be placed for quests in any
		// biome.
		if (objectName != null && objectName != string.Empty) 
		{
			curIndex = 0;
			for (curIndex = 0; curIndex<terrainObjects.Length; curIndex++) 
			{
				curObject = terrainObjects[curIndex].name.IndexOf(objectName);
				if (curObject != -1) 
				{
					thechosenOne = terrainObjects[curIndex];
					questCount = 10;
					altarCount = altarCount + 5;
					PlayerPrefs.SetInt("altarCount" + saveNum, altarCount);
					PlayerPrefs.SetInt("questCount" + saveNum, questCount);
					print("Found quest block: " + thechosenOne.name + " - Should spawn now!");
					return thechosenOne;
				}
			}
		}
		else 
		{
			print("GOT STUCK WHEN LOOKING FOR QUEST. GAME BREAKING");
			return null;
		}
		return thechosenOne;
	}
	
	/// <summary>
	/// Server counterpart of getQuestBlock. It returns the first prefab containing "elder01" and
	/// pushes questCount to 50, or returns null when the current pool has none.
	/// </summary>
	public GameObject getElderBlock ()
	{
		string objectName = null;
		objectName = "elder01";
		GameObject thechosenOne = null;
		int curIndex;
		int curObject;
		for (curIndex = 0; curIndex<terrainObjects.Length; curIndex++) 
		{
			curObject = terrainObjects[curIndex].name.IndexOf(objectName);
			if (curObject != -1) 
			{
				thechosenOne = terrainObjects[curIndex];
				questCount = 50;
				PlayerPrefs.SetInt("questCount" + saveNum, questCount);
				print("Found elder block: " + thechosenOne.name + " - Should spawn now!");
				return thechosenOne;
			}
		}
		return thechosenOne;
	}
	
	/// <summary>
	/// Maps the quest state to a 1-based biome and subtracts 1 to give Update's 0-based index. For
	/// example, quest 1 stage 2 gives 2, so index 1, cliff. Random.Range(1, 7) gives 1 to 6, so
	/// index 0 to 5 and never jungle. An unmapped state gives -1, which matches no branch in
	/// Update, so the next frame rolls at random.
	/// </summary>
	public int forceBiome ()
	{
		print("Forcing a biome to spawn next");
		canSpawnStatue = true;
		var questNum = PlayerPrefs.GetInt("questNum" + saveNum);
		var questStage = PlayerPrefs.GetInt("questStage" + saveNum);
		int biomeSelect = 0;
		if (questNum == 1 && questStage == 2 || questNum == 2 && questStage == 1) 
		{
			biomeSelect = 2;
		}
		if (questNum == 2 && questStage == 3) 
		{
			biomeSelect = Random.Range(1, 7);
		}
		if (questNum == 3 && questStage == 1) 
		{
			biomeSelect = 2;
		}
		if (questNum == 3 && questStage == 2 || questNum == 4 && questStage == 1) 
		{
			biomeSelect = 6;
		}
		if (questNum == 4 && questStage == 2 || questNum == 5 && questStage == 1) 
		{
			biomeSelect = 3;
		}
		if (questNum == 5 && questStage == 2) 
		{
			biomeSelect = 3;
		}
		if (questNum == 6 && questStage == 1) 
		{
			biomeSelect = 6;
		}
		if (questNum == 6 && questStage == 2) 
		{
			biomeSelect = 3;
		}
		if (questNum == 6 && questStage == 3) 
		{
			biomeSelect = Random.Range(1, 7);
		}
		if (questNum == 7 && questStage == 1) 
		{
			biomeSelect = 4;
		}
		if (questNum == 8 && questStage == 1) 
		{
			biomeSelect = Random.Range(1, 7);
		}
		if (questNum == 8 && questStage == 2 || questNum == 9 && questStage == 1) 
		{
			biomeSelect = 4;
		}
		if (questNum == 9 && questStage == 2 || questNum == 10 && questStage == 1) 
		{
			biomeSelect = 1;
		}
		if (questNum == 10 && questStage == 2 || questNum == 11 && questStage == 1) 
		{
			biomeSelect = 2;
		}
		if (questNum == 11 && questStage == 2) 
		{
			biomeSelect = Random.Range(1, 7);
		}
		if (questNum == 12 && questStage == 1) 
		{
			biomeSelect = 5;
		}
		if (questNum == 12 && questStage == 2) 
		{
			biomeSelect = 2;
		}
		if (questNum == 13 && questStage == 1) 
		{
			biomeSelect = Random.Range(1, 7);
		}
		biomeSelect--;
		return biomeSelect;
	}
	
	/// <summary>
	/// Broadcasts returnMatchId with the player's saved block id to every object under terrain.
	/// matchedId is the method that takes a position back and moves the player.
	/// </summary>
	public void repositionPlayer ()
	{
		var tempID = PlayerPrefs.GetInt("playerBlock" + saveNum);
		terrain.BroadcastMessage("returnMatchId", tempID, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Moves the object tagged "Player" to pos offset by 2 to the right and 6 up. Nothing happens
	/// when no such object exists.
	/// </summary>
	public void matchedId (Vector3 pos)
	{
		GameObject thePlayer = GameObject.FindGameObjectWithTag("Player");
		if (thePlayer != null) 
		{
			thePlayer.transform.position = pos + new Vector3(2.0f, 6.0f, 0);
		}
	}
}
