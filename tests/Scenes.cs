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

	public static Texture[] Frames(int n)
	{
		var frames = new Texture[n];
		for (int i = 0; i < n; i++) frames[i] = new Texture2D(1, 1);
		return frames;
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
