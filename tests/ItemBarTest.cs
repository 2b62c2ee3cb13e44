using UnityEngine;
using Xunit;

public class ItemBarTest : GameTest
{
	/// <summary>
	/// The key or button is down for one frame and up for the next, so each call is seen as a
	/// single press.
	/// </summary>
	static void Press(string key, bool button = false)
	{
		if (button) Input.SetButton(key, true); else Input.SetKey(key, true);
		Application.Step();
		if (button) Input.SetButton(key, false); else Input.SetKey(key, false);
		Application.Step();
	}

	[Fact]
	public void AnItemAndAPowerDraggedToTheBarAreUsedFromIt()
	{
		PlayerPrefs.SetInt("slot2Id0", 19);
		PlayerPrefs.SetInt("slot2Amount0", 3);
		// darkPowerRank0 of 1 is expected to unlock powers[0] and leave powers[1] disabled.
		PlayerPrefs.SetInt("darkPowerRank0", 1);
		var inv = Scenes.InventoryLevel();
		var bar = inv.itemBar;
		var deer = GameObject.Find("Player");
		Seconds(4.5f);

		var stats = Scenes.Centre(inv.GetComponent<GUITexture>());
		Scenes.Drag(stats, stats);
		// An open inventory pauses the game by setting timeScale to 0, and closing it sets
		// timeScale back to 1.
		Assert.Equal(0, Time.timeScale);
		Assert.True(inv.powers[0].enabled);
		Assert.False(inv.powers[1].enabled);
		Scenes.Drag(Scenes.Centre(inv.slots[1]), Scenes.Centre(inv.assigns[0]));
		Scenes.Drag(Scenes.Centre(inv.powers[0]), Scenes.Centre(inv.assigns[1]));
		Scenes.Drag(stats, stats);
		Assert.Equal(1, Time.timeScale);
		// The item left slots[1], stored as slot2, and the power in assigns[1] is stored as
		// assign2 with id 101. Bar keys are one-based, like slot keys.
		Assert.Equal(0, PlayerPrefs.GetInt("slot2Id0"));
		Assert.Equal(101, PlayerPrefs.GetInt("assign2Id0"));
		Assert.Same(inv.powers[0].texture, bar.slots[1].texture);
		// Item id 19 shows itemTextures[18], the texture at its id minus one.
		Assert.Same(inv.itemTextures[18], bar.slots[0].texture);
		Assert.Equal("3", bar.amounts[0].text);

		// Key 1 selects bar slot 0, and key1power then uses the turnip there. The stack drops from
		// 3 to 2, both in prefs and on the bar.
		Press("1");
		Press("key1power", true);
		var sounds = deer.GetComponent<AudioSource>().oneShots;
		Assert.Equal(new[] { deer.GetComponent<playerPowers>().turnipSound }, sounds);
		Assert.Equal(2, PlayerPrefs.GetInt("assign1Amount0"));
		Assert.Equal("2", bar.amounts[0].text);

		// An empty bar slot hands on id 0, which uses nothing.
		Press("3");
		Press("key1power", true);
		// Still only one sound has been played, and the turnip count is unchanged.
		Assert.Single(sounds);
		Assert.Equal(2, PlayerPrefs.GetInt("assign1Amount0"));
		Assert.Empty(Debug.errors);
	}
}
