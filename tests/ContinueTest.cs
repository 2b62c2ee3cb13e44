/*
 * Stores a hardcore save in slot 3 through PlayerPrefs, opens the main menu and presses Continue.
 * It checks the slot's panel text and picture, then clicks the panel and expects mainLevel loaded
 * with saveNum 3.
 */
using UnityEngine;
using Xunit;

public class ContinueTest : GameTest
{
	[Fact]
	public void ASavedSlotShowsItsPanelAndLoadsTheGameWithThatSlot()
	{
		// Slot 3 holds a saved hardcore game: a teen, six quests done, one day in.
		PlayerPrefs.SetInt("playerBlock3", 4);
		PlayerPrefs.SetInt("deerType3", 2);
		PlayerPrefs.SetInt("questNum3", 7);
		PlayerPrefs.SetInt("days3", 1);
		PlayerPrefs.SetInt("gameMode3", 0);
		var scene = MainMenu.Open();

		MainMenu.Click(scene.manager.continueButton.transform);
		// Panels are indexed from zero, so index 2 shows save 3.
		var panel = scene.slots[2];
		Assert.True(panel.saveNum.enabled);
		Assert.True(scene.slots[0].continueInfo.enabled);
		Assert.Equal("Save 3", panel.saveNum.text);
		Assert.Equal("Teen", panel.growthText.text);
		Assert.Equal("46% Complete", panel.progressText.text);
		Assert.Equal("1 Day", panel.dayText.text);
		Assert.Equal("Hardcore Mode", panel.gameTypeText.text);
		// The picture is chosen by the saved deer type: deerType3 = 2 gives deerTextures[2].
		Assert.Same(scene.deerTextures[2], panel.deerImage.texture);

		MainMenu.Click(panel);
		Seconds(2);
		Assert.Empty(Debug.errors);
		Assert.Equal(3, PlayerPrefs.GetInt("saveNum"));
		Assert.Equal("mainLevel", Application.loadedLevelName);
	}
}
