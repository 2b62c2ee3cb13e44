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
}
