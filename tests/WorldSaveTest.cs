using System.IO;
using UnityEngine;
using Xunit;

public class WorldSaveTest : GameTest
{
	[Fact]
	public void QuittingWritesTheSlotsBlocksAndThePlayersPlace()
	{
		Scenes.NewGame(2);
		PlayerPrefs.SetInt("gameMode2", 1);
		var deer = Scenes.WorldLevel();
		deer.transform.position = new Vector3(80, 1, 0.5f);
		Seconds(1);
		Application.Quit();

		// The new game's blocks, the block that the player's block added, and where the next one goes.
		string saved = File.ReadAllText(dataPath + "/SaveData2.xml");
		Assert.Contains("<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>", saved);
		Assert.Contains("\n<3><type>orchard-entrance01(Clone)</type><x>111.5</x><y>0</y><z>0</z></3>", saved);
		Assert.Contains("\n<lastEndPosition><x>149</x><y>0</y></lastEndPosition>\n", saved);
		// In this mode the player's place is the one to resume from.
		Assert.Equal(2, PlayerPrefs.GetInt("saveBlock2"));
		Assert.Equal(80, PlayerPrefs.GetFloat("saveX2"));
		Assert.Equal(1, PlayerPrefs.GetFloat("saveY2"), 2);
		Assert.Empty(Debug.errors);
	}
}
