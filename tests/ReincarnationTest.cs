/*
 * Tests for the deer's rebirth as an animal and its return, driven by save values in PlayerPrefs
 * slot 0. GameLevel assembles the level around a deer at x = 10 and hands reincarnationSystem the
 * animal prefabs built by AnimalForm. SavedStats and SavedInAnimalForm seed the prefs before the
 * level is built. Tests that load levels set Application.onLoadLevel to rebuild GameLevel whenever
 * "mainLevel" loads. The tests then read reincarnationType0, playerX0 and reincarnationCount back,
 * and count sounds with Played.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ReincarnationTest : GameTest
{
	/// <summary>"GUI" with karmaManager's label and bars, and ground inside a terrain block.</summary>
	internal static karmaManager KarmaGui()
	{
		// Reuses the "GUI" made by Scenes.GameGui when present; otherwise it makes one.
		var gui = GameObject.Find("GUI") ?? new GameObject("GUI");
		var karma = new GameObject("karma", typeof(karmaManager)).GetComponent<karmaManager>();
		karma.transform.parent = gui.transform;
		karma.darkBar = new GameObject("darkBar", typeof(GUITexture)).GetComponent<GUITexture>();
		karma.lightBar = new GameObject("lightBar", typeof(GUITexture)).GetComponent<GUITexture>();
		karma.alignmentStatus = new GameObject("alignment", typeof(GUIText)).GetComponent<GUIText>();
		// Ground of default width 200 centred at x 50 spans -50 to 150 with its top at y = 0,
		// parented under a "block" object.
		Scenes.Ground(50, 0).transform.parent = new GameObject("block").transform;
		return karma;
	}

	/// <summary>
	/// The game level: the karma GUI and ground, the bars and the fader, the music, the achievement
	/// manager, the deer (playerControls, playerHealth, playerLocation) at x = 10, and
	/// reincarnationSystem with the given animal forms.
	/// </summary>
	internal static GameObject GameLevel(params GameObject[] animalForms)
	{
		Scenes.GameGui();
		// KarmaGui's parent is the GUI, so the bars and fader hang under it too.
		var gui = KarmaGui().transform.parent;
		new GameObject("Bars").transform.parent = gui;
		new GameObject("Fader", typeof(GUITexture), typeof(sceneFader)).transform.parent = gui;
		new GameObject("Music");
		new GameObject("achievementManager", typeof(achievementManager));
		// Deer at x = 10 on ground top 0, so at y = 1.
		var deer = Scenes.Deer(10, 0);
		deer.AddComponent<playerHealth>();
		deer.AddComponent<playerLocation>();
		var system = new GameObject("reincarnation").AddComponent<reincarnationSystem>();
		system.player = deer;
		// Index order matters: the tests expect type 1 to return as the first form and type 2 as
		// the second.
		system.playerTypes = animalForms;
		return deer;
	}

	/// <summary>An animal form: a carnivore that attacks while moving, with no double jump.</summary>
	internal static GameObject AnimalForm(string name)
	{
		// A prefab, so the spawned animal is found as name + "(Clone)".
		var animal = Scenes.Prefab(name);
		animal.AddComponent<CharacterController>();
		animal.AddComponent<AudioSource>();
		animal.AddComponent<Renderer>();
		var controls = animal.AddComponent<animalPlayerControls>();
		controls.canAttack = true;
		controls.isCarnivore = true;
		controls.jumpSound = new AudioClip();
		controls.attackSound = new AudioClip();
		controls.dust = Scenes.Prefab("dust");
		controls.iceSound = new GameObject("iceSound", typeof(AudioSource));
		controls.iceSound.transform.parent = animal.transform;
		var animator = animal.AddComponent<animalPlayerAnimator>();
		animator.idleTextures = new[] { new Texture(), new Texture() };
		// Idle has two textures; run, jump, attack and res share one array of four.
		animator.runTextures = animator.jumpTextures = animator.attackTextures = animator.resTextures =
			new[] { new Texture(), new Texture(), new Texture(), new Texture() };
		animator.waterSplash = new GameObject("waterSplash", typeof(ParticleSystem));
		animator.waterSplash.transform.parent = animal.transform;
		animal.AddComponent<playerHealth>();
		return animal;
	}

	/// <summary>A creature with one health, as a trigger on the ground at x.</summary>
	internal static GameObject Creature(string name, string tag, float x)
	{
		// Trigger box at (x, 0.5, 0.5) with one enemyHealth that can hurt and be eaten; death and
		// blood use the same prefab.
		var creature = new GameObject(name, typeof(BoxCollider), typeof(Renderer), typeof(AudioSource));
		creature.tag = tag;
		creature.GetComponent<BoxCollider>().isTrigger = true;
		creature.transform.position = new Vector3(x, 0.5f, 0.5f);
		var health = creature.AddComponent<enemyHealth>();
		health.canHurt = true;
		health.canBeEaten = true;
		health.deathAnimation = health.bloodAnimation = Scenes.Prefab("blood");
		health.hurtMaterial = new Material();
		return creature;
	}

	internal static void SavedStats()
	{
		PlayerPrefs.SetInt("health0", 10);
		PlayerPrefs.SetFloat("hunger0", 10);
		PlayerPrefs.SetFloat("energy0", 10);
	}

	/// <summary>A save in the first animal form, standing at x = 10.</summary>
	internal static void SavedInAnimalForm()
	{
		SavedStats();
		// Type 1 at (10, 1), matching the deer GameLevel puts at x = 10.
		PlayerPrefs.SetInt("reincarnationType0", 1);
		PlayerPrefs.SetFloat("playerX0", 10);
		PlayerPrefs.SetFloat("playerY0", 1);
	}

	internal static int Played(GameObject source, AudioClip clip)
	{
		// Counts only the one-shots equal to the given clip.
		return source.GetComponent<AudioSource>().oneShots.Count(c => c == clip);
	}

	[Fact]
	public void ADarkDeathAfterAKillComesBackAsThatAnimalAtThePlaceOfDeath()
	{
		// One health, 10 dark karma and lastKill 2; thorns wait at x 14 on the deer's way right.
		PlayerPrefs.SetInt("health0", 1);
		PlayerPrefs.SetFloat("darkKarma0", 10);
		PlayerPrefs.SetInt("lastKill0", 2);
		Input.SetJoystickNames("pad");
		GameObject fox = AnimalForm("fox"), wolf = AnimalForm("wolf");
		// Each load of "mainLevel" rebuilds the level with the same two forms.
		Application.onLoadLevel = name => { if (name == "mainLevel") GameLevel(fox, wolf); };
		GameLevel(fox, wolf);
		var thorns = new GameObject("thorns", typeof(BoxCollider), typeof(hurtTrigger));
		thorns.GetComponent<BoxCollider>().isTrigger = true;
		thorns.transform.position = new Vector3(14, 1, 0.5f);
		Seconds(5.5f);
		Input.SetAxis("p1horizontal", 1);
		Seconds(1);
		Input.SetAxis("p1horizontal", 0);
		// After dying on the thorns, the saved form is expected to be 2, and 6 s later the
		// "punish" level is loaded.
		Assert.Equal(2, PlayerPrefs.GetInt("reincarnationType0"));
		Seconds(6);
		Assert.Equal("punish", Application.loadedLevelName);

		float deathX = PlayerPrefs.GetFloat("playerX0");
		// The death point is saved between 12 and 14, short of or at the thorns.
		Assert.InRange(deathX, 12, 14);
		Application.LoadLevel("mainLevel");
		Step(3);
		// After reloading, the wolf replaces the deer, and no "Player" object remains. It stands
		// at the saved death x.
		var animal = GameObject.Find("wolf(Clone)");
		Assert.NotNull(animal);
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal(deathX, animal.transform.position.x);
		Seconds(6.5f);
		// After 6.5 s the change of form is counted once.
		Assert.Equal(1, PlayerPrefs.GetInt("reincarnationCount"));

		// Loading again in the same form is no change of form.
		Application.LoadLevel("mainLevel");
		Seconds(6.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("reincarnationCount"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheAnimalEatsRunsJumpsAndAttacksWithThePadAndKeysWhileItHasEnergy()
	{
		// Saved as the fox at x 10, with a friendly one-health rabbit right under it.
		SavedInAnimalForm();
		Input.SetJoystickNames("pad");
		var form = AnimalForm("fox");
		GameLevel(form);
		var rabbit = Creature("rabbit", "Friendly", 10);
		Seconds(4.5f);
		var animal = GameObject.Find("fox(Clone)");
		var controls = animal.GetComponent<animalPlayerControls>();
		// The fox must stand at y 1, checked to two decimals.
		Assert.Equal(1, animal.transform.position.y, 2);

		// Holding key1down for two frames eats the rabbit.
		Input.SetButton("key1down", true);
		Step(2);
		Input.SetButton("key1down", false);
		Assert.False(rabbit);
		Seconds(0.5f);

		// Jump held 10 frames lifts the fox above y 3; within 2 s it lands back at 1.
		Input.SetButton("key1jump", true);
		Step(10);
		Assert.True(animal.transform.position.y > 3);
		Input.SetButton("key1jump", false);
		Seconds(2);
		Assert.Equal(1, animal.transform.position.y, 2);

		Input.SetAxis("p1horizontal", 1);
		Seconds(0.5f);
		Assert.True(animal.transform.position.x > 14);
		// Four skill presses 0.25 s apart while running yield only three attack sounds.
		for (int i = 0; i < 4; i++)
		{
			Input.SetButton("key1skill", true);
			Step();
			Input.SetButton("key1skill", false);
			Seconds(0.25f);
		}
		Assert.Equal(3, Played(animal, controls.attackSound));
		Input.SetAxis("p1horizontal", 0);
		// 30 frames to stop, then no movement over 10 more.
		Step(30);
		float stoppedAt = animal.transform.position.x;
		Step(10);
		Assert.Equal(stoppedAt, animal.transform.position.x);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OnTouchTheAnimalRunsAndJumpsButHasNoAirJumpUnlessItsFormCan()
	{
		SavedInAnimalForm();
		GameLevel(AnimalForm("fox"));
		Seconds(4.5f);
		var animal = GameObject.Find("fox(Clone)");
		// The first touch starts at (100, 100) and moves 100 pixels right, which drives the fox
		// past x 13 in 0.5 s.
		var stick = new Touch { position = new Vector2(100, 100), phase = TouchPhase.Began };
		Input.SetTouches(stick);
		Step();
		stick.position.x = 200;
		stick.phase = TouchPhase.Moved;
		Input.SetTouches(stick);
		Seconds(0.5f);
		Assert.True(animal.transform.position.x > 13);

		// A second finger taps at (1200, 50): down one frame, up one frame, lifted, then 0.3 s.
		// Done twice, only the first tap may jump.
		var tap = new Touch { fingerId = 1, position = new Vector2(1200, 50), phase = TouchPhase.Began };
		for (int i = 0; i < 2; i++)
		{
			Input.SetTouches(stick, tap);
			Step();
			tap.phase = TouchPhase.Ended;
			Input.SetTouches(stick, tap);
			Step();
			tap.phase = TouchPhase.Began;
			Input.SetTouches(stick);
			Seconds(0.3f);
		}
		Assert.Equal(1, Played(animal, animal.GetComponent<animalPlayerControls>().jumpSound));
		Assert.True(animal.transform.position.y > 2);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AnObeliskStopsTheAnimalAndTheReturnDeerLevelBringsBackTheDeer()
	{
		SavedInAnimalForm();
		// 30 dark and 5 light karma; the obelisk trigger stands at x 15.
		PlayerPrefs.SetFloat("darkKarma0", 30);
		PlayerPrefs.SetFloat("lightKarma0", 5);
		Input.SetJoystickNames("pad");
		var fox = AnimalForm("fox");
		Application.onLoadLevel = name =>
		{
			// Loading "returnDeer" adds its loader, and "mainLevel" rebuilds the level with the
			// fox.
			if (name == "returnDeer") new GameObject("loader", typeof(returnDeerLoader));
			if (name == "mainLevel") GameLevel(fox);
		};
		GameLevel(fox);
		var obelisk = new GameObject("obelisk", typeof(BoxCollider), typeof(obeliskManager));
		obelisk.GetComponent<BoxCollider>().isTrigger = true;
		obelisk.transform.position = new Vector3(15, 1, 0.5f);
		var manager = obelisk.GetComponent<obeliskManager>();
		manager.particleLight = new GameObject("particleLight", typeof(Light));
		manager.particles = new GameObject("particles");
		Seconds(4.5f);
		var animal = GameObject.Find("fox(Clone)");
		Input.SetAxis("p1horizontal", 1);
		Seconds(1);
		float stoppedAt = animal.transform.position.x;
		// The fox must stop between 14 and 16.5 and stay there to one decimal. The obelisk light
		// reaches 1, and darkKarma0 falls from 30 to 5.
		Assert.InRange(stoppedAt, 14, 16.5f);
		Seconds(0.5f);
		Assert.Equal(stoppedAt, animal.transform.position.x, 1);
		Assert.Equal(1, manager.particleLight.GetComponent<Light>().intensity);
		Assert.Equal(5, PlayerPrefs.GetFloat("darkKarma0"));

		Seconds(6);
		// Six seconds later "mainLevel" is back with form 0; after two frames the fox is gone and
		// a Player-tagged deer with playerControls exists.
		Assert.Equal("mainLevel", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("reincarnationType0"));
		Step(2);
		Assert.Null(GameObject.Find("fox(Clone)"));
		Assert.NotNull(GameObject.FindWithTag("Player").GetComponent<playerControls>());
		Assert.Empty(Debug.errors);
	}
}
