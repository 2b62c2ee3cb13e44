// The objects that the game level would hold, built as its scene would give them.
using UnityEngine;

public static class Scenes
{
	/// <summary>A solid box whose top face lies at y = top.</summary>
	public static GameObject Ground(float x, float top, float width = 200)
	{
		var ground = new GameObject("ground", typeof(BoxCollider));
		ground.transform.localScale = new Vector3(width, 1, 5);
		ground.transform.position = new Vector3(x, top - 0.5f, 0.5f);
		return ground;
	}

	public static GameObject Prefab(string name)
	{
		return new GameObject(name).AsPrefab();
	}

	/// <summary>The gameplay camera and the GUI objects that the player's scripts find.</summary>
	public static void GameGui()
	{
		var camRoot = new GameObject("001 - Camera");
		new GameObject("Gameplay Camera", typeof(Camera)).transform.parent = camRoot.transform;
		var gui = new GameObject("GUI");
		foreach (var name in new[] { "joystickouter", "joystickinner", "jump-mobile", "power-mobile", "skill-mobile" })
			new GameObject(name, typeof(GUITexture)).transform.parent = gui.transform;
	}

	/// <summary>The deer, standing on the ground at (x, top), with playerControls and its CharacterController.</summary>
	public static GameObject Deer(float x = 0, float top = 0)
	{
		var deer = new GameObject("Player");
		deer.tag = "Player";
		deer.transform.position = new Vector3(x, top + 1, 0.5f);
		deer.AddComponent<CharacterController>();
		deer.AddComponent<AudioSource>();
		var controls = deer.AddComponent<playerControls>();
		controls.dust = Prefab("dust");
		controls.iceSound = new GameObject("iceSound", typeof(AudioSource));
		foreach (var name in new[] { "featherParticle", "lotusParticle", "coffeeParticle", "bubbleParticle" })
		{
			var p = new GameObject(name, typeof(ParticleSystem));
			p.transform.parent = deer.transform;
			typeof(playerControls).GetField(name).SetValue(controls, p);
		}
		return deer;
	}
}

/// <summary>The "mainMenu" level: the menu and its buttons, the three save slots, the mode buttons, the fader, the options screen and its camera.</summary>
public class MainMenu
{
	public readonly GameObject menu = new GameObject("menu", typeof(menuManager), typeof(checkController));
	public readonly GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(settingsManager), typeof(DepthOfFieldScatter),
		typeof(FastBloom), typeof(SunShafts), typeof(ContrastStretchEffect), typeof(ScreenOverlay), typeof(NoiseAndGrain));
	public readonly optionsManager options = new GameObject("options", typeof(GUITexture), typeof(optionsManager)).GetComponent<optionsManager>();
	public readonly saveInfoManager[] slots = new saveInfoManager[3];
	public readonly Texture[] deerTextures = new Texture[6];
	public menuManager manager;

	/// <summary>Starts the game as the loader does and steps until the menu has started.</summary>
	public static MainMenu Open()
	{
		MainMenu scene = null;
		Application.onLoadLevel = name => { if (name == "mainMenu") scene = new MainMenu(); };
		new GameObject("gameLoader", typeof(gameLoader));
		Application.Step(2);
		return scene;
	}

	MainMenu()
	{
		new GameObject("mouseManager", typeof(mouseManager));
		manager = menu.GetComponent<menuManager>();
		manager.saveWhite = new Texture2D(1, 1);
		manager.saveBlue = new Texture2D(1, 1);
		manager.fader = new GameObject("fader", typeof(GUITexture), typeof(fadeThenLoad));
		manager.fader.GetComponent<GUITexture>().color = new Color(0, 0, 0, 0);
		manager.options = options.gameObject;
		foreach (var name in new[] { "continue", "newGame", "multiplayer", "options", "quit" })
		{
			var button = Button(name, 0.5f, 0.5f, typeof(menuButton)).GetComponent<menuButton>();
			button.menu = menu;
			button.options = options.gameObject;
			typeof(menuButton).GetField(name + "Button").SetValue(button, true);
			typeof(menuManager).GetField(name + "Button").SetValue(manager, button.gameObject);
		}
		manager.normalButton = Button("normal", 0.3f, 0.5f, typeof(gameModeMouse)).GetComponent<GUITexture>();
		manager.hardButton = Button("hardcore", 0.7f, 0.5f, typeof(gameModeMouse)).GetComponent<GUITexture>();
		manager.normalButton.GetComponent<gameModeMouse>().menu = manager.hardButton.GetComponent<gameModeMouse>().menu = menu;
		Fill(manager);
		for (int i = 0; i < 6; i++) deerTextures[i] = new Texture2D(1, 1);
		for (int i = 0; i < 3; i++)
		{
			var slot = Button("Save " + (i + 1), 0.2f + 0.3f * i, 0.7f, typeof(saveInfoManager), typeof(saveSlotMouse));
			slot.GetComponent<saveSlotMouse>().menu = menu;
			slots[i] = slot.GetComponent<saveInfoManager>();
			slots[i].deerTextures = deerTextures;
			// Only the first slot carries the continue and new-game hints.
			Fill(slots[i], i == 0 ? new string[0] : new[] { "continueInfo", "newInfo1", "newInfo2", "warningInfo" });
			typeof(menuManager).GetField("saveSlot" + (i + 1)).SetValue(manager, slot);
		}
		slots[0].newInfo1.gameObject.AddComponent<newGameInfo>().warning = slots[0].warningInfo;

		options.cam = cam;
		options.menu = menu;
		options.checkOn = new Texture2D(1, 1);
		options.checkOff = new Texture2D(1, 1);
		Fill(options);
		var boxes = new[] { options.sunshaftBox, options.bloomBox, options.vignetteBox, options.swipeBox, options.buttonBox, options.tutorialBox };
		for (int row = 1; row <= 6; row++)
		{
			Place(boxes[row - 1].gameObject, 0.9f, 1 - 0.1f * row);
			boxes[row - 1].gameObject.AddComponent<checkboxMouse>().controllerPos = row;
		}
		Place(options.back.gameObject, 0.1f, 0.1f).AddComponent<optionsBackMouse>();
		options.volumeBg.transform.position = new Vector3(0.5f, 0.15f, 0);
		options.volumeBg.transform.localScale = new Vector3(0.5f, 1, 1);
		options.volumeSlider.transform.parent = options.volumeBg.transform;
		Place(options.volumeSlider.gameObject, 0.6125f, 0.15f).AddComponent<volumeMouse>();
	}

	/// <summary>A clickable GUITexture at (x, y) in viewport units.</summary>
	static GameObject Button(string name, float x, float y, params System.Type[] scripts)
	{
		var go = new GameObject(name, typeof(GUITexture));
		foreach (var script in scripts) go.AddComponent(script);
		return Place(go, x, y);
	}

	static GameObject Place(GameObject go, float x, float y)
	{
		go.transform.position = new Vector3(x, y, 1);
		go.GetComponent<GUITexture>().pixelInset = new Rect(-40, -20, 80, 40);
		return go;
	}

	/// <summary>Gives every GUIText and GUITexture field that the inspector sets an object of its own under the script's.</summary>
	static void Fill(Component script, params string[] skip)
	{
		foreach (var field in script.GetType().GetFields())
			if ((field.FieldType == typeof(GUIText) || field.FieldType == typeof(GUITexture)) && field.GetValue(script) == null && System.Array.IndexOf(skip, field.Name) < 0)
			{
				var go = new GameObject(field.Name, field.FieldType);
				go.transform.parent = script.transform;
				field.SetValue(script, go.GetComponent(field.FieldType));
			}
	}

	/// <summary>Points the mouse at the middle of a GUITexture and clicks it.</summary>
	public static void Click(Component target)
	{
		var r = target.GetComponent<GUITexture>().GetScreenRect();
		Input.mousePosition = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
		Application.Step();
		Tap(down => Input.SetMouseButton(0, down));
	}

	/// <summary>Holds an input for one frame, then lets it go.</summary>
	public static void Tap(System.Action<bool> hold)
	{
		hold(true);
		Application.Step();
		hold(false);
		Application.Step();
	}
}
