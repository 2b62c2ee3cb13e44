/*
 * Covers starting a new game from the main menu, once in an empty slot and once over a saved slot.
 * Each test checks three results: the slot's save file, the slot's PlayerPrefs keys and the scene
 * loaded afterwards. Both compare the save file line by line against startingBlocks, so a new
 * world is expected to hold exactly those three blocks, whatever the file held before. The first
 * test drives the menu with mouse clicks. The second uses keys and the pad, which also leaves
 * usingController stored as 1.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class NewGameTest : GameTest
{
	/// <summary>
	/// The three blocks a freshly written save must hold, one per line in this order, placed at x
	/// 0, 37 and 74.
	/// </summary>
	static readonly string[] startingBlocks =
	{
		"<0><type>orchard-save-large01(Clone)</type><x>0</x><y>0</y><z>0</z></0>",
		"<1><type>orchard-lesscommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>",
		"<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>",
	};

	[Fact]
	public void ANormalGameChosenByMouseInAnEmptySlotWritesItsFileResetsItsKeysAndFadesToTheGame()
	{
		// Slot 1 has no file, and its keys are left from a game that ended as a human, so the menu counts it empty.
		PlayerPrefs.SetInt("playerBlock1", 9);
		PlayerPrefs.SetInt("choseHuman1", 1);
		PlayerPrefs.SetInt("days1", 40);
		PlayerPrefs.SetInt("slot4Id1", 3);
		var scene = MainMenu.Open();

		MainMenu.Click(scene.manager.newGameButton.transform);
		// The slot reads Empty even though its keys are set, because it has no file.
		Assert.Equal("Empty", scene.slots[0].saveNum.text);
		MainMenu.Click(scene.slots[0]);
		MainMenu.Click(scene.manager.normalButton);

		Assert.Empty(Debug.errors);
		// ReadAllLines must give exactly these three lines, so nothing of a previous file may
		// remain.
		Assert.Equal(startingBlocks, File.ReadAllLines(Path.Combine(dataPath, "SaveData1.xml")));
		Assert.Equal(1, PlayerPrefs.GetInt("saveNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameMode1"));
		// playerBlock is reset to -1, while days and the slot item id left over from the old game
		// go to 0, and hunger starts full at 10.
		Assert.Equal(-1, PlayerPrefs.GetInt("playerBlock1"));
		Assert.Equal(0, PlayerPrefs.GetInt("choseHuman1"));
		Assert.Equal(0, PlayerPrefs.GetInt("days1"));
		Assert.Equal(0, PlayerPrefs.GetInt("slot4Id1"));
		Assert.Equal(10f, PlayerPrefs.GetFloat("hunger1"));
		// The level does not change at the click: the menu is still loaded right afterwards, and
		// the night scene only after two seconds have passed.
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Seconds(2);
		Assert.Equal("nightScene", Application.loadedLevelName);
	}

	[Fact]
	public void AHardcoreGameChosenByKeysAndPadOverASavedSlotWarnsThenOverwritesIt()
	{
		// Slot 2 holds a saved game: its keys and a file of many blocks.
		PlayerPrefs.SetInt("playerBlock2", 6);
		PlayerPrefs.SetInt("days2", 12);
		PlayerPrefs.SetInt("gameMode2", 1);
		PlayerPrefs.SetInt("slot3Id2", 5);
		// A fourth block after the three starting ones makes the file differ from startingBlocks,
		// so the equality check below passes only if the file is rewritten.
		File.WriteAllText(Path.Combine(dataPath, "SaveData2.xml"), string.Join("\n", startingBlocks) + "\n<3><type>cave-common01(Clone)</type><x>111</x><y>0</y><z>0</z></3>");
		// With a joystick name present, the pad presses below take effect, and usingController is
		// expected to be stored as 1 at the end.
		Input.SetJoystickNames("pad");
		var scene = MainMenu.Open();

		MainMenu.Tap(down => Input.SetButton("key1down", down));
		MainMenu.Tap(down => Input.SetKey(KeyCode.Return, down));
		// After Down then Return opens the slot list, the saved slot shows its number instead of
		// Empty.
		Assert.Equal("Save 2", scene.slots[1].saveNum.text);
		Assert.True(scene.slots[0].warningInfo.enabled);
		Assert.StartsWith("Warning: This will\noverwrite", scene.slots[0].warningInfo.text);
		// Right then jump, then down then jump, choose hardcore by pad; gameMode2 ends at 0, where
		// the normal game of the first test stored 1.
		MainMenu.Tap(right => Input.SetAxis("p1horizontal", right ? 1 : 0));
		MainMenu.Tap(down => Input.SetButton("p1jump", down));
		MainMenu.Tap(down => Input.SetAxis("p1vertical", down ? 1 : 0));
		MainMenu.Tap(down => Input.SetButton("p1jump", down));
		Seconds(2);

		Assert.Empty(Debug.errors);
		// The fourth block is gone, which shows the saved game was overwritten and not extended.
		Assert.Equal(startingBlocks, File.ReadAllLines(Path.Combine(dataPath, "SaveData2.xml")));
		Assert.Equal(2, PlayerPrefs.GetInt("saveNum"));
		Assert.Equal(0, PlayerPrefs.GetInt("gameMode2"));
		Assert.Equal(-1, PlayerPrefs.GetInt("playerBlock2"));
		Assert.Equal(0, PlayerPrefs.GetInt("days2"));
		Assert.Equal(0, PlayerPrefs.GetInt("slot3Id2"));
		Assert.Equal(1, PlayerPrefs.GetInt("usingController"));
		Assert.Equal("nightScene", Application.loadedLevelName);
	}
}
