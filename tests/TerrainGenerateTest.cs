using System.Linq;
using UnityEngine;
using Xunit;

public class TerrainGenerateTest : GameTest
{
	/// <summary>The deer, set on block 2, walks right for 8 s and stops; returns the terrain's blocks.</summary>
	static blockId[] WalkRight(GameObject deer)
	{
		deer.transform.position = new Vector3(80, 1, 0.5f);
		Seconds(4.5f);
		Input.SetAxis("p1horizontal", 1);
		Seconds(8);
		Input.SetAxis("p1horizontal", 0);
		Seconds(0.5f);
		return GameObject.Find("Terrain").GetComponentsInChildren<blockId>();
	}

	[Fact]
	public void WalkingRightAddsFilledBlocksOneAfterAnother()
	{
		Input.SetJoystickNames("pad");
		Scenes.NewGame(2);
		var deer = Scenes.WorldLevel();
		var blocks = WalkRight(deer);

		// Each block the deer reaches adds the one after it, once, at the end of the last; the first
		// block of the slot's biome is its entrance.
		int playerBlock = PlayerPrefs.GetInt("playerBlock2");
		var under = blocks[playerBlock].transform;
		Assert.InRange(deer.transform.position.x, under.Find("Start Point").position.x, under.Find("End Point").position.x);
		Assert.True(playerBlock >= 4);
		Assert.Equal(playerBlock + 2, blocks.Length);
		Assert.Equal("orchard-entrance01(Clone)", blocks[3].name);
		for (int i = 3; i < blocks.Length; i++)
		{
			Assert.Equal(i, blocks[i].id);
			Assert.StartsWith("orchard-", blocks[i].name);
			Assert.Equal(blocks[i - 1].transform.Find("End Point").position, blocks[i].transform.Find("Start Point").position);
		}

		// Every block's markers are filled and hidden; the creature above a fawn's stage is gone.
		var names = Object.FindObjectsOfType(typeof(Transform)).Select(t => t.name).ToList();
		Assert.Equal(blocks.Length, names.Count(n => n == "food(Clone)"));
		Assert.Equal(blocks.Length, names.Count(n => n == "creature(Clone)"));
		Assert.Equal(blocks.Length, names.Count(n => n == "loot(Clone)"));
		Assert.DoesNotContain("bigCreature(Clone)", names);
		Assert.DoesNotContain("Enemy", names);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ABiomeWithoutEntranceOrExitBlocksGoesOnWithItsOtherBlocks()
	{
		Input.SetJoystickNames("pad");
		Scenes.NewGame(2);
		// Two blocks left in the biome: the next one is due to be its entrance, the one after its exit.
		PlayerPrefs.SetInt("biomeCount2", 2);
		var deer = Scenes.WorldLevel();
		var main = GameObject.Find("Generators/MainTerrain").GetComponent<mainTerrain>();
		main.orchardTerrain = main.orchardTerrain.Where(b => !b.name.Contains("entrance") && !b.name.Contains("exit")).ToArray();
		var blocks = WalkRight(deer);
		Assert.True(blocks.Length >= 6);
		for (int i = 3; i < blocks.Length; i++)
		{
			Assert.Equal(i, blocks[i].id);
			Assert.Matches("^orchard-(save|lesscommon|common)-", blocks[i].name);
		}
		Assert.Empty(Debug.errors);
	}
}
