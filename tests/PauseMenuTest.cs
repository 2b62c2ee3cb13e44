/*
 * Checks the pause menu. Escape or the pad's start button stops time and shows the buttons, and
 * resume restarts it. Menu and quit both store the deer's position first. Pausing while a world
 * level opens leaves its save file unchanged. Level builds the level and the menu under GUI, and
 * Button places each button at its height with a fixed click area.
 */
using UnityEngine;
using Xunit;

public class PauseMenuTest : GameTest
{
	/// <summary>The game level with the deer on a pad, and the pause menu under "GUI": resume, menu and
	/// quit buttons stacked in the middle of the screen, and the darkening overlay. With world, the level
	/// also holds the world generator and the terrain.</summary>
	static pauseManager Level(bool world = false)
	{
		// The saved x of 42 is what the menu and quit tests later expect back as saveX0.
		PlayerPrefs.SetInt("gameMode0", 1);
		PlayerPrefs.SetFloat("playerX0", 42);
		Input.SetJoystickNames("pad");
		if (world) Scenes.WorldLevel(); else Scenes.InventoryLevel();
		var pause = new GameObject("pause").AddComponent<pauseManager>();
		pause.transform.parent = GameObject.Find("GUI").transform;
		pause.resume = Button("resume", 0.6f, pause).GetComponent<GUITexture>();
		pause.menu = Button("menu", 0.5f, pause).GetComponent<GUITexture>();
		pause.quit = Button("quit", 0.4f, pause).GetComponent<GUITexture>();
		pause.darken = Scenes.GuiTexture("darken", pause.transform);
		// Each button's pauseButtons gets exactly one role flag.
		pause.resume.GetComponent<pauseButtons>().isResume = true;
		pause.menu.GetComponent<pauseButtons>().isMenu = true;
		pause.quit.GetComponent<pauseButtons>().isQuit = true;
		return pause;
	}

	static GameObject Button(string name, float y, pauseManager pause)
	{
		var button = Scenes.GuiTexture(name, pause.transform);
		button.transform.position = new Vector3(0.5f, y, 1);
		// A 100 by 20 pixel inset centred on the button's screen point; the buttons stand at 0.6,
		// 0.5 and 0.4 of the screen height.
		button.pixelInset = new Rect(-50, -10, 100, 20);
		return button.gameObject.AddComponent<pauseButtons>().gameObject;
	}

	[Fact]
	public void EscapePausesTheGameResumeGoesOnAndMenuSavesAndLoadsTheMainMenu()
	{
		var pause = Level();
		var deer = GameObject.Find("Player").transform;
		Seconds(4.5f);
		// The deer is told to run right before the pause, so an unchanged x over 30 steps shows
		// time has stopped.
		Input.SetAxis("p1horizontal", 1);
		Input.SetKey(KeyCode.Escape, true);
		Step();
		Input.SetKey(KeyCode.Escape, false);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(pause.resume.enabled && pause.menu.enabled && pause.darken.enabled);
		var inventory = GameObject.Find("GUI/Inventory").GetComponent<inventoryManager>();
		MainMenu.Click(inventory.GetComponent<GUITexture>());
		// A click on the inventory while paused does not open its slots.
		Assert.False(inventory.slots[0].enabled);
		float x = deer.position.x;
		Step(30);
		Assert.Equal(x, deer.position.x);

		MainMenu.Click(pause.resume);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pause.resume.enabled);
		Step(30);
		// After resume the same held input carries the deer more than 3 further in 30 steps.
		Assert.True(deer.position.x > x + 3);
		MainMenu.Click(inventory.GetComponent<GUITexture>());
		Assert.True(inventory.slots[0].enabled);
		// A second click closes the inventory before the pad pauses the game again.
		MainMenu.Click(inventory.GetComponent<GUITexture>());

		Input.SetButton("p1start", true);
		Step();
		Assert.Equal(0f, Time.timeScale);
		MainMenu.Click(pause.menu);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		// Leaving to the menu stores the position 42 and does not quit.
		Assert.Equal(42f, PlayerPrefs.GetFloat("saveX0"));
		Assert.False(Application.hasQuit);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void QuitOnThePauseMenuSavesAndQuits()
	{
		var pause = Level();
		Seconds(4.5f);
		Input.SetKey(KeyCode.Escape, true);
		Step();
		MainMenu.Click(pause.quit);
		// Quit both quits and stores the position.
		Assert.True(Application.hasQuit);
		Assert.Equal(42f, PlayerPrefs.GetFloat("saveX0"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PausingAsTheLevelOpensKeepsTheWorldsSave()
	{
		// NewGame writes the slot 0 world save, and its text is kept to compare after the pause.
		Scenes.NewGame(0);
		string file = Application.persistentDataPath + "/SaveData0.xml";
		string saved = System.IO.File.ReadAllText(file);
		Level(true);
		// Escape as the level opens: the pause saves before the world has read its file.
		Input.SetKey(KeyCode.Escape, true);
		Step();
		Assert.Equal(0f, Time.timeScale);
		// The file is unchanged, so saving on the pause did not write over the world before the
		// world had read it.
		Assert.Equal(saved, System.IO.File.ReadAllText(file));
		Assert.Empty(Debug.errors);
	}
}
