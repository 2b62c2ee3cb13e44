// The ending: the altar's relics and save, the end fade into the prophecy, the deer-or-human choice, and sceneFader's levels.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class EndingTest : GameTest
{
	/// <summary>
	/// Each loaded level's name lands here in order, so tests assert which levels loaded and when.
	/// </summary>
	readonly List<string> loads = new List<string>();

	/// <summary>
	/// xUnit makes a new instance per test, so each test starts with an empty list.
	/// </summary>
	public EndingTest() { Application.onLoadLevel = loads.Add; }

	/// <summary>
	/// One saved block; tests empty the save file and compare with this to see whether it was
	/// written again.
	/// </summary>
	const string Blocks = "<0><type>orchard-elder01(Clone)</type><x>0</x><y>0</y><z>0</z></0>";

	string SaveFile { get { return Path.Combine(dataPath, "SaveData0.xml"); } }

	/// <summary>The game level's GUI (with sceneFader on "GUI/Fader"), its world generator and slot 0's save file.</summary>
	GameObject Level()
	{
		PlayerPrefs.SetInt("playerBlock0", -1);
		// Writing Blocks first gives the world a save to read when it starts.
		File.WriteAllText(SaveFile, Blocks);
		Scenes.GameGui();
		var gui = GameObject.Find("GUI").transform;
		new GameObject("Bars").transform.parent = gui;
		Scenes.Inventory();
		var fader = new GameObject("Fader", typeof(GUITexture), typeof(sceneFader));
		fader.transform.parent = gui;
		var terrain = new GameObject("MainTerrain");
		terrain.transform.parent = new GameObject("Generators").transform;
		var world = terrain.AddComponent<mainTerrain>();
		// All terrain arrays are empty.
		world.orchardTerrain = world.cliffTerrain = world.swampTerrain = world.snowTerrain = new GameObject[0];
		world.caveTerrain = world.desertTerrain = world.jungleTerrain = new GameObject[0];
		terrain.AddComponent<xmlManager>();
		Scenes.Ground(0, 0);
		return fader;
	}

	static GameObject Deer()
	{
		PlayerPrefs.SetInt("health0", 10);
		var deer = Scenes.ReadyDeer(-6);
		deer.AddComponent<playerHealth>();
		return deer;
	}

	static altarManager Altar()
	{
		var altar = Scenes.Box("altar", new Vector3(0, 1, 0.5f), new Vector3(2, 2, 5), true, typeof(AudioSource), typeof(altarManager));
		var manager = altar.GetComponent<altarManager>();
		// Six relics, each with its own sound.
		manager.relics = new GameObject[6];
		manager.sounds = new AudioClip[6];
		for (int i = 0; i < 6; i++)
		{
			manager.relics[i] = new GameObject("relic" + i, typeof(Renderer));
			manager.sounds[i] = new AudioClip();
		}
		manager.particles = new GameObject("particles");
		return manager;
	}

	static string Shown(altarManager altar)
	{
		// One character per relic, "1" where its renderer is on: "111000" means the first three
		// show.
		return string.Concat(System.Array.ConvertAll(altar.relics, r => r.GetComponent<Renderer>().enabled ? "1" : "0"));
	}

	[Fact]
	public void TheAltarShowsTheSavedRelicsRevealsTheNewOnesAndSaves()
	{
		// With 1 relic placed and 3 earned, walking up should reveal 3 - 1 = 2 new relics with two
		// one-shot sounds and set altarStage0 to 3.
		PlayerPrefs.SetInt("gameMode0", 1);
		PlayerPrefs.SetFloat("playerX0", 12.5f);
		PlayerPrefs.SetInt("altarStage0", 1);
		PlayerPrefs.SetInt("relicStage0", 3);
		Level();
		var deer = Deer();
		var altar = Altar();
		Step();
		Assert.Equal("100000", Shown(altar));
		// Emptying the file lets the assert below show the walk-up saved the world again.
		File.WriteAllText(SaveFile, "");

		Scenes.Walk(1, 40);
		// The save position copies playerX0's 12.5.
		Assert.Equal(12.5f, PlayerPrefs.GetFloat("saveX0"));
		Assert.Equal(Blocks, File.ReadAllText(SaveFile));
		// 1.2 s in, nothing new shows; by 3.4 s both relics have appeared.
		Seconds(1.2f);
		Assert.Equal("100000", Shown(altar));
		Seconds(2.2f);
		Assert.Equal("111000", Shown(altar));
		Assert.Equal(2, altar.GetComponent<AudioSource>().oneShots.Count);
		Assert.Equal(3, PlayerPrefs.GetInt("altarStage0"));
		Seconds(6);
		// With fewer than six relics no level loads.
		Assert.Empty(loads);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheSixthRelicSavesTheWorldAndEndsInTheProphecy()
	{
		// Five placed and six earned: the last relic completes the altar.
		PlayerPrefs.SetInt("altarStage0", 5);
		PlayerPrefs.SetInt("relicStage0", 6);
		Level();
		var deer = Deer();
		var altar = Altar();
		Step();
		File.WriteAllText(SaveFile, "");
		Scenes.Walk(1, 40);
		Seconds(3);
		Assert.Equal("111111", Shown(altar));
		Assert.Equal(6, PlayerPrefs.GetInt("altarStage0"));
		Assert.Empty(loads);
		// The prophecy level loads 7.6 s after the walk-up, not before 3 s.
		Seconds(4.6f);
		Assert.Equal(new[] { "prophecy" }, loads);
		Assert.Equal(Blocks, File.ReadAllText(SaveFile));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void SceneFadersFlagsPickTheirLevels()
	{
		// An obelisk returns a reincarnated animal: the deer's return.
		PlayerPrefs.SetInt("reincarnationType0", 3);
		PlayerPrefs.SetInt("altarStage0", 4);
		Level();
		Deer();
		var obelisk = Scenes.Box("obelisk", new Vector3(0, 1, 0.5f), new Vector3(2, 2, 5), true, typeof(obeliskManager));
		obelisk.GetComponent<obeliskManager>().particleLight = new GameObject("light", typeof(Light));
		obelisk.GetComponent<obeliskManager>().particles = new GameObject("particles");
		Scenes.Walk(1, 40);
		Seconds(6);
		Assert.Equal(new[] { "returnDeer" }, loads);

		// playerHealth's death outcomes send these to "GUI/Fader".
		foreach (var (message, level) in new[] { ("doFade", "deathScene"), ("doPunishFade", "punish"), ("doDeleteFade", "mainMenu") })
		{
			// Level rebuilds the GUI and rewrites the save file each round, so each message
			// reaches a fresh fader.
			var fader = Level();
			int before = loads.Count;
			// Waits 4 s before sending the message.
			Seconds(4);
			fader.SendMessage(message);
			Seconds(4.4f);
			// Nothing has loaded 4.4 s after the message; by 4.6 s exactly one level has, the one
			// named for it.
			Assert.Equal(before, loads.Count);
			Seconds(0.2f);
			Assert.Equal(level, Assert.Single(loads.GetRange(before, loads.Count - before)));
		}
		// The obelisk's load plus three from the fader make four.
		Assert.Equal(4, loads.Count);
		// Game over deleted the slot: the save holds only the opening blocks, and the relics are gone.
		Assert.StartsWith("<0><type>orchard-elder01(Clone)</type>", File.ReadAllText(SaveFile));
		Assert.Contains("<2><type>orchard-common-large02(Clone)</type>", File.ReadAllText(SaveFile));
		Assert.Equal(0, PlayerPrefs.GetInt("altarStage0"));
		Assert.Empty(Debug.errors);
	}

	/// <summary>The choice scene: the two blocks, the human, the zooming camera, the fader, and a mouse button for each side.</summary>
	static choiceManager Choice()
	{
		// At 1000 by 500 the buttons sit near pixels (250, 250) and (750, 250), each 100 px square
		// from its inset; the mouse at (760, 240) later falls inside the human's 700 to 800 by 200
		// to 300.
		Screen.width = 1000;
		Screen.height = 500;
		var manager = new GameObject("choice").AddComponent<choiceManager>();
		manager.deerBlock = new GameObject("deerBlock", typeof(Renderer));
		manager.deerBlock.transform.position = new Vector3(-5, 0, 0);
		manager.humanBlock = new GameObject("humanBlock", typeof(Renderer));
		manager.humanBlock.transform.position = new Vector3(5, 0, 0);
		manager.human = new GameObject("human", typeof(Renderer));
		manager.human.AddComponent<delayFade>().waitForMessage = true;
		manager.cam = new GameObject("camera", typeof(Camera));
		var zoom = manager.cam.AddComponent<chooseCamera>();
		zoom.deerBlock = manager.deerBlock;
		zoom.humanBlock = manager.humanBlock;
		manager.fader = new GameObject("fader", typeof(GUITexture), typeof(chooseFader));
		// The fader starts fully transparent.
		manager.fader.GetComponent<GUITexture>().color = new Color(0, 0, 0, 0);
		for (int side = 0; side < 2; side++)
		{
			var button = new GameObject(side == 0 ? "deerButton" : "humanButton", typeof(GUITexture));
			button.transform.parent = manager.transform;
			button.transform.position = new Vector3(side == 0 ? 0.25f : 0.75f, 0.5f, 1);
			button.GetComponent<GUITexture>().pixelInset = new Rect(-50, -50, 100, 100);
			var mouse = button.AddComponent<chooseMouse>();
			mouse.chooseDeer = side == 0;
			mouse.chooseHuman = side == 1;
		}
		return manager;
	}

	[Fact]
	public void ChoosingTheDeerByKeyboardLoadsTheMainLevel()
	{
		var choice = Choice();
		// Nothing can be chosen in the first 8 s, and a confirm with no side selected does nothing.
		Seconds(5);
		Scenes.Press("key1left");
		Scenes.Press("p1jump");
		Seconds(3.1f);
		// By 8.1 s the zooming camera sits between z -54 and -27.
		Assert.InRange(choice.cam.transform.position.z, -54f, -27f);
		Scenes.Press("p1jump");
		Seconds(5);
		Assert.Empty(loads);
		Assert.Equal(0, PlayerPrefs.GetInt("gameFinished0"));

		Scenes.Press("key1left");
		// Left picks the deer: its block turns white, the human's black.
		Assert.Equal(Color.white, choice.deerBlock.GetComponent<Renderer>().material.color);
		Assert.Equal(Color.black, choice.humanBlock.GetComponent<Renderer>().material.color);
		Scenes.Press("p1jump");
		// Confirming sets deerType0 to 5 and marks the game finished at once.
		Assert.Equal(5, PlayerPrefs.GetInt("deerType0"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameFinished0"));
		// About 2 s later the human is gone and the camera has closed in on the deer block near x
		// -5.
		Seconds(2.1f);
		Assert.False(choice.human);
		Assert.InRange(choice.cam.transform.position.z, -12f, -6f);
		Assert.InRange(choice.cam.transform.position.x, -5f, -3f);
		Seconds(2.6f);
		Assert.Equal(new[] { "mainLevel" }, loads);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ChoosingTheHumanWithTheMouseLoadsTheGrave()
	{
		var choice = Choice();
		// Past the 8 s lock, so the click counts.
		Seconds(8.1f);
		Input.mousePosition = new Vector3(760, 240, 0);
		Step();
		Input.SetMouseButton(0, true);
		// Down and up fall in separate frames, as a real click would.
		Step();
		Input.SetMouseButton(0, false);
		Step();
		// chooseHuman has no slot suffix and is set at once; 4.7 s later choseHuman0 is set, the
		// game stays unfinished and "endgrave" loads.
		Assert.Equal(1, PlayerPrefs.GetInt("chooseHuman"));
		Seconds(4.7f);
		Assert.Equal(1, PlayerPrefs.GetInt("choseHuman0"));
		Assert.Equal(0, PlayerPrefs.GetInt("gameFinished0"));
		Assert.Equal(new[] { "endgrave" }, loads);
		Assert.Empty(Debug.errors);
	}
}
