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
		bar.mobilePowerButton = GameObject.Find("GUI/power-mobile").GetComponent<GUITexture>();
		bar.itemBarButton = new GameObject("itemBarButton");
		inv.itemBar = bar;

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
}
