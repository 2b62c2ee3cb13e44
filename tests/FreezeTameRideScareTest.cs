/*
 * Drives the deer's powers and items against live creatures in the stepped engine, checking
 * freezing, taming, riding a tortoise and scaring with skunk cabbage. Each test spawns the player
 * deer and the creatures, lets the level settle with Seconds, then moves the deer with
 * Creatures.Approach. It polls with Creatures.Until and asserts on positions, tags, textures,
 * player health and Debug.errors. Powers and items are built as bare prefabs here and placed with
 * Cast, so the component under test receives the same parenting it gets in play.
 */
using UnityEngine;
using Xunit;

public class FreezeTameRideScareTest : GameTest
{
	/// <summary>A power or item as playerPowers spawns it: instantiated at the deer and parented to it.</summary>
	static GameObject Cast(GameObject deer, GameObject prefab, Vector3 offset)
	{
		// The object is created at the deer's position before it is parented, so the parent starts
		// at the deer itself.
		var obj = (GameObject)Object.Instantiate(prefab, deer.transform.position, Quaternion.identity);
		obj.transform.parent = deer.transform;
		// Because the parent is set first, the offset is added in the deer's local space. For
		// example, (0, 0, -2) moves the object two units behind the deer on its own z axis.
		obj.transform.localPosition += offset;
		return obj;
	}

	[Fact]
	public void AnIceballFreezesTheWolfForItsTime()
	{
		var deer = Creatures.Player(0);
		var player = deer.GetComponent<playerHealth>();
		var wolf = Creatures.Spawn(CreatureFightTest.Wolf(), 14);
		var ice = Scenes.Prefab("iceball");
		// The iceball prefab is assembled from a shell, a renderer and iceandfireball. It only
		// needs two blank textures each for its charge and blast frames.
		var shell = ice.AddComponent<CharacterController>();
		shell.radius = 0.2f;
		shell.height = 0.4f;
		ice.AddComponent<Renderer>();
		var ball = ice.AddComponent<iceandfireball>();
		ball.isIce = true;
		ball.chargeTextures = ball.blastTextures = Scenes.Blank(2);
		// Seconds(5) steps 300 frames, which gives the level and the wolf time to settle before
		// the deer moves.
		Seconds(5);
		Creatures.Approach(deer, wolf, 7);
		// The ball is cast only once the wolf is less than 4 units ahead of the deer, so it has a
		// short path to its target.
		Assert.True(Creatures.Until(() => wolf.transform.position.x - deer.transform.position.x < 4, 3));
		Cast(deer, ice, new Vector3(0.18f, 0.58f, 0.3f));
		// The button is held for exactly one frame, so the press is seen once.
		Input.SetButton("p1power", true);
		Step();
		Input.SetButton("p1power", false);
		// The clone that Cast made must be destroyed within a second. After that, one more step
		// lets the hit apply before the wolf's position is read.
		Assert.True(Creatures.Until(() => GameObject.Find("iceball(Clone)") == null, 1));
		Step();
		float frozenAt = wolf.transform.position.x;
		var anim = wolf.GetComponent<groundEnemyAnimator>();
		Assert.Same(anim.frozenTexture, wolf.GetComponent<Renderer>().material.mainTexture);
		Creatures.Approach(deer, wolf, 0.5f);
		int health = player.health;
		// Seconds(4.5f) is 270 frames. The wolf must stay within 0.01 of its frozen x and keep the
		// frozen texture, even though the deer stands half a unit away.
		Seconds(4.5f);
		Assert.Equal(frozenAt, wolf.transform.position.x, 2);
		Assert.Same(anim.frozenTexture, wolf.GetComponent<Renderer>().material.mainTexture);
		Assert.True(player.health >= health);
		// Only after the freeze is the particle expected, and then the wolf is expected to bite
		// again within 3 seconds.
		Assert.True(Creatures.Until(() => GameObject.Find("frozenParticle(Clone)") != null, 2));
		health = player.health;
		Assert.True(Creatures.Until(() => player.health < health, 3));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TamingMakesAWolfFriendlyButNotOneThatCannotBeTamed()
	{
		var deer = Creatures.Player(0);
		var player = deer.GetComponent<playerHealth>();
		// The tamable wolf spawns at 14 and the untamable one at 16, so both fall inside the
		// 6-unit trigger when the deer meets the nearer one.
		var tamed = Creatures.Spawn(CreatureFightTest.Wolf(), 14);
		var wild = CreatureFightTest.Wolf();
		wild.GetComponent<groundEnemyBehavior>().canTame = false;
		var untamable = Creatures.Spawn(wild, 16);
		var tame = Scenes.Prefab("tame");
		tame.AddComponent<SphereCollider>().isTrigger = true;
		tame.GetComponent<SphereCollider>().radius = 6;
		tame.AddComponent<tameAnimal>();
		Seconds(5);
		Creatures.Approach(deer, tamed, 7);
		// The test waits on the untamable wolf, the farther of the two, so that both wolves are
		// within reach when the power is cast.
		Assert.True(Creatures.Until(() => Mathf.Abs(untamable.transform.position.x - deer.transform.position.x) < 3, 4));
		// The z offset of -2 still leaves both wolves inside the sphere's radius of 6.
		Cast(deer, tame, new Vector3(0, 0, -2));
		Step();
		Assert.Equal("Friendly", tamed.tag);
		Assert.False(tamed.GetComponent<groundEnemyBehavior>().biteObject.activeSelf);
		Assert.True(tamed.GetComponent<groundEnemyBehavior>().tameParticle.activeSelf);
		Assert.Equal("Enemy", untamable.tag);
		Assert.True(untamable.GetComponent<groundEnemyBehavior>().biteObject.activeSelf);
		int health = player.health;
		// The wolf with canTame false keeps its bite and must still hurt the player after the tame
		// power.
		Assert.True(Creatures.Until(() => player.health < health, 3));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AnOwlThatACardinalTamedAttacksNoMoreAtItsHourOfTheDay()
	{
		// The slot-0 start time is set before the deer exists so that the level reads it at
		// startup.
		PlayerPrefs.SetFloat("startTime0", 6);
		var deer = Creatures.Player(0);
		var player = deer.GetComponent<playerHealth>();
		var prefab = Creatures.Prefab("Owl", typeof(owlBehavior));
		prefab.GetComponent<owlBehavior>().attackDay = true;
		prefab.GetComponent<owlBehavior>().bloodAnimation = Scenes.Prefab("blood");
		var owl = Creatures.Spawn(prefab, 14, 8);
		var perch = owl.transform.position;
		var cardinal = Scenes.Prefab("Cardinal");
		cardinal.AddComponent<CharacterController>();
		cardinal.AddComponent<cardinalBehavior>().tameBirds = true;
		Creatures.Spawn(cardinal, 14, 8);
		Seconds(5);
		Creatures.Approach(deer, owl, 2);
		// Until must return false here: the player's health may not drop below 10 for the whole 6
		// seconds.
		Assert.False(Creatures.Until(() => player.health < 10, 6));
		// The owl must not have left its spawn point at all, not just held back its attack.
		Assert.Equal(perch, owl.transform.position);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheDeerRidesATortoiseOverSpikesWhichKillOtherCreatures()
	{
		var deer = Creatures.Player(0);
		// The test expects an achievementManager in the scene, because the ride is checked for the
		// tortoiseMaster achievement.
		new GameObject("achievementManager", typeof(achievementManager));
		// The spikes are a trigger box centred at x 10 with a width of 3, which lies on the
		// tortoise's path from x 0.
		var spikes = Scenes.Box("spikes", new Vector3(10, 0.5f, 0.5f), new Vector3(3, 1, 5), true, typeof(spikeTrigger));
		spikes.tag = "spikes";
		var prefab = Creatures.Prefab("Tortoise", typeof(groundEnemyBehavior), typeof(groundEnemyAnimator), typeof(turtlePlatform));
		// With aggroCollider removed and canAggro false, the tortoise only walks and never turns
		// on the deer.
		Object.DestroyImmediate(prefab.transform.Find("aggroCollider").gameObject);
		var anim = prefab.GetComponent<groundEnemyAnimator>();
		anim.walkTextures = anim.runTextures = anim.jumpTextures = anim.idleTextures = Scenes.Blank(2);
		var ai = prefab.GetComponent<groundEnemyBehavior>();
		ai.isTortoise = true;
		// spikesDontHurt spares the tortoise when it crosses the spikes. The wolf placed there
		// later has no such flag.
		prefab.GetComponent<enemyHealth>().spikesDontHurt = true;
		ai.canAggro = false;
		ai.runSpeed = 6;
		// The platform is a child of the tortoise and carries platformMover. turtlePlatform is
		// handed this platform and is expected to take the rider onto it.
		var platform = Creatures.Child(prefab, "platform", new Vector3(2, 3, 2));
		platform.AddComponent<platformMover>();
		prefab.GetComponent<turtlePlatform>().platform = platform;
		var tortoise = Creatures.Spawn(prefab, 0);
		Seconds(1);
		// The deer is dropped 4 units above the tortoise and given a second to land.
		deer.transform.position = tortoise.transform.position + new Vector3(0, 4, 0);
		Seconds(1);
		Assert.Same(tortoise.GetComponent<turtlePlatform>().platform.transform, deer.transform.parent);
		// seat is the deer's x offset from the tortoise. It must stay the same while they move,
		// which shows the deer rides instead of sliding off.
		float start = tortoise.transform.position.x, seat = deer.transform.position.x - start;
		Seconds(2);
		// In 120 frames the tortoise must cover more than 12 units in x, which takes it across the
		// spikes at x 10.
		Assert.True(tortoise.transform.position.x - start > 12);
		Assert.Equal(seat, deer.transform.position.x - tortoise.transform.position.x, 2);
		Assert.True(deer.GetComponent<CharacterController>().isGrounded);
		Assert.True(tortoise != null);
		// The achievement must be saved as 1 and reported exactly once.
		Assert.Equal(1, PlayerPrefs.GetInt("tortoiseMaster"));
		Assert.Single(Social.reportedProgress, p => p.Key == "tortoiseMaster");

		var wolf = Creatures.Spawn(CreatureFightTest.Wolf(), 7);
		// The wolf is moved straight onto the spikes' centre, and it must be destroyed within two
		// frames.
		wolf.transform.position = spikes.transform.position;
		Step(2);
		Assert.True(wolf == null);
		// Only one death effect may exist, which shows that the tortoise itself did not die on the
		// spikes.
		Assert.Equal(1, Scenes.Count("death(Clone)"));
		Assert.Empty(Debug.errors);
	}

	static GameObject Cabbage()
	{
		// The cabbage is a trigger sphere of radius 4 carrying skunkcabbage. The same prefab is
		// spawned twice in the test.
		var cabbage = Scenes.Prefab("skunkcabbage");
		cabbage.AddComponent<SphereCollider>().isTrigger = true;
		cabbage.GetComponent<SphereCollider>().radius = 4;
		cabbage.AddComponent<skunkcabbage>();
		return cabbage;
	}

	[Fact]
	public void SkunkCabbageScaresTheWolfAwayAndAlarmsNoCreatureWithoutATarget()
	{
		var deer = Creatures.Player(0);
		var player = deer.GetComponent<playerHealth>();
		var wolf = Creatures.Spawn(CreatureFightTest.Wolf(), 14);
		var cabbage = Cabbage();
		// A cabbage, a wolf, a spider and a skeleton are placed at x -40, far from the deer, so
		// none of them has a target. The first Debug.errors check covers that case.
		Creatures.Spawn(cabbage, -40, 0.5f);
		Creatures.Spawn(CreatureFightTest.Wolf(), -40);
		var spider = Creatures.Prefab("Spider", typeof(spiderBehavior));
		Creatures.Spawn(spider, -40);
		var skeleton = Creatures.Prefab("Skeleton", typeof(projectileEnemyBehavior));
		Creatures.Spawn(skeleton, -40);
		Seconds(5);
		Assert.Empty(Debug.errors);
		Creatures.Approach(deer, wolf, 7);
		Assert.True(Creatures.Until(() => wolf.transform.position.x - deer.transform.position.x < 7, 3));
		// A second cabbage is dropped at the deer's own x once the wolf is within 7 units.
		Creatures.Spawn(cabbage, deer.transform.position.x, 0.5f);
		int health = player.health;
		float nearest = 100;
		// The predicate always returns false, so Until runs the full 3 seconds while it records
		// the wolf's closest approach.
		Creatures.Until(() => { nearest = Mathf.Min(nearest, wolf.transform.position.x - deer.transform.position.x); return false; }, 3);
		// The wolf must never come within 1 unit, must end more than 10 units ahead and must not
		// take any health.
		Assert.True(nearest > 1);
		Assert.True(wolf.transform.position.x - deer.transform.position.x > 10);
		Assert.Equal(health, player.health);
		Assert.Empty(Debug.errors);
	}
}
