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

	/// <summary>The game level's inventory: GUI/Inventory with its slots and icons, the item bar, the ground and
	/// the deer with playerPowers and itemDropper, whose items hold the turnip (id 19).</summary>
	public static inventoryManager InventoryLevel()
	{
		GameGui();
		Ground(0, 0);
		var inv = Inventory();
		var deer = Deer();
		var items = new GameObject[19];
		items[18] = Item("itemTurnip", typeof(itemPickup));
		items[18].GetComponent<itemPickup>().itemId = 19;
		var powers = deer.AddComponent<playerPowers>();
		powers.items = items;
		powers.powers = new GameObject[10];
		powers.turnipSound = new AudioClip { name = "turnip" };
		deer.AddComponent<itemDropper>().items = items;
		return inv;
	}

	/// <summary>GUI/Inventory with its slots and icons, and the item bar.</summary>
	public static inventoryManager Inventory()
	{
		var gui = GameObject.Find("GUI").transform;
		var inv = Gui("Inventory", gui, 0.02f, 0.9f).gameObject.AddComponent<inventoryManager>();
		Gui("window", inv.transform, 0.2f, 0.2f, 0, 800, 500).gameObject.AddComponent<inventoryMouse>();
		inv.slots = new GUITexture[15];
		inv.assigns = new GUITexture[6];
		inv.powers = new GUITexture[10];
		inv.skills = new GUITexture[4];
		for (int i = 0; i < 15; i++) inv.slots[i] = Gui("slot" + (i + 1), inv.transform, 0.25f + 0.05f * (i % 5), 0.6f - 0.08f * (i / 5), typeof(itemSelect));
		for (int i = 0; i < 6; i++) inv.assigns[i] = Gui("assign" + (i + 1), inv.transform, 0.25f + 0.05f * i, 0.3f, typeof(assign));
		for (int i = 0; i < 10; i++)
		{
			inv.powers[i] = Gui("power" + (i + 1), inv.transform, 0.6f + 0.04f * (i % 5), 0.6f - 0.08f * (i / 5), typeof(powerSelect));
			inv.powers[i].GetComponent<powerSelect>().id = 101 + i;
			inv.powers[i].texture = new Texture { name = "power" + (101 + i) };
		}
		string[] skillKeys = { "jumpPower", "dashPower", "razorPower", "antlerPower" };
		for (int i = 0; i < 4; i++) inv.skills[i] = Gui(skillKeys[i], inv.transform, 0.6f + 0.04f * i, 0.4f, typeof(infoSkill));
		inv.info = new GameObject("info", typeof(GUIText)).GetComponent<GUIText>();
		inv.info.transform.parent = inv.transform;
		inv.itemTextures = new Texture[19];
		inv.itemInfo = new string[19];
		for (int i = 0; i < 19; i++)
		{
			inv.itemTextures[i] = new Texture { name = "item" + (i + 1) };
			inv.itemInfo[i] = "item " + (i + 1);
		}
		inv.powerInfo = new string[10];
		inv.skillInfo = skillKeys;

		var bar = new GameObject("itemBar").AddComponent<gameplaySelector>();
		bar.transform.parent = gui;
		bar.selector = Gui("selector", bar.transform, 0.4f, 0);
		bar.slots = new GUITexture[6];
		bar.amounts = new GUIText[6];
		for (int i = 0; i < 6; i++)
		{
			bar.slots[i] = Gui("slot" + (i + 1), bar.transform, 0.4f + 0.05f * i, 0, typeof(itemBarMouse));
			bar.amounts[i] = bar.slots[i].GetComponentInChildren<GUIText>();
		}
		bar.mobilePowerButton = gui.Find("power-mobile").GetComponent<GUITexture>();
		bar.itemBarButton = new GameObject("itemBarButton");
		inv.itemBar = bar;
		return inv;
	}

	/// <summary>A GUITexture 40 pixels square, at (x, y) of the screen, with a GUIText for its amount.</summary>
	static GUITexture Gui(string name, Transform parent, float x, float y, params System.Type[] scripts)
	{
		return Gui(name, parent, x, y, 1, 40, 40, scripts);
	}

	static GUITexture Gui(string name, Transform parent, float x, float y, float z, float width, float height, params System.Type[] scripts)
	{
		var t = new GameObject(name, typeof(GUITexture)).GetComponent<GUITexture>();
		t.transform.parent = parent;
		t.transform.position = new Vector3(x, y, z);
		t.pixelInset = new Rect(0, 0, width, height);
		new GameObject("amount", typeof(GUIText)).transform.parent = t.transform;
		foreach (var s in scripts) t.gameObject.AddComponent(s);
		return t;
	}

	/// <summary>An item prefab as the level spawns it: a bouncing body, a pickup trigger, the pickup script and its fly-in icon.</summary>
	public static GameObject Item(string name, System.Type pickup)
	{
		var item = new GameObject(name, typeof(CharacterController));
		item.tag = "pickup";
		item.AddComponent<BoxCollider>().isTrigger = true;
		item.AddComponent<itemSpinner>();
		var script = item.AddComponent(pickup);
		pickup.GetField("guiTxtr").SetValue(script, new Texture { name = name });
		pickup.GetField("guiAnimation").SetValue(script, new GameObject("addItemGUI", typeof(GUITexture), typeof(addItemGUI)).AsPrefab());
		pickup.GetField("takeParticle").SetValue(script, Prefab("takeParticle"));
		return item.AsPrefab();
	}

	public static Vector3 Centre(GUITexture t)
	{
		var r = t.GetScreenRect();
		return new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
	}

	/// <summary>Presses the mouse at one point and lets go at another, a frame apart; the same point makes a click.</summary>
	public static void Drag(Vector3 from, Vector3 to)
	{
		Input.mousePosition = from;
		Application.Step();
		Input.SetMouseButton(0, true);
		Application.Step();
		Input.mousePosition = to;
		Application.Step();
		Input.SetMouseButton(0, false);
		Application.Step();
	}

	public static Texture[] Blank(int count)
	{
		var textures = new Texture[count];
		for (int i = 0; i < count; i++) textures[i] = new Texture2D(1, 1);
		return textures;
	}

	public static GUITexture GuiTexture(string name, Transform parent)
	{
		var t = new GameObject(name, typeof(GUITexture));
		t.transform.parent = parent;
		return t.GetComponent<GUITexture>();
	}

	/// <summary>The game level's HUD (stat bars and exp star, the faders), its music and shaking camera,
	/// with the player's stats saved as a new game leaves them.</summary>
	public static void Hud()
	{
		PlayerPrefs.SetInt("health0", 10);
		PlayerPrefs.SetFloat("hunger0", 10);
		PlayerPrefs.SetFloat("energy0", 10);
		GameGui();
		GameObject.Find("Gameplay Camera").AddComponent<camerashake>();
		var gui = GameObject.Find("GUI").transform;
		var bars = GuiTexture("Bars", gui).gameObject.AddComponent<deerGuiManager>();
		bars.healthBar = GuiTexture("health", bars.transform);
		bars.hungerBar = GuiTexture("hunger", bars.transform);
		bars.energyBar = GuiTexture("energy", bars.transform);
		bars.hungerBg = GuiTexture("hungerBg", bars.transform);
		bars.invTextures = Blank(10);
		GuiTexture("Fader", gui).gameObject.AddComponent<sceneFader>();
		var essence = GuiTexture("essenceFader", gui);
		essence.color = new Color(0, 0, 0, 0);
		essence.gameObject.AddComponent<essenceFader>();
		new GameObject("Music", typeof(AudioSource), typeof(musicSceneFade));
	}

	/// <summary>The HUD and the deer with playerHealth.</summary>
	public static GameObject DeerWithStats(float x = 0, float top = 0)
	{
		Hud();
		var deer = Deer(x, top);
		deer.AddComponent<NetworkView>();
		deer.AddComponent<playerHealth>();
		return deer;
	}

	/// <summary>Save slot `slot` as a new game leaves it: SaveData&lt;slot&gt;.xml holds the three opening
	/// blocks, and the slot has no player block yet.</summary>
	public static void NewGame(int slot)
	{
		PlayerPrefs.SetInt("saveNum", slot);
		PlayerPrefs.SetInt("playerBlock" + slot, -1);
		System.IO.File.WriteAllText(Application.persistentDataPath + "/SaveData" + slot + ".xml",
			"<0><type>orchard-save-large01(Clone)</type><x>0</x><y>0</y><z>0</z></0>\n" +
			"<1><type>orchard-lesscommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>\n" +
			"<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>\n");
	}

	/// <summary>The game level's world: the inventory level, whose deer has playerLocation and stands on
	/// the terrain instead of the flat ground; "Terrain" holding the opening blocks, ids 0 to 2 at x 0, 37
	/// and 74; "Generators/MainTerrain" with mainTerrain and xmlManager, and the orchard's block prefabs.
	/// Returns the deer.</summary>
	public static GameObject WorldLevel()
	{
		InventoryLevel();
		Object.DestroyImmediate(GameObject.Find("ground"));
		var deer = GameObject.Find("Player");
		deer.transform.position = new Vector3(2, 1, 0.5f);
		deer.AddComponent<playerLocation>();
		var terrain = new GameObject("Terrain");
		string[] names = { "orchard-save-large01", "orchard-lesscommon-large01", "orchard-common-large02", "orchard-entrance01", "orchard-exit01" };
		for (int i = 0; i < 3; i++)
		{
			var block = Block(names[i]);
			block.transform.parent = terrain.transform;
			block.transform.position = new Vector3(37 * i, 0, 0);
			block.GetComponent<blockId>().id = i;
		}
		var gen = new GameObject("MainTerrain");
		gen.transform.parent = new GameObject("Generators").transform;
		var main = gen.AddComponent<mainTerrain>();
		main.xmlScript = gen.AddComponent<xmlManager>();
		main.terrain = terrain;
		main.orchardTerrain = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) main.orchardTerrain[i] = Block(names[i]).AsPrefab();
		main.cliffTerrain = main.swampTerrain = main.snowTerrain = main.caveTerrain = main.desertTerrain = main.jungleTerrain = new GameObject[0];
		return deer;
	}

	/// <summary>A terrain block 37.5 wide, its ground's top at y = 0, with blockId, its "Start Point" and
	/// "End Point", and contentSpawner's Food, Enemy, Enemy2 and LootContainer markers, always filled: Enemy
	/// with a creature above a fawn's stage (growthLimit 1), Enemy2 with one of any stage.</summary>
	static GameObject Block(string name)
	{
		var block = new GameObject(name, typeof(blockId));
		Child(block, "Start Point", 0, 0);
		Child(block, "End Point", 37.5f, 0);
		var ground = Child(block, "ground", 18.75f, -0.5f);
		ground.transform.localScale = new Vector3(37.5f, 1, 5);
		ground.AddComponent<BoxCollider>();
		var spawner = block.AddComponent<contentSpawner>();
		string[] markers = { "Food", "Enemy", "Enemy2", "LootContainer" };
		for (int i = 0; i < markers.Length; i++) Child(block, markers[i], 5 + 7 * i, 1);
		spawner.food = new[] { Prefab("food") };
		spawner.food2 = new GameObject[0];
		spawner.enemies = new[] { Creature("bigCreature", 1) };
		spawner.enemies2 = new[] { Creature("creature", 0) };
		spawner.lootContainers = new[] { Prefab("loot") };
		spawner.foodChance = spawner.enemyChance = spawner.enemy2Chance = spawner.containerChance = 100;
		return block;
	}

	static GameObject Child(GameObject parent, string name, float x, float y)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0.5f);
		return child;
	}

	static GameObject Creature(string name, int growthLimit)
	{
		var creature = Prefab(name);
		creature.AddComponent<enemyLimiter>().growthLimit = growthLimit;
		return creature;
	}

	/// <summary>The "dialogueBox" object that speakers send their lines to; its GUIText shows them.</summary>
	public static GUIText DialogueBox()
	{
		return new GameObject("dialogueBox", typeof(GUIText), typeof(dialogueBox)).GetComponent<GUIText>();
	}

	/// <summary>Presses a button for one frame and lets it go.</summary>
	public static void Press(string button)
	{
		Input.SetButton(button, true);
		Application.Step(1);
		Input.SetButton(button, false);
		Application.Step(1);
	}

	/// <summary>A box collider's object at a world position and scale, solid or a trigger.</summary>
	public static GameObject Box(string name, Vector3 at, Vector3 scale, bool trigger, params System.Type[] components)
	{
		var box = new GameObject(name, typeof(BoxCollider));
		box.GetComponent<BoxCollider>().isTrigger = trigger;
		box.transform.position = at;
		box.transform.localScale = scale;
		foreach (var c in components) box.AddComponent(c);
		return box;
	}

	/// <summary>The live objects of that name.</summary>
	public static int Count(string name)
	{
		return System.Linq.Enumerable.Count(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == name);
	}

	/// <summary>The deer with a pad connected, on the ground, after its 4.25 s start-up.</summary>
	public static GameObject ReadyDeer(float x, float top = 0)
	{
		Input.SetJoystickNames("pad");
		var deer = Deer(x, top);
		Application.Step(270);
		return deer;
	}

	/// <summary>Holds the stick to one side for some frames, then lets go and lets the deer stop.</summary>
	public static void Walk(float axis, int frames)
	{
		Input.SetAxis("p1horizontal", axis);
		Application.Step(frames);
		Input.SetAxis("p1horizontal", 0);
		Application.Step(20);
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

public static class Creatures
{
	/// <summary>The deer with its health, on the ground at (x, 0), and the GUI's bars and karma label that its scripts find.</summary>
	public static GameObject Player(float x)
	{
		PlayerPrefs.SetInt("health0", 10);
		PlayerPrefs.SetFloat("hunger0", 10);
		PlayerPrefs.SetFloat("energy0", 10);
		Input.SetJoystickNames("pad");
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var gui = GameObject.Find("GUI");
		new GameObject("Bars").transform.parent = gui.transform;
		var karma = new GameObject("karma").AddComponent<karmaManager>();
		karma.transform.parent = gui.transform;
		karma.darkBar = new GameObject("darkBar", typeof(GUITexture)).GetComponent<GUITexture>();
		karma.lightBar = new GameObject("lightBar", typeof(GUITexture)).GetComponent<GUITexture>();
		karma.alignmentStatus = new GameObject("alignment", typeof(GUIText)).GetComponent<GUIText>();
		var deer = Scenes.Deer(x);
		deer.AddComponent<playerHealth>();
		return deer;
	}

	/// <summary>
	/// A creature prefab as the level spawns it: its body (the CharacterController, then a trigger box that takes hits),
	/// renderer, sound, enemyHealth and the given scripts, and the aggroCollider child whose aggroTarget answers to the player.
	/// </summary>
	public static GameObject Prefab(string name, params System.Type[] scripts)
	{
		var c = new GameObject(name).AsPrefab();
		c.tag = "Enemy";
		c.AddComponent<CharacterController>();
		var body = c.AddComponent<BoxCollider>();
		body.isTrigger = true;
		body.size = new Vector3(1.4f, 2.2f, 1.4f);
		c.AddComponent<Renderer>();
		c.AddComponent<AudioSource>();
		var health = c.AddComponent<enemyHealth>();
		health.canHurt = true;
		health.healthAmount = 2;
		health.hurtMaterial = new Material();
		health.deathAnimation = Scenes.Prefab("death");
		health.bloodAnimation = Scenes.Prefab("blood");
		foreach (var s in scripts) c.AddComponent(s);
		var aggro = Child(c, "aggroCollider", new Vector3(16, 6, 4));
		aggro.AddComponent<aggroTarget>().player = true;
		return c;
	}

	/// <summary>A trigger box of the given size under a parent.</summary>
	public static GameObject Child(GameObject parent, string name, Vector3 size)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		var box = child.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return child;
	}

	/// <summary>Steps the loop frame by frame until the condition holds, for at most the given seconds.</summary>
	public static bool Until(System.Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 60; i++)
		{
			if (condition()) return true;
			Application.Step(1);
		}
		return condition();
	}

	/// <summary>The deer runs toward a creature until it is within the distance, and stops.</summary>
	public static void Approach(GameObject deer, GameObject creature, float distance)
	{
		Input.SetAxis("p1horizontal", creature.transform.position.x < deer.transform.position.x ? -1 : 1);
		if (!Until(() => Mathf.Abs(creature.transform.position.x - deer.transform.position.x) < distance, 5))
			throw new System.Exception("The deer did not reach " + creature.name);
		Input.SetAxis("p1horizontal", 0);
	}

	/// <summary>The deer's lunge toward a creature: it runs at it and presses the skill button.</summary>
	public static void Lunge(GameObject deer, GameObject at)
	{
		Input.SetAxis("p1horizontal", at.transform.position.x < deer.transform.position.x ? -1 : 1);
		Application.Step(2);
		Input.SetButton("p1skill", true);
		Application.Step(1);
		Input.SetButton("p1skill", false);
		Input.SetAxis("p1horizontal", 0);
		Application.Step(15);
	}

	public static GameObject Spawn(GameObject prefab, float x, float y = 1)
	{
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0.5f), Quaternion.identity);
	}
}
