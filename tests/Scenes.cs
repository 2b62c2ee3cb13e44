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
