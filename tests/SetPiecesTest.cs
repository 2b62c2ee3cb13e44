// Set pieces: doors, moving platforms, the whale and the hermit, the train, and the rescue, skunk and flower events.
using UnityEngine;
using Xunit;

public class SetPiecesTest : GameTest
{
	/// <summary>The game level's camera, GUI with the essence fader, and the generators.</summary>
	static void Level()
	{
		Scenes.GameGui();
		var fader = new GameObject("essenceFader", typeof(GUITexture), typeof(essenceFader));
		// The fader hangs under the GUI object that Scenes.GameGui creates, which is found by
		// name.
		fader.transform.parent = GameObject.Find("GUI").transform;
		// Only the name matters here; the object gets no components.
		new GameObject("Generators");
	}

	static doorTeleporter Door(string name, float x, float top)
	{
		// The door box is 2 high and centred one unit above top, so it rests on a floor at that
		// height; the arrow is its child.
		var door = Scenes.Box(name, new Vector3(x, top + 1, 0.5f), new Vector3(2, 2, 5), true, typeof(Renderer), typeof(doorTeleporter));
		var arrow = new GameObject(name + "Arrow", typeof(Renderer));
		arrow.transform.parent = door.transform;
		var teleporter = door.GetComponent<doorTeleporter>();
		teleporter.arrow = arrow;
		return teleporter;
	}

	[Fact]
	public void ADoorTakesThePlayerIndoorsOnceWhileTheStickIsHeldAndBackByKey()
	{
		// The prefs are written before the level is built; after the walk to the door, saveX0
		// holds the same 3.5 as playerX0.
		PlayerPrefs.SetInt("gameMode0", 1);
		PlayerPrefs.SetFloat("playerX0", 3.5f);
		Level();
		Scenes.Ground(0, 0);
		// The indoor floor is a second ground 50 units up, where the inside door stands.
		Scenes.Ground(0, 50, 20);
		var deer = Scenes.ReadyDeer(-5);
		var outside = Door("outside", 0, 0);
		outside.outsideDoor = true;
		var inside = Door("inside", 5, 50);
		inside.insideDoor = true;
		// Each door names the other as its destination, so the trip works in both directions.
		outside.destination = inside.gameObject;
		inside.destination = outside.gameObject;
		var cam = GameObject.Find("001 - Camera/Gameplay Camera");

		Scenes.Walk(1, 25);
		Assert.True(outside.arrow.GetComponent<Renderer>().enabled);
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("saveX0"));
		// The stick is held up for 0.6 s; ending at the inside door at (5, 51) shows a single trip
		// and no bounce back out.
		Input.SetAxis("p1vertical", 1);
		Seconds(0.6f);
		Input.SetAxis("p1vertical", 0);
		Seconds(2);
		Assert.Equal(new Vector2(5, 51), (Vector2)deer.transform.position);
		// The camera ends one unit above the deer.
		Assert.Equal(new Vector2(5, 52), (Vector2)cam.transform.position);

		// A one-step press of key1down brings the deer back to the outside door at (0, 1).
		Input.SetButton("key1down", true);
		Step();
		Input.SetButton("key1down", false);
		Seconds(2);
		Assert.Equal(new Vector2(0, 1), (Vector2)deer.transform.position);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AMovingPlatformCarriesThePlayer()
	{
		Scenes.GameGui();
		Scenes.Ground(-10, 0, 10);
		var platform = Scenes.Box("platform", new Vector3(-3, -0.5f, 0.5f), new Vector3(4, 1, 5), false, typeof(BoxCollider), typeof(platformMover));
		// Index 1 is the second BoxCollider; made a trigger one unit above the platform's centre,
		// it covers the spot where the deer stands.
		var top = platform.GetComponents<BoxCollider>()[1];
		top.isTrigger = true;
		top.center = new Vector3(0, 1, 0);
		var lever = new GameObject("lever", typeof(Rigidbody), typeof(platformFollow));
		lever.GetComponent<Rigidbody>().useGravity = false;
		lever.transform.position = new Vector3(-3, 0, 0.5f);
		// The lever has no gravity and drags the platform through platformFollow, half a unit
		// below it by yOffset.
		lever.GetComponent<platformFollow>().@object = platform;
		lever.GetComponent<platformFollow>().yOffset = -0.5f;
		var pcOnly = new GameObject("pcButtons", typeof(platformActivate));
		pcOnly.GetComponent<platformActivate>().forStandalone = true;
		var androidOnly = new GameObject("touchButtons", typeof(platformActivate));
		androidOnly.GetComponent<platformActivate>().forAndroid = true;
		var deer = Scenes.ReadyDeer(-8);
		// Under this test setup the standalone-only object ends inactive and the Android-only one
		// stays active.
		Assert.False(pcOnly.activeSelf);
		Assert.True(androidOnly.activeSelf);

		Scenes.Walk(1, 30);
		Assert.Same(platform.transform, deer.transform.parent);
		float x = deer.transform.position.x;
		lever.GetComponent<Rigidbody>().velocity = new Vector3(2, 0, 0);
		Seconds(3);
		// At 2 units/s for 3 s the deer rides about 6 units, within 0.2 either way, while staying
		// at y 1.
		Assert.InRange(deer.transform.position.x, x + 5.8f, x + 6.2f);
		Assert.Equal(1f, deer.transform.position.y, 1);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheWhaleRisesWhenThePlayerComesAndCarriesItToItsMouth()
	{
		Scenes.GameGui();
		Scenes.Ground(-20, 0, 30);
		var whale = new GameObject("whale", typeof(CharacterController), typeof(Renderer), typeof(AudioSource), typeof(whaleBehavior), typeof(whaleAnimator));
		whale.GetComponent<CharacterController>().radius = 2;
		// The whale starts submerged at y -8.5 and stays there until the deer comes near.
		whale.transform.position = new Vector3(0, -8.5f, 0.5f);
		var animator = whale.GetComponent<whaleAnimator>();
		animator.idleTextures = new[] { new Texture(), new Texture() };
		animator.swimTextures = new[] { new Texture(), new Texture() };
		animator.mouthTextures = new[] { new Texture(), new Texture(), new Texture() };
		var behavior = whale.GetComponent<whaleBehavior>();
		behavior.sprayParticle = new GameObject("spray", typeof(ParticleSystem));
		behavior.sprayParticle.transform.parent = whale.transform;
		behavior.spraySound = new AudioClip();
		behavior.outsideDoor = new GameObject("whaleDoor");
		behavior.outsideDoor.SetActive(false);
		behavior.platformPoint = new GameObject("platformPoint");
		behavior.platformPoint.transform.parent = whale.transform;
		behavior.platformPoint.transform.localPosition = new Vector3(-2, 5.9f, 0);
		var belly = new GameObject("belly", typeof(BoxCollider), typeof(bellyTrigger));
		belly.GetComponent<BoxCollider>().isTrigger = true;
		belly.transform.parent = whale.transform;
		belly.transform.localPosition = new Vector3(-8, 8.5f, 0);
		belly.transform.localScale = new Vector3(8, 20, 5);
		// The whale's back: it carries the player and tells the whale when it is boarded.
		var back = Scenes.Box("back", Vector3.zero, new Vector3(6, 1, 5), false, typeof(BoxCollider), typeof(platformMover));
		back.transform.parent = whale.transform;
		var top = back.GetComponents<BoxCollider>()[1];
		top.isTrigger = true;
		top.center = new Vector3(0, 1, 0);
		var mover = back.GetComponent<platformMover>();
		mover.messageTrigger = true;
		mover.messageTarget = whale;
		mover.enterMessage = "onWhale";
		mover.exitMessage = "offWhale";
		behavior.platform = back;
		var deer = Scenes.ReadyDeer(-15);
		Assert.Equal(-8.5f, whale.transform.position.y, 1);

		Scenes.Walk(1, 30);
		Seconds(3);
		// After the first walk the whale has risen above -6.5, sprays with exactly one sound, and
		// has lifted its back to between -0.7 and -0.5 while staying at x 0.
		Assert.True(whale.transform.position.y > -6.5f);
		Assert.True(behavior.sprayParticle.GetComponent<ParticleSystem>().isPlaying);
		Assert.Single(whale.GetComponent<AudioSource>().oneShots);
		Assert.InRange(back.transform.position.y, -0.7f, -0.5f);
		Assert.Equal(0f, whale.transform.position.x, 1);

		Scenes.Walk(1, 30);
		Assert.Same(back.transform, deer.transform.parent);
		// 42 s of swimming carries the whale past x 80, with the deer still aboard between x 75
		// and 82.
		Seconds(42);
		Assert.True(whale.transform.position.x > 80);
		Assert.InRange(deer.transform.position.x, 75f, 82f);
		Assert.True(behavior.outsideDoor.activeSelf);
		// mouthTextures[2], the last of the three frames, is the one showing once the door opens.
		Assert.Same(animator.mouthTextures[2], whale.GetComponent<Renderer>().material.mainTexture);
		Seconds(1);
		// One second later the whale's horizontal speed has dropped to zero.
		Assert.Equal(0f, whale.GetComponent<CharacterController>().velocity.x, 1);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void InsideTheWhaleTheHermitLightsAFireAndThePlayerIsThrownOut()
	{
		Level();
		Scenes.Ground(200, 50, 40);
		Scenes.Ground(80, 0, 20);
		// Inside the whale the floor is at y 50 near x 200; the outside ground near x 80 is where
		// the deer lands, next to the spray.
		var deer = Scenes.ReadyDeer(192, 50);
		var spray = new GameObject("spray", typeof(ParticleSystem));
		spray.transform.position = new Vector3(80, 0, 0.5f);
		var fire = Scenes.Box("fire", new Vector3(200, 55, 0.5f), new Vector3(30, 10, 5), true, typeof(Renderer), typeof(whaleFire));
		var whaleFire = fire.GetComponent<whaleFire>();
		whaleFire.fireTextures = new[] { new Texture(), new Texture() };
		whaleFire.fireLight = new GameObject("fireLight", typeof(Light));
		whaleFire.fireLight.GetComponent<Light>().enabled = false;
		whaleFire.smokeParticle = new GameObject("smoke", typeof(ParticleSystem));
		whaleFire.whaleSmoke = new GameObject("whaleSmoke", typeof(ParticleSystem));
		whaleFire.sprayParticle = spray;
		whaleFire.thrownHermit = Scenes.Prefab("thrownHermit");
		whaleFire.thrownHermit.AddComponent<thrownHermit>();
		var hermit = new GameObject("hermit", typeof(CharacterController), typeof(Renderer), typeof(whaleHermit));
		hermit.transform.position = new Vector3(205, 51, 0.5f);
		hermit.GetComponent<whaleHermit>().idleTextures = new[] { new Texture() };
		hermit.GetComponent<whaleHermit>().walkTextures = new[] { new Texture() };
		hermit.GetComponent<whaleHermit>().fireTarget = fire;
		// Walking into this trigger sends lightFire to the hermit.
		var talk = Scenes.Box("talk", new Vector3(196, 51, 0.5f), new Vector3(1, 2, 5), true, typeof(messageTrigger));
		talk.GetComponent<messageTrigger>().targetObject = hermit;
		talk.GetComponent<messageTrigger>().message = "lightFire";

		Scenes.Walk(1, 30);
		Seconds(1.2f);
		Assert.InRange(hermit.transform.position.x, 201.5f, 202.2f);
		// The hermit walks left from x 205 toward the fire, and its negative x scale shows it
		// faces that way.
		Assert.True(hermit.transform.localScale.x < 0);
		Seconds(2);
		Assert.True(whaleFire.fireLight.GetComponent<Light>().enabled);
		Assert.True(whaleFire.smokeParticle.GetComponent<ParticleSystem>().isPlaying);
		Seconds(7);
		// Ten seconds after the walk, the deer is outside at x 80 and matchesPickup0 is 2, while
		// no thrown hermit exists yet.
		Assert.Equal(80f, deer.transform.position.x, 0);
		Assert.Equal(2, PlayerPrefs.GetInt("matchesPickup0"));
		Assert.Equal(0, Scenes.Count("thrownHermit(Clone)"));
		Seconds(3);
		// Three seconds later one thrown hermit exists and the spray is playing; eleven seconds
		// after that it is gone.
		Assert.Equal(1, Scenes.Count("thrownHermit(Clone)"));
		Assert.True(spray.GetComponent<ParticleSystem>().isPlaying);
		Seconds(11);
		Assert.Equal(0, Scenes.Count("thrownHermit(Clone)"));
				Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheTrainStartsAndStopsAtItsTriggers()
	{
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var train = new GameObject("train", typeof(Animation));
		// A speed of 0 holds the train still until the start trigger sets it to 1.
		train.GetComponent<Animation>()["train-loop"].speed = 0;
		var start = Scenes.Box("start", new Vector3(-3, 1, 0.5f), new Vector3(1, 2, 5), true, typeof(trainTrigger));
		start.GetComponent<trainTrigger>().starts = true;
		start.GetComponent<trainTrigger>().target = train;
		var stop = Scenes.Box("stop", new Vector3(3, 1, 0.5f), new Vector3(1, 2, 5), true, typeof(trainTrigger));
		stop.GetComponent<trainTrigger>().stops = true;
		stop.GetComponent<trainTrigger>().target = train;
		Scenes.ReadyDeer(-6);

		// From x -6 the deer passes the start trigger at -3 on the first walk and the stop trigger
		// at 3 on the second.
		Scenes.Walk(1, 20);
		Assert.Equal(1f, train.GetComponent<Animation>()["train-loop"].speed);
		Scenes.Walk(1, 30);
		Assert.Equal(0f, train.GetComponent<Animation>()["train-loop"].speed);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheRescueSkunkAndFlowerEventsFinish()
	{
		// Only the camera: a "GUI" here would need karmaManager for the skunks' karma.
		new GameObject("Gameplay Camera").transform.parent = new GameObject("001 - Camera").transform;
		Scenes.Ground(0, 0);
		// The rescued deer walks into the rescue point.
		Scenes.Box("rescue", new Vector3(10, 1, 0.5f), new Vector3(2, 2, 5), true, typeof(rescueManager));
		var friend = Scenes.Prefab("DeerFriendly");
		friend.AddComponent<BoxCollider>();
		friend.AddComponent<Rigidbody>().useGravity = false;
		var rescued = (GameObject)Object.Instantiate(friend, new Vector3(5, 1, 0.5f), Quaternion.identity);
		rescued.GetComponent<Rigidbody>().velocity = new Vector3(4, 0, 0);

		// Thorns kill the two quest skunks.
		var skunks = new GameObject("skunks", typeof(skunkManager));
		skunks.GetComponent<skunkManager>().finishString = "skunksGone";
		skunks.GetComponent<skunkManager>().objects = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			var skunk = new GameObject("skunk", typeof(BoxCollider), typeof(Rigidbody), typeof(Renderer), typeof(enemyHealth));
			skunk.tag = "Enemy";
			skunk.transform.parent = skunks.transform;
			skunk.transform.position = new Vector3(-20, 1, 0.5f);
			// Kinematic bodies keep the skunks in place on the thorns at x -20.
			skunk.GetComponent<Rigidbody>().isKinematic = true;
			var health = skunk.GetComponent<enemyHealth>();
			health.canHurt = true;
			// Quest deaths feed skunkManager; the checks below expect skunksGone0 to be 1 once
			// both skunks are dead.
			health.useForQuest = true;
			health.hurtMaterial = new Material();
			health.deathAnimation = Scenes.Prefab("poof");
			skunks.GetComponent<skunkManager>().objects[i] = skunk;
		}
		Scenes.Box("thorns", new Vector3(-20, 0.5f, 0.5f), new Vector3(4, 1, 5), true, typeof(hurtTrigger));

		// The player takes the flower to the fancy deer, then snatches it back.
		var fancy = new GameObject("fancy", typeof(CharacterController), typeof(Renderer), typeof(fancyAnimator));
		fancy.transform.position = new Vector3(6, 1, 5);
		var looks = fancy.GetComponent<fancyAnimator>();
		looks.runTextures = new[] { new Texture() };
		looks.idleTextures = new[] { new Texture() };
		looks.holdTexture = new Texture();
		// The steal trigger at x 4 is parented to the fancy deer, so walking on past the flower
		// reaches it.
		var steal = Scenes.Box("stealFlower", new Vector3(4, 1, 0.5f), new Vector3(2, 2, 5), true, typeof(stealFlower));
		steal.transform.parent = fancy.transform;
		var flower = Scenes.Box("flower", new Vector3(0, 1, 0.5f), new Vector3(1, 2, 5), true, typeof(flowerTrigger));
		flower.GetComponent<flowerTrigger>().triggerObject = fancy;
		flower.GetComponent<flowerTrigger>().takeParticle = Scenes.Prefab("sparkle");
		var deer = Scenes.ReadyDeer(-3);
		// No step runs between ReadyDeer and these checks, so the rescue and both skunk deaths
		// finish while the deer is made ready.
		Assert.Equal(1, PlayerPrefs.GetInt("rescueDeer0"));
		Assert.Equal(1, PlayerPrefs.GetInt("skunksGone0"));
		// Assert.False uses UnityEngine.Object's bool conversion, which is false once the object
		// is destroyed.
		Assert.False(skunks);
		Assert.Equal(2, Scenes.Count("poof(Clone)"));

		Scenes.Walk(1, 25);
		// Touching the flower destroys it, spawns one sparkle and switches the fancy deer to its
		// hold texture.
		Assert.False(flower);
		Assert.Equal(1, Scenes.Count("sparkle(Clone)"));
		Assert.Same(looks.holdTexture, fancy.GetComponent<Renderer>().material.mainTexture);
		Scenes.Walk(1, 20);
		// Reaching the steal trigger destroys it, and the fancy deer stops showing the hold
		// texture.
		Assert.False(steal);
		Assert.NotSame(looks.holdTexture, fancy.GetComponent<Renderer>().material.mainTexture);
		Assert.Empty(Debug.errors);
	}
}
