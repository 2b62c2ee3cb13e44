/*
 * Checks the deer's stats against triggers placed in the level: a berry and thorns, a level-up
 * from experience, water with an oxygenBar, and a carnivore eating prey. Trigger makes a trigger
 * box at the given centre and size, 5 deep and always at z 0.5. WalkRight holds the pad axis for a
 * time. Each test compares playerHealth's fields with slot 0's PlayerPrefs and with the GUI bars'
 * x scale, which the asserts expect to be the stat over 10.
 */
using UnityEngine;
using Xunit;

public class DeerStatsTest : GameTest
{
	static GameObject Trigger(string name, float x, float y, float width = 1, float height = 1)
	{
		var box = new GameObject(name, typeof(BoxCollider));
		box.GetComponent<BoxCollider>().isTrigger = true;
		box.transform.localScale = new Vector3(width, height, 5);
		box.transform.position = new Vector3(x, y, 0.5f);
		return box;
	}

	static void WalkRight(float seconds)
	{
		Input.SetAxis("p1horizontal", 1);
		Seconds(seconds);
		Input.SetAxis("p1horizontal", 0);
	}

	[Fact]
	public void TheDeerEatsGetsHurtAndGainsExpWithTheBars()
	{
		Input.SetJoystickNames("pad");
		Scenes.Ground(0, 0);
		var deer = Scenes.DeerWithStats();
		// Hunger starts at 5 and experience at 11.
		PlayerPrefs.SetFloat("hunger0", 5);
		PlayerPrefs.SetInt("experience0", 11);
		var berry = Trigger("berry", 3, 0.5f).AddComponent<food>();
		berry.healthAmount = 3;
		Trigger("thorns", 8, 1).AddComponent<hurtTrigger>();
		var stats = deer.GetComponent<playerHealth>();
		var bars = GameObject.Find("GUI/Bars");
		var cam = GameObject.Find("Gameplay Camera").transform;
		Seconds(4.5f);

		WalkRight(0.25f);
		Step(10);
		// Reaching the berry alone leaves hunger at 5; eating takes the down key.
		Assert.Equal(5f, stats.hunger);
		Input.SetButton("key1down", true);
		Step(15);
		// The berry's healthAmount of 3 raises hunger from 5 to 8, shown as 0.8 on its bar.
		Assert.Equal(8f, stats.hunger);
		Assert.Equal(0.8f, bars.transform.Find("hunger").localScale.x, 2);
		// A destroyed Unity object converts to false, so this checks the berry was eaten.
		Assert.False(berry);

		WalkRight(0.8f);
		Step(15);
		// Past the thorns at x 8 the deer has lost one health (bar 0.9), and the camera is off its
		// rest position.
		Assert.True(deer.transform.position.x > 9);
		Assert.Equal(9, stats.health);
		Assert.Equal(0.9f, bars.transform.Find("health").localScale.x, 2);
		Assert.NotEqual(Vector3.zero, cam.localPosition);

		Input.SetButton("p1jump", true);
		Step();
		// One jump press raises experience from 11 to 12 and switches the bars to invTextures[1].
		Assert.Equal(12, stats.experience);
		Assert.Same(bars.GetComponent<deerGuiManager>().invTextures[1], bars.GetComponent<GUITexture>().texture);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void GrowingAStageSavesTheExperienceAsStartedAgain()
	{
		Input.SetJoystickNames("pad");
		Scenes.Ground(0, 0);
		var deer = Scenes.DeerWithStats();
		// At 99, one jump press is expected to grow a stage and save the experience as 0.
		PlayerPrefs.SetInt("experience0", 99);
		var stats = deer.GetComponent<playerHealth>();
		Seconds(4.5f);

		Input.SetButton("p1jump", true);
		Step();
		Assert.Equal(0, stats.experience);
		Assert.Equal(0, PlayerPrefs.GetInt("experience0"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void UnderWaterTheDeerSlowsAndItsOxygenRunsOutThenHurts()
	{
		Input.SetJoystickNames("pad");
		Scenes.Ground(0, 0);
		var deer = Scenes.DeerWithStats();
		var holder = new GameObject("oxygenHolder");
		holder.transform.parent = deer.transform;
		var bar = new GameObject("oxygen", typeof(Renderer), typeof(BoxCollider), typeof(Rigidbody), typeof(oxygenBar));
		bar.GetComponent<BoxCollider>().isTrigger = true;
		bar.GetComponent<Rigidbody>().isKinematic = true;
		bar.GetComponent<oxygenBar>().barTextures = Scenes.Blank(8);
		bar.transform.parent = holder.transform;
		bar.transform.localPosition = Vector3.zero;
		// The water spans x 3 to 203 and y 0 to 10, from centre 103, 5 and size 200, 10.
		Trigger("underwater", 103, 5, 200, 10);
		var stats = deer.GetComponent<playerHealth>();
		Seconds(4.5f);

		WalkRight(1);
		// Under water the walk of 11 is expected to drop to 11 / 3.5, about 3.1.
		Assert.Equal(11 / 3.5f, deer.GetComponent<CharacterController>().velocity.x, 1);
		Assert.True(bar.GetComponent<Renderer>().enabled);
		Seconds(30);
		// After 30 s under water health is still full.
		Assert.Equal(10, stats.health);
		Seconds(10);
		// By 40 s the bar shows its first texture and health has started to fall.
		Assert.Same(bar.GetComponent<oxygenBar>().barTextures[0], bar.GetComponent<Renderer>().material.mainTexture);
		Assert.True(stats.health < 10);
		Assert.True(GameObject.Find("GUI/Bars/health").transform.localScale.x < 1);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ACarnivoreEatsACreatureAndItsHungerRises()
	{
		Scenes.Ground(0, 0);
		Scenes.Hud();
		// Hunger starts at 4 and the meal is expected to fill it to 10.
		PlayerPrefs.SetFloat("hunger0", 4);
		var player = new GameObject("Player", typeof(CharacterController), typeof(AudioSource), typeof(NetworkView));
		player.tag = "Player";
		player.transform.position = new Vector3(0, 1, 0.5f);
		var controls = player.AddComponent<animalPlayerControls>();
		controls.isCarnivore = true;
		controls.dust = Scenes.Prefab("dust");
		controls.iceSound = new GameObject("iceSound", typeof(AudioSource));
		var stats = player.AddComponent<playerHealth>();
		// The rabbit at x 0.5 overlaps the player at x 0, so no walking is needed.
		var rabbit = Trigger("rabbit", 0.5f, 1);
		rabbit.tag = "Friendly";
		rabbit.AddComponent<Renderer>();
		var prey = rabbit.AddComponent<enemyHealth>();
		prey.canBeEaten = true;
		prey.bloodAnimation = Scenes.Prefab("blood");
		Step(10);

		Input.SetButton("key1down", true);
		Step(5);
		Assert.Equal(10f, stats.hunger);
		Assert.False(rabbit);
		Assert.Empty(Debug.errors);
	}
}
