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
}
