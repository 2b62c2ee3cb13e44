using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldLoadTest : GameTest
{
	static readonly string[] types = { "orchard-entrance01", "orchard-save-large01", "orchard-common-large02", "orchard-lesscommon-large01", "orchard-common-large02", "orchard-lesscommon-large01", "orchard-exit01", "orchard-common-large02" };

	[Fact]
	public void StartingAgainRestoresTheBlocksAroundThePlayersBlock()
	{
		// Slot 2 as a game left it with the player on block 6: blocks 3 to 10 and the next block's
		// place, each as mainTerrain records it, except that block 4 has gone missing from the file.
		Scenes.NewGame(2);
		string file = dataPath + "/SaveData2.xml";
		for (int id = 3; id <= 10; id++)
			if (id != 4)
				File.AppendAllText(file, "\n<" + id + "><type>" + types[id - 3] + "(Clone)</type><x>" + (111.5f + 37.5f * (id - 3)) + "</x><y>0</y><z>0</z></" + id + ">");
		File.AppendAllText(file, "\n<lastEndPosition><x>411.5</x><y>0</y></lastEndPosition>");
		PlayerPrefs.SetInt("playerBlock2", 6);
		PlayerPrefs.SetFloat("playerX2", 230);
		PlayerPrefs.SetFloat("playerY2", 1);
		PlayerPrefs.SetFloat("lastPosX2", 411.5f);
		PlayerPrefs.SetString("currentBiome2", "orchard");

		var deer = Scenes.WorldLevel();
		Seconds(1);

		// Blocks 3 to 9 lie within three of the player's block; the missing one is passed over.
		var blocks = GameObject.Find("Terrain").GetComponentsInChildren<blockId>();
		Assert.Equal(new[] { 0, 1, 2, 3, 5, 6, 7, 8, 9 }, blocks.Select(b => b.id).OrderBy(id => id));
		foreach (var b in blocks.Where(b => b.id > 2))
		{
			Assert.Equal(types[b.id - 3] + "(Clone)", b.name);
			Assert.Equal(new Vector3(111.5f + 37.5f * (b.id - 3), 0, 0), b.transform.position);
		}
		Assert.Equal(new Vector3(230, 1, 0.5f), deer.transform.position);
		Assert.Equal(6, PlayerPrefs.GetInt("playerBlock2"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ADeerThatWalksOffTheWorldIsPutBackOnItsBlock()
	{
		Input.SetJoystickNames("pad");
		Scenes.NewGame(2);
		var deer = Scenes.WorldLevel();
		Seconds(4.5f);
		Input.SetAxis("p1horizontal", -1);
		Seconds(0.5f);
		Input.SetAxis("p1horizontal", 0);
		Assert.True(deer.transform.position.x < -1);
		// After a second with nothing below, the deer is set above its block, and lands on it.
		Seconds(2);
		Assert.Equal(2, deer.transform.position.x, 2);
		Assert.Equal(1, deer.transform.position.y, 2);
		Assert.Equal(0, PlayerPrefs.GetInt("playerBlock2"));
		Assert.Empty(Debug.errors);
	}
}
