using UnityEngine;
using Xunit;

public class BuffTest : GameTest
{
	[Fact]
	public void BuffItemsShowTimedIconsAndTheThirdAwardsJackOfAllTrades()
	{
		// Luck (30 s), a coffee bean (20 s) and a honeycomb (30 s) on the first three slots of the bar.
		PowerLevel.Open(10, 2, 3, 5);
		var buffs = GameObject.Find("GUI").GetComponent<buffManager>();
		Seconds(4.5f);

		PowerLevel.Use();
		MainMenu.Tap(down => Input.SetKey("2", down));
		PowerLevel.Use();
		Assert.Equal(0, PlayerPrefs.GetInt("jackOfAllTrades"));
		MainMenu.Tap(down => Input.SetKey("3", down));
		PowerLevel.Use();
		Assert.Equal(1, PlayerPrefs.GetInt("jackOfAllTrades"));
		Assert.Equal(new[] { buffs.textures[0], buffs.textures[5], buffs.textures[3], null }, System.Array.ConvertAll(buffs.icons[..4], i => i.texture));
		Assert.True(buffs.icons[1].enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("assign2Id0"));

		// The coffee bean's icon goes after its 20 s, and the honeycomb's moves down into its place.
		Seconds(16);
		Assert.Same(buffs.textures[5], buffs.icons[1].texture);
		Seconds(5);
		Assert.Equal(new[] { buffs.textures[0], buffs.textures[3], null }, System.Array.ConvertAll(buffs.icons[..3], i => i.texture));
		Assert.True(buffs.icons[1].enabled);
		Seconds(10);
		Assert.Null(buffs.icons[0].texture);
		Assert.Empty(Debug.errors);
	}
}
