// The achievements and the distance leaderboard, through the scripts that send them to "achievementManager".
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTest : GameTest
{
	static bool Reported(string achievement)
	{
		return Social.reportedProgress.Any(p => p.Key == achievement && p.Value == 100);
	}

	/// <summary>An animal player, as each animal level after a reincarnation holds it.</summary>
	static GameObject Animal()
	{
		var animal = new GameObject("Player", typeof(CharacterController), typeof(AudioSource));
		animal.transform.position = new Vector3(0, 1, 0.5f);
		animal.AddComponent<animalPlayerControls>().iceSound = new GameObject("iceSound", typeof(AudioSource));
		return animal;
	}

	[Fact]
	public void AchievementsAreSetAndReportedThroughTheirSenders()
	{
		Input.SetJoystickNames("pad");
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		new GameObject("achievementManager", typeof(achievementManager));

		// The train ride: the deer walks onto the train, above its trigger.
		var deer = Scenes.Deer(-6);
		var train = new GameObject("train", typeof(BoxCollider));
		train.transform.position = new Vector3(0, 0.5f, 0);
		train.transform.localScale = new Vector3(4, 3, 2);
		train.GetComponent<BoxCollider>().isTrigger = true;
		train.AddComponent<trainAchievement>();
		Seconds(4.5f);
		Input.SetAxis("p1horizontal", 1);
		Seconds(1);
		Input.SetAxis("p1horizontal", 0);
		Assert.Equal(1, PlayerPrefs.GetInt("trainRider"));
		Assert.True(Reported("trainRider"));

		// Fifteen days without killing, each a second long, told to the day banner by the day clock.
		var banner = new GameObject("dayText", typeof(GUIText));
		banner.transform.parent = GameObject.Find("GUI").transform;
		banner.AddComponent<dayGUIFader>().blackText = new GameObject("dayShadow", typeof(GUIText)).GetComponent<GUIText>();
		var clock = new GameObject("sky", typeof(dayNightManager)).GetComponent<dayNightManager>();
		clock.dayLength = clock.nightLength = 0.5f;
		Seconds(14.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("goodyTwoShoes"));
		Seconds(1);
		Assert.Equal(1, PlayerPrefs.GetInt("goodyTwoShoes"));
		Object.Destroy(clock.gameObject);
		Seconds(4.5f);
		Assert.True(Reported("goodyTwoShoes"));

		// Three reincarnations as another type of animal.
		Object.Destroy(deer);
		Input.SetJoystickNames();
		for (int type = 1; type <= 3; type++)
		{
			Assert.Equal(0, PlayerPrefs.GetInt("reincarnationist"));
			PlayerPrefs.SetInt("reincarnationType0", type);
			var animal = Animal();
			Seconds(6.5f);
			Object.Destroy(animal);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("reincarnationist"));
		Seconds(4.5f);
		Assert.True(Reported("reincarnationist"));

		// Quitting saves the world, which sends the distance travelled to the leaderboard.
		PlayerPrefs.SetFloat("playerX0", 321.5f);
		Scenes.Inventory();
		File.WriteAllText(Path.Combine(dataPath, "SaveData0.xml"), "");
		var generators = new GameObject("Generators", typeof(xmlManager));
		var terrain = new GameObject("MainTerrain");
		terrain.transform.parent = generators.transform;
		var blocks = terrain.AddComponent<mainTerrain>();
		blocks.orchardTerrain = blocks.cliffTerrain = blocks.swampTerrain = blocks.snowTerrain = blocks.caveTerrain = blocks.desertTerrain = blocks.jungleTerrain = new GameObject[0];
		Step(2);
		Application.Quit();
		Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("distanceTraveled", 321), Social.reportedScores);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AnAchievementEarnedWithNoManagerInTheSceneIsReportedWhenOneStarts()
	{
		PlayerPrefs.SetInt("trainRider", 1);
		new GameObject("achievementManager", typeof(achievementManager));
		Seconds(3.5f);
		Assert.Empty(Social.reportedProgress);
		Seconds(1);
		Assert.True(Reported("trainRider"));
		Assert.False(Reported("deerBoss"));
	}
}
