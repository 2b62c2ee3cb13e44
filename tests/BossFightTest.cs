// The five boss fights, each from aggro to defeat, in the game level that the test builds, with or without its achievement manager; and the toad hurt on a client.
using System.Linq;
using UnityEngine;
using Xunit;

public class BossFightTest : GameTest
{
	/// <summary>
	/// PlayerPrefs keys, one per boss; Level sets each to 1 except the one under test, so a 1 read
	/// later by AssertDefeated can only come from that fight. For example, boss "cobraDefeated"
	/// leaves only that key unset. The eagle fight uses "eagleEye".
	/// </summary>
	static readonly string[] bossFlags = { "turtleDefeated", "cobraDefeated", "wolverineDefeated", "toadDefeated", "eagleEye" };
	GameObject deer;
	AudioSource music;
	AudioClip bossSong;

	/// <summary>
	/// Kept by Level so that AssertDefeated checks the deerBoss achievement only when an
	/// achievementManager exists.
	/// </summary>
	bool withManager;

	/// <summary>Ground, GUI, the deer at x, "Music" and, if withManager, "achievementManager"; the other four bosses are already beaten.</summary>
	void Level(float deerX, string boss, bool withManager = true)
	{
		this.withManager = withManager;
		Input.SetJoystickNames("pad");
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		deer = Scenes.Deer(deerX);
		var musicObj = new GameObject("Music", typeof(AudioSource));
		music = musicObj.GetComponent<AudioSource>();
		// The music manager gets one ordinary song and the boss song; AssertBossSong tells the two
		// apart by comparing the AudioSource's clip with the bossSong field kept here.
		var manager = musicObj.AddComponent<musicManager>();
		manager.songs = new[] { new AudioClip { name = "song" } };
		manager.bossSong = bossSong = new AudioClip { name = "bossSong" };
		manager.startDelay = 0.5f;
		manager.followObj = deer;
		if (withManager) new GameObject("achievementManager", typeof(achievementManager));
		// Marks every other boss as beaten before the fight starts.
		foreach (var flag in bossFlags.Where(f => f != boss)) PlayerPrefs.SetInt(flag, 1);
	}

	/// <summary>
	/// Adds a child at a local offset with a box collider of the given size; the box is a trigger
	/// unless trigger is false, as for the turtle's solid platform. The child is returned so
	/// callers can attach a behaviour or keep a reference.
	/// </summary>
	static GameObject Child(GameObject parent, string name, Vector3 local, Vector3 size, bool trigger = true)
	{
		var c = new GameObject(name);
		c.transform.parent = parent.transform;
		c.transform.localPosition = local;
		var box = c.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return c;
	}

	/// <summary>A boss prefab: body, contact trigger, sprite, sound and its aggro trigger, with the behaviour T.</summary>
	static T Boss<T>(string name, Vector3 body, float aggroWidth) where T : MonoBehaviour
	{
		// The boss is built as a prefab and its T component is returned; tests fill that
		// component's fields and then call Spawn, so the fields must be set before spawning to
		// reach the copy.
		var boss = Scenes.Prefab(name);
		boss.tag = "Enemy";
		var controller = boss.AddComponent<CharacterController>();
		// The controller is half as wide as the body is across; a body of (2, 2, 1) gives radius 1
		// and height 2.
		controller.radius = body.x / 2;
		controller.height = body.y;
		var touch = boss.AddComponent<BoxCollider>();
		touch.isTrigger = true;
		// The contact trigger is one unit wider than the body, so (2, 2, 1) becomes (3, 2, 1).
		touch.size = body + new Vector3(1, 0, 0);
		boss.AddComponent<Renderer>();
		boss.AddComponent<AudioSource>();
		// The aggro trigger is centred on the boss and aggroWidth wide; a width of 30 reaches 15
		// units to each side.
		Child(boss, "aggroCollider", Vector3.zero, new Vector3(aggroWidth, 20, 5)).AddComponent<bossAggro>();
		return boss.AddComponent<T>();
	}

	static GameObject BossBar()
	{
		var bar = Scenes.Prefab("bossBar");
		var fill = new GameObject("bar", typeof(GUITexture));
		fill.transform.parent = bar.transform;
		// The bar's clone is found by its name "bossBar(Clone)". WalkIntoAggro treats its presence
		// as the sign of aggro, and AssertDefeated treats its absence as the sign it was cleared.
		bar.AddComponent<bossHealthBar>().healthBar = fill;
		return bar;
	}

	static GameObject Spawn(GameObject prefab, float x, float y)
	{
		// The copy takes the prefab's name plus "(Clone)", the name that GameObject.Find looks for
		// in these tests. Callers read the copy's component, not the prefab's, to follow health.
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	/// <summary>Walks toward dir until the boss has aggroed, when the health bar shows.</summary>
	void WalkIntoAggro(float dir)
	{
		Seconds(4.5f);
		Input.SetAxis("p1horizontal", dir);
		// Capped at 600 steps. The loop stops as soon as the bar exists, and the assert below
		// fails if the cap ran out first.
		for (int i = 0; i < 600 && GameObject.Find("bossBar(Clone)") == null; i++) Step();
		// The stick is released and one more step is taken so the deer stops before the fight
		// begins.
		Input.SetAxis("p1horizontal", 0);
		Step();
		Assert.NotNull(GameObject.Find("bossBar(Clone)"));
	}

	/// <summary>The deer's small attack: a lunge while moving, the skill button pressed.</summary>
	void Strike(float dir)
	{
		// The direction is held for two steps before the press, so the press lands while the deer
		// is moving. The button is held for exactly one step, then ten steps let the lunge finish
		// before the stick is released.
		Input.SetAxis("p1horizontal", dir);
		Step(2);
		Input.SetButton("p1skill", true);
		Step();
		Input.SetButton("p1skill", false);
		Step(10);
		Input.SetAxis("p1horizontal", 0);
		Step(2);
	}

	void AssertBossSong(bool playing)
	{
		// With playing false this checks that a clip other than the boss song is playing, so the
		// ordinary music is back, not silence.
		Assert.Equal(playing, music.clip == bossSong);
		Assert.True(music.isPlaying);
	}

	/// <summary>Its death gives the reward, sets the flag, clears the bar, ends the music and, with the manager, completes deerBoss.</summary>
	void AssertDefeated(string flag)
	{
		Seconds(6.5f);
		Assert.Equal(1, PlayerPrefs.GetInt(flag));
		Assert.NotNull(GameObject.Find("reward(Clone)"));
		Assert.Null(GameObject.Find("bossBar(Clone)"));
		AssertBossSong(false);
		if (withManager)
		{
			Assert.Equal(1, PlayerPrefs.GetInt("deerBoss"));
			// The achievement must be reported to Social at 100 percent, not only stored in
			// PlayerPrefs.
			Assert.Contains(Social.reportedProgress, p => p.Key == "deerBoss" && p.Value == 100);
		}
		// No fight may log an error along the way, including the runs without an
		// achievementManager.
		Assert.Empty(Debug.errors);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void TheTurtleLungesAndHidesWhenHit(bool withManager)
	{
		// The deer starts at -16 and the turtle spawns at x 4. With aggro width 30 its trigger
		// spans -11 to 19, so the deer must walk right to reach it.
		Level(-16, "turtleDefeated", withManager);
		var turtle = Boss<turtleBossBehavior>("turtle-boss", new Vector3(2, 2, 1), 30);
		var animator = turtle.gameObject.AddComponent<turtleBossAnimator>();
		animator.walkTextures = Scenes.Blank(4);
		animator.hideTextures = Scenes.Blank(4);
		animator.attackTextures = Scenes.Blank(4);
		animator.headTrigger = Child(turtle.gameObject, "headTrigger", Vector3.zero, Vector3.one * 0.5f);
		var bite = Child(turtle.gameObject, "bite", new Vector3(1.5f, 0, 0), new Vector3(0.8f, 1, 1));
		// The bite's collider starts disabled.
		bite.GetComponent<Collider>().enabled = false;
		bite.AddComponent<AudioSource>();
		bite.AddComponent<turtleBite>();
		Child(turtle.gameObject, "hitBox", Vector3.zero, new Vector3(2.4f, 2, 1)).AddComponent<bossHitBox>().tag = "Enemy";
		// The platform is the one child built with trigger false, so it is solid; it sits 1.1
		// above the turtle's centre.
		turtle.gameObject.AddComponent<turtlePlatform>().platform = Child(turtle.gameObject, "platform", new Vector3(0, 1.1f, 0), new Vector3(2, 0.2f, 1), false);
		// Health 2 plays out as follows: the first strike takes it to 1, the second lands while
		// the turtle hides and changes nothing, and the third, after a two-second wait, takes it
		// to 0.
		turtle.health = 2;
		turtle.bite = bite;
		turtle.blood = Scenes.Prefab("blood");
		turtle.hurtMaterial = new Material();
		turtle.deathAnimation = Scenes.Prefab("turtleDeath");
		turtle.reward = Scenes.Prefab("reward");
		turtle.healthBar = BossBar();
		var boss = Spawn(turtle.gameObject, 4, 1).GetComponent<turtleBossBehavior>();

		WalkIntoAggro(1);
		Seconds(3);
		AssertBossSong(true);
		Strike(1);
		Assert.Equal(1, boss.health);
		Strike(1);
		Assert.Equal(1, boss.health); // hidden in its shell: the hit does nothing
		Seconds(2);
		Strike(1);
		Assert.Equal(0, boss.health);
		AssertDefeated("turtleDefeated");
		// After its death the spawned turtle itself must be gone, not only its bar.
		Assert.Null(GameObject.Find("turtle-boss(Clone)"));
	}

	/// <summary>A cobra prefab with its animator, bite, head trigger and the head that can be hit while it is dazed.</summary>
	static cobraBehavior Cobra()
	{
		var cobra = Boss<cobraBehavior>("cobra-boss", new Vector3(2, 2, 1), 30);
		var animator = cobra.gameObject.AddComponent<cobraAnimator>();
		animator.walkTextures = Scenes.Blank(4);
		animator.attackTextures = Scenes.Blank(4);
		animator.dazedTextures = Scenes.Blank(10);
		cobra.bite = Child(cobra.gameObject, "bite", new Vector3(1.5f, 0, 0), new Vector3(0.8f, 1, 1));
		cobra.bite.GetComponent<Collider>().enabled = false;
		// The cobra and its animator hold the same head trigger object.
		cobra.headTrigger = animator.headTrigger = Child(cobra.gameObject, "headTrigger", new Vector3(0.055f, 0.24f, 0), new Vector3(3, 2, 1));
		cobra.headCollider = Child(cobra.gameObject, "headCollider", new Vector3(0, 0, 0), new Vector3(3, 2, 1));
		cobra.headCollider.tag = "Enemy";
		// The hittable head starts with its collider disabled; the test expects strikes to count
		// only while the cobra is dazed.
		cobra.headCollider.GetComponent<Collider>().enabled = false;
		cobra.headCollider.AddComponent<bossHitBox>();
		cobra.starParticle = Child(cobra.gameObject, "stars", Vector3.zero, Vector3.one);
		// The stars start inactive; the test takes their becoming active as the sign that the
		// cobra is dazed.
		cobra.starParticle.SetActive(false);
		cobra.blood = Scenes.Prefab("blood");
		cobra.hurtMaterial = new Material();
		cobra.deathAnimation = Scenes.Prefab("cobraDeath");
		cobra.reward = new[] { Scenes.Prefab("reward") };
		cobra.healthBar = BossBar();
		return cobra;
	}

	[Theory, InlineData(true), InlineData(false)]
	public void TheCobraIsHurtOnlyWhileDazedByAStalactite(bool withManager)
	{
		Level(-16, "cobraDefeated", withManager);
		var cobra = Cobra();
		cobra.health = 2;
		var stalactite = Scenes.Prefab("stalactite");
		var tip = stalactite.AddComponent<CharacterController>();
		tip.radius = 0.25f;
		tip.height = 1;
		var shakeZone = stalactite.AddComponent<BoxCollider>();
		shakeZone.isTrigger = true;
		// The shake zone hangs 1.6 below the stalactite and is 2 tall, so it covers from 0.6 to
		// 2.6 units beneath it.
		shakeZone.center = new Vector3(0, -1.6f, 0);
		shakeZone.size = new Vector3(3, 2, 1);
		stalactite.AddComponent<stalactite>().breakParticle = Scenes.Prefab("break");
		var spawner = new GameObject("stalactiteSpawner");
		// The spawner is placed high, at y 7, and left of the cobra's spawn at x 4, so the deer
		// passes under it during the fight.
		spawner.transform.position = new Vector3(-8.6f, 7, 0);
		spawner.AddComponent<stalactiteSpawner>().stalactite = stalactite;
		// Spawned at (4, 1), the same place as the turtle, and reached by the same walk right from
		// -16.
		var boss = Spawn(cobra.gameObject, 4, 1).GetComponent<cobraBehavior>();

		WalkIntoAggro(1);
		Seconds(3);
		AssertBossSong(true);
		Strike(1);
		Assert.Equal(2, boss.health); // not dazed: the hit does nothing
		// The strike's hop reaches the stalactite above, which shakes, falls on the cobra's head and dazes it.
		for (int i = 0; i < 300 && !boss.starParticle.activeSelf; i++) Step();
		Assert.True(boss.starParticle.activeSelf);
		Strike(1);
		Assert.Equal(1, boss.health);
		// A short pause of 0.3 s comes between the two hits while the cobra is dazed.
		Seconds(0.3f);
		Strike(1);
		Assert.Equal(0, boss.health);
		AssertDefeated("cobraDefeated");
	}

	/// <summary>A toad prefab with its animator, hit box, tongue, baby toads and particle, and 5 health.</summary>
	static toadBehavior Toad()
	{
		var toad = Boss<toadBehavior>("toad-boss", new Vector3(2, 2, 1), 30);
		var animator = toad.gameObject.AddComponent<toadAnimator>();
		animator.idleTextures = Scenes.Blank(4);
		animator.attackTextures = Scenes.Blank(8);
		Child(toad.gameObject, "hitBox", Vector3.zero, new Vector3(2.4f, 2, 1)).AddComponent<bossHitBox>().tag = "Enemy";
		toad.tonguePoint = Child(toad.gameObject, "tonguePoint", new Vector3(-1, 0.5f, 0), Vector3.one);
		toad.tongue = Child(toad.gameObject, "tongue", new Vector3(-1, 0.5f, 0), Vector3.one);
		// The tongue starts with zero width along x; the fight test takes any x scale above zero
		// to mean the tongue is out.
		toad.tongue.transform.localScale = new Vector3(0, 1, 1);
		toad.tongueTip = Child(toad.tongue, "tongueTip", Vector3.zero, Vector3.one);
		toad.toadParticle = new GameObject("toadParticle", typeof(ParticleSystem));
		toad.toadParticle.transform.parent = toad.transform;
		var baby = Scenes.Prefab("babyToad");
		baby.tag = "Enemy";
		var babyBody = baby.AddComponent<CharacterController>();
		babyBody.radius = 0.25f;
		babyBody.height = 0.5f;
		baby.AddComponent<BoxCollider>().isTrigger = true;
		baby.AddComponent<Renderer>();
		baby.AddComponent<AudioSource>();
		baby.AddComponent<babyToad>().textures = Scenes.Blank(8);
		// Both baby fields point to the same prefab, so every baby clone is named
		// "babyToad(Clone)".
		toad.babyToad = toad.babyToad2 = baby;
		// Five health here; the client test raises it to 8 after building.
		toad.health = 5;
		toad.blood = Scenes.Prefab("blood");
		toad.hurtMaterial = new Material();
		toad.deathAnimation = Scenes.Prefab("toadDeath");
		toad.reward = new[] { Scenes.Prefab("reward") };
		toad.healthBar = BossBar();
		return toad;
	}

	[Theory, InlineData(true), InlineData(false)]
	public void TheToadIsHurtWhileItsMouthIsOpenForTheTongueOrTheBabies(bool withManager)
	{
		Level(-16, "toadDefeated", withManager);
		var toad = Toad();
		var boss = Spawn(toad.gameObject, 4, 2).GetComponent<toadBehavior>();

		WalkIntoAggro(1);
		Seconds(3);
		AssertBossSong(true);
		// The deer walks right for 1.5 s to close in on the toad before the loop starts.
		Input.SetAxis("p1horizontal", 1);
		Seconds(1.5f);
		Input.SetAxis("p1horizontal", 0);
		bool tongue = false, babies = false;
		// The loop is capped at 60 * 30 = 1800 steps. It also ends once the toad is destroyed,
		// because a destroyed Unity object converts to false.
		for (int i = 0; i < 60 * 30 && boss; i++)
		{
			Step();
			// Each read is guarded by boss, since a strike earlier in the same pass may have
			// destroyed the toad.
			bool tongueOut = boss && boss.tongue.transform.localScale.x > 0, babiesOut = boss && boss.toadParticle.GetComponent<ParticleSystem>().isPlaying;
			tongue |= tongueOut;
			// This records whether a baby clone has ever existed, not whether one exists now.
			babies |= GameObject.Find("babyToad(Clone)") != null;
			// A strike is made only while the mouth is open for one of the attacks, and only after
			// both the tongue and the babies have been seen at least once. A toad killed before
			// both attacks appeared would therefore fail the assert below.
			if ((tongueOut || babiesOut) && tongue && babies) Strike(1);
		}
		Assert.True(tongue && babies);
		AssertDefeated("toadDefeated");
	}

	[Fact]
	public void OnAClientThePartnersLightningHurtsTheToadWhileItsMouthIsOpen()
	{
		Network.peerType = NetworkPeerType.Client;
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var toad = Toad();
		toad.gameObject.AddComponent<NetworkView>();
		// Health 8 with 3 expected after one second means the lightning must take 5 while the
		// tongue attack holds the mouth open.
		toad.health = 8;
		var boss = Spawn(toad.gameObject, 6, 2).GetComponent<toadBehavior>();
		Step();

		// The host's tongue attack, then its player's lightning bolt, reach this peer too; the health bar is the host's.
		boss.GetComponent<NetworkView>().RPC("doTongueAttack", RPCMode.All);
		var bolt = new GameObject("lightning", typeof(Renderer), typeof(Light));
		// The bolt is centred at (6, 5) and its box is 2 wide and 12 tall, so it covers x 5 to 7
		// and y -1 to 11. That takes in the toad spawned at x 6.
		bolt.transform.position = new Vector3(6, 5, 0);
		var reach = bolt.AddComponent<BoxCollider>();
		reach.isTrigger = true;
		reach.size = new Vector3(2, 12, 5);
		bolt.AddComponent<lightningStrike>().lightningLight = bolt.GetComponent<Light>();
		Seconds(1);
		Assert.Equal(3, boss.health);
		Assert.Empty(Debug.errors);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void TheWolverineIsKilledByTheThornsItRunsInto(bool withManager)
	{
		// The deer starts at 24 and the wolverine spawns at -14. Aggro width 72 gives a trigger
		// from -50 to 22, so the deer starts just outside it and must walk left.
		Level(24, "wolverineDefeated", withManager);
		var wolverine = Boss<wolverineBehavior>("wolverine-boss", new Vector3(2, 2, 1), 72);
		var animator = wolverine.gameObject.AddComponent<wolverineAnimator>();
		animator.idleTextures = Scenes.Blank(4);
		animator.runTextures = Scenes.Blank(4);
		animator.jumpTextures = Scenes.Blank(8);
		animator.stompParticle = Scenes.Prefab("stompParticle");
		wolverine.bite = Child(wolverine.gameObject, "bite", new Vector3(1.5f, 0, 0), new Vector3(0.8f, 1, 1));
		wolverine.bite.GetComponent<Collider>().enabled = false;
		// Nine health; the first thorn hit must bring it to 1, so that hit takes 8.
		wolverine.health = 9;
		wolverine.blood = Scenes.Prefab("blood");
		wolverine.hurtMaterial = new Material();
		wolverine.hurtSound = new AudioClip { name = "hurt" };
		wolverine.deathAnimation = Scenes.Prefab("wolverineDeath");
		wolverine.reward = new[] { Scenes.Prefab("reward") };
		wolverine.healthBar = BossBar();
		var thorns = new GameObject("thorns", typeof(BoxCollider));
		// The thorns sit at x 6, between the wolverine's spawn and the deer.
		thorns.transform.position = new Vector3(6, 1, 0);
		thorns.GetComponent<BoxCollider>().isTrigger = true;
		thorns.AddComponent<hurtTrigger>();
		var boss = Spawn(wolverine.gameObject, -14, 1).GetComponent<wolverineBehavior>();

		WalkIntoAggro(-1);
		// This waits, for at most 600 steps, for any change from the starting 9.
		for (int i = 0; i < 600 && boss.health == 9; i++) Step();
		Assert.Equal(1, boss.health);
		float hitAt = boss.transform.position.x;
		Seconds(0.5f);
		// Within half a second the wolverine must be more than one unit left of where it was hit.
		Assert.True(boss.transform.position.x < hitAt - 1); // knocked back off the thorns
		AssertBossSong(true);
		// Drawn within reach by the deer, it stomps onto the deer, then dashes back into the thorns.
		Input.SetAxis("p1horizontal", -1);
		// The deer walks left until it is at or past x 10, for at most 120 steps.
		for (int i = 0; i < 120 && deer.transform.position.x > 10; i++) Step();
		Input.SetAxis("p1horizontal", 0);
		// Up to 60 * 15 = 900 steps for the wolverine to die; the loop ends early once the boss is
		// destroyed.
		for (int i = 0; i < 60 * 15 && boss; i++) Step();
		Assert.Null(GameObject.Find("wolverine-boss(Clone)"));
		AssertDefeated("wolverineDefeated");
	}

	/// <summary>An eaglet in the nest: it chases the deer in its aggro range and bites.</summary>
	static GameObject Eaglet(float x)
	{
		var baby = new GameObject("babyEagle");
		baby.tag = "Enemy";
		// The eaglet stands at y 0.5 with a controller 0.5 tall and radius 0.25.
		baby.transform.position = new Vector3(x, 0.5f, 0);
		var body = baby.AddComponent<CharacterController>();
		body.radius = 0.25f;
		body.height = 0.5f;
		baby.AddComponent<Renderer>();
		Child(baby, "bite", Vector3.zero, Vector3.one).AddComponent<attackScript>();
		// The aggro box is 24 wide, 12 units to each side of the eaglet.
		Child(baby, "aggroCollider", Vector3.zero, new Vector3(24, 10, 5)).AddComponent<bossAggro>();
		baby.AddComponent<babyEagleBehavior>().speed = 4;
		// With one health, a single hit kills the eaglet.
		baby.AddComponent<babyHealth>().health = 1;
		return baby;
	}

	[Fact]
	public void AnEagletThatBitTheDeerChasesItWhenItRunsOn()
	{
		// The achievementManager is included here. The deer at 0 is 8 units from the eaglet,
		// inside its 12-unit reach.
		Level(0, "eagleEye");
		var baby = Eaglet(8);
		Seconds(4.5f);
		Assert.True(Mathf.Abs(baby.transform.position.x - deer.transform.position.x) < 2.5f);
		Input.SetAxis("p1horizontal", -1);
		Seconds(1.5f);
		Input.SetAxis("p1horizontal", 0);
		// After the deer runs left for 1.5 s, the eaglet must trail by more than 5. The next
		// assert then requires it to close back within 2.5.
		Assert.True(baby.transform.position.x - deer.transform.position.x > 5);
		Assert.True(Creatures.Until(() => baby.transform.position.x - deer.transform.position.x < 2.5f, 4));
		Assert.Empty(Debug.errors);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void TheEagleCarriesTheDeerToTheNestAndDivesOnceTheBabiesDie(bool withManager)
	{
		Level(-16, "eagleEye", withManager);
		var eagle = Boss<eagleBehavior>("eagle-boss", new Vector3(1, 1, 1), 30);
		var animator = eagle.gameObject.AddComponent<eagleAnimator>();
		animator.textures = Scenes.Blank(4);
		// The grab trigger hangs 5 below the eagle and is 10 wide and 10 tall.
		Child(eagle.gameObject, "grabTrigger", new Vector3(0, -5, 0), new Vector3(10, 10, 5)).AddComponent<eagleGrabTrigger>().eagle = eagle.gameObject;
		eagle.nestPointOne = new GameObject("nestPointOne").transform;
		eagle.nestPointOne.position = new Vector3(10, 12, 0);
		eagle.nestPointTwo = new GameObject("nestPointTwo").transform;
		// The second nest point's x of 20 is where the deer is expected to be let go.
		eagle.nestPointTwo.position = new Vector3(20, 5, 0);
		eagle.health = 1;
		eagle.hurtMaterial = new Material();
		eagle.rewardItem = Scenes.Prefab("reward");
		eagle.deathAnim = Scenes.Prefab("eagleDeath");
		eagle.healthBar = BossBar();
		var boss = Spawn(eagle.gameObject, 0, 8).GetComponent<eagleBehavior>();
		var babies = new GameObject("babyManager").AddComponent<babyManager>();
		// Eaglets at 25, 27 and 29 sit right of the release point at 20. The bramble at 23 lies
		// between the deer and them.
		babies.baby1 = Eaglet(25);
		babies.baby2 = Eaglet(27);
		babies.baby3 = Eaglet(29);
		babies.waterBlocker1 = new GameObject("waterBlocker1");
		babies.waterBlocker2 = new GameObject("waterBlocker2");
		babies.eagleBoss = boss.gameObject;
		var bramble = new GameObject("bramble", typeof(BoxCollider));
		bramble.transform.position = new Vector3(23, 0.5f, 0);
		bramble.GetComponent<BoxCollider>().isTrigger = true;
		// With destroyOnTouch false, the bramble stays after hurting one eaglet, so all three pass
		// through it.
		bramble.AddComponent<objectDamage>().destroyOnTouch = false;

		WalkIntoAggro(1);
		Input.SetAxis("p1horizontal", 1);
		// The deer walks right until it gets a parent, the eagle's grab, for at most 300 steps.
		for (int i = 0; i < 300 && deer.transform.parent == null; i++) Step();
		Input.SetAxis("p1horizontal", 0);
		Assert.Same(boss.transform, deer.transform.parent);
		for (int i = 0; i < 600 && deer.transform.parent != null; i++) Step();
		// With precision 0, xUnit rounds both values to whole numbers before comparing, so the
		// release need only land near 20.
		Assert.Equal(20, deer.transform.position.x, 0); // let go over the nest
		AssertBossSong(true);
		// The eaglets chase the deer through the bramble and die; then the eagle dives, and the deer strikes it.
		for (int i = 0; i < 600 && babies; i++) Step();
		Assert.False(babies);
		// At most five attempts. Each waits until the eagle is within 3 units, then strikes toward
		// it: an eagle left of the deer gives direction -1. With one health, a single landed
		// strike ends the loop.
		for (int tries = 0; tries < 5 && boss.health > 0; tries++)
		{
			for (int i = 0; i < 600 && Vector3.Distance(boss.transform.position, deer.transform.position) > 3; i++) Step();
			Strike(boss.transform.position.x < deer.transform.position.x ? -1 : 1);
		}
		Assert.Equal(0, boss.health);
		AssertDefeated("eagleEye");
	}
}
