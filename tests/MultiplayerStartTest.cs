/*
 * Starts a two-player game on top of stale slot-0 prefs. After one frame, emptyMultiplayerData
 * must have written three blocks to SaveData0.xml and reset the slot-0 keys to their starting
 * values.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MultiplayerStartTest : GameTest
{
	[Fact]
	public void ATwoPlayerGameWritesSlotZerosThreeBlocksAndResetsItsKeys()
	{
		// Slot 0 holds no file yet, and its keys are left from an earlier game in another slot's place.
		PlayerPrefs.SetInt("saveNum", 2);
		// Each key is given a value that differs from what the test expects afterwards, so a key
		// the reset misses fails the test.
		PlayerPrefs.SetInt("playerBlock0", 12);
		PlayerPrefs.SetInt("health0", 3);
		PlayerPrefs.SetFloat("hunger0", 1.5f);
		PlayerPrefs.SetInt("dashPower0", 1);
		PlayerPrefs.SetInt("slot15Amount0", 4);
		PlayerPrefs.SetInt("assign6Id0", 19);
		PlayerPrefs.SetString("currentBiome0", "desert");
		PlayerPrefs.SetInt("enemyCount0", 80);

		// One Step is enough, so the data is written when the component first runs.
		new GameObject("multiplayerData", typeof(emptyMultiplayerData));
		Step();

		Assert.Empty(Debug.errors);
		// The blocks are 37 units apart, at x 0, 37 and 74, and the first one is the save block.
		Assert.Equal(new[]
		{
			"<0><type>orchard-save-large01(Clone)</type><x>0</x><y>0</y><z>0</z></0>",
			"<1><type>orchard-uncommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>",
			"<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>",
		}, File.ReadAllLines(Path.Combine(dataPath, "SaveData0.xml")));
		Assert.Equal(0, PlayerPrefs.GetInt("saveNum"));
		// playerBlock0 resets to -1, health0 and hunger0 to 10, and every other key to 0 or to an
		// empty string.
		Assert.Equal(-1, PlayerPrefs.GetInt("playerBlock0"));
		Assert.Equal(10, PlayerPrefs.GetInt("health0"));
		Assert.Equal(10f, PlayerPrefs.GetFloat("hunger0"));
		Assert.Equal(0, PlayerPrefs.GetInt("dashPower0"));
		Assert.Equal(0, PlayerPrefs.GetInt("slot15Amount0"));
		Assert.Equal(0, PlayerPrefs.GetInt("assign6Id0"));
		Assert.Equal("", PlayerPrefs.GetString("currentBiome0"));
		Assert.Equal(0, PlayerPrefs.GetInt("enemyCount0"));
	}
}
