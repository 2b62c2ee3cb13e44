/*
 * Tests female-deer breeding with a helper that builds a female, her heart meter and its baby
 * prefab. One test checks that a baby is born beside her once the deer stays near, and that
 * walking away resets the heart. Others check that a client shows the light ray once and spawns no
 * baby, that a starting female is gone after a reload, and that the baby takes over when the deer
 * dies.
 */
using UnityEngine;
using Xunit;

public class BreedingTest : GameTest
{
	/// <summary>A female deer with her heart meter, standing on the ground at x.</summary>
	static heart FemaleWithHeart(float x)
	{
		var female = new GameObject("female", typeof(CharacterController), typeof(Renderer));
		female.transform.position = new Vector3(x, 1, 0.5f);
		var animator = female.AddComponent<fancyAnimator>();
		// The run and idle animations share the same two textures.
		animator.runTextures = animator.idleTextures = new[] { new Texture(), new Texture() };
		var meter = new GameObject("heart", typeof(Renderer), typeof(ParticleSystem), typeof(AudioSource), typeof(heart));
		meter.transform.parent = female.transform;
		meter.transform.localPosition = new Vector3(0, 0.5f, 0);
		var heart = meter.GetComponent<heart>();
		// The heart has five textures; the first test expects the last one shown after 4.5 s near
		// her, and the first one again after the deer returns.
		heart.textures = new[] { new Texture(), new Texture(), new Texture(), new Texture(), new Texture() };
		heart.lightRay = Scenes.Prefab("lightRay");
		heart.babyDeer = Scenes.Prefab("babyDeer");
		heart.babyDeer.tag = "Friendly";
		heart.babyDeer.AddComponent<babyDeer>();
		female.AddComponent<femaleDeer>().heart = meter;
		return heart;
	}

	/// <summary>
	/// The texture the heart shows is read from its renderer's material.
	/// </summary>
	static Texture Shown(heart heart) { return heart.GetComponent<Renderer>().material.mainTexture; }

	[Fact]
	public void ABabyIsBornAfterFiveSecondsBesideTheFemaleButNotIfThePlayerLeavesFirst()
	{
		ReincarnationTest.SavedStats();
		PlayerPrefs.SetInt("deerType0", 2);
		PlayerPrefs.SetInt("gameMode0", 1);
		Input.SetJoystickNames("pad");
		var deer = ReincarnationTest.GameLevel();
		// The female stands at x 11.5.
		var heart = FemaleWithHeart(11.5f);
		Seconds(4.5f);
		Assert.True(heart.GetComponent<Renderer>().enabled);
		Assert.Same(heart.textures[4], Shown(heart));

		Input.SetAxis("p1horizontal", -1);
		Seconds(0.3f);
		Input.SetAxis("p1horizontal", 0);
		Seconds(2);
		Assert.False(heart.GetComponent<Renderer>().enabled);
		Assert.Null(GameObject.Find("babyDeer(Clone)"));

		Input.SetAxis("p1horizontal", 1);
		Seconds(1.5f);
		Input.SetAxis("p1horizontal", 0);
		Assert.Same(heart.textures[0], Shown(heart));
		Seconds(5);
		var baby = GameObject.Find("babyDeer(Clone)");
		Assert.NotNull(baby);
		// The baby must appear at the female's exact x, the heart's parent.
		Assert.Equal(heart.transform.parent.position.x, baby.transform.position.x);
		// The saved x must match the deer's position to within one decimal place.
		Assert.Equal(deer.transform.position.x, PlayerPrefs.GetFloat("saveX0"), 1);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OnAClientTheFilledHeartShowsItsLightRayOnceAndLeavesTheBabyToTheServer()
	{
		PlayerPrefs.SetInt("deerType0", 2);
		Network.peerType = NetworkPeerType.Client;
		Scenes.Ground(0, 0);
		// On the client, the player is only a bare controller tagged Player at x 10, 1.5 units
		// from the female.
		var deer = Make("Player", typeof(CharacterController));
		deer.tag = "Player";
		deer.transform.position = new Vector3(10, 1, 0.5f);
		FemaleWithHeart(11.5f).gameObject.AddComponent<NetworkView>();
		Seconds(7);
		// Exactly one ray must appear in 7 s.
		Assert.Equal(1, Scenes.Count("lightRay(Clone)"));
		Assert.Null(GameObject.Find("babyDeer(Clone)"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AStartingFemaleThatStartsBeforeThePlayerSpawnsIsGoneOnTheNextLoad()
	{
		// Each level load runs this callback, which rebuilds the ground and a female marked as a
		// starting deer. It is called directly once for the first scene; after LoadLevel the
		// callback builds her again, yet "female" must be absent.
		Application.onLoadLevel = name =>
		{
			Scenes.Ground(0, 0);
			FemaleWithHeart(11.5f).transform.parent.GetComponent<femaleDeer>().startingDeer = true;
		};
		Application.onLoadLevel("mainLevel");
		Step(2);
		Assert.NotNull(GameObject.Find("female"));
		Application.LoadLevel("mainLevel");
		Step(2);
		Assert.Null(GameObject.Find("female"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void WhenTheDeerDiesItsBabyTakesOverInsteadOfTheSlotBeingDeleted()
	{
		// The deer starts this save with health 1.
		PlayerPrefs.SetInt("health0", 1);
		PlayerPrefs.SetInt("deerType0", 2);
		Input.SetJoystickNames("pad");
		ReincarnationTest.GameLevel();
		FemaleWithHeart(11.5f);
		var thorns = new GameObject("thorns", typeof(BoxCollider), typeof(hurtTrigger));
		thorns.GetComponent<BoxCollider>().isTrigger = true;
		// The thorns sit at x 7, left of the deer, which walks into them after the baby is born.
		thorns.transform.position = new Vector3(7, 1, 0.5f);
		Seconds(5.5f);
		var baby = GameObject.Find("babyDeer(Clone)");
		Assert.NotNull(baby);

		Input.SetAxis("p1horizontal", -1);
		Seconds(1);
		Input.SetAxis("p1horizontal", 0);
		// The saved player position must be the baby's, and deerType0 must be reset to 0.
		Assert.Equal(baby.transform.position.x, PlayerPrefs.GetFloat("playerX0"));
		Assert.Equal(baby.transform.position.y, PlayerPrefs.GetFloat("playerY0"));
		Assert.Equal(0, PlayerPrefs.GetInt("deerType0"));
		Seconds(6);
		Assert.Equal("deathScene", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}
}
