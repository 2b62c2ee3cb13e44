/*
 * Tests for creatures that shoot at the deer. Each builds a prefab through Creatures.Prefab, gives
 * it a projectile from Bolt or Fireball and a muzzle child, then spawns copies on the ground. Five
 * seconds pass before Creatures.Approach runs the deer within range; it throws if the deer never
 * gets close. Creatures.Until then polls conditions frame by frame, at 60 frames per second of its
 * budget. Shots are found by their "(Clone)" names, damage by playerHealth.health, and sounds by
 * counting the AudioSource's oneShots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RangedCreaturesTest : GameTest
{
	/// <summary>A shot that flies straight and hurts what it touches.</summary>
	static GameObject Bolt(string name)
	{
		// Built as a prefab, so spawned shots are named name + "(Clone)" and the tests find them
		// with GameObject.Find.
		var bolt = Scenes.Prefab(name);
		bolt.AddComponent<Rigidbody>().useGravity = false;
		var box = bolt.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(0.5f, 0.5f, 0.5f);
		bolt.AddComponent<objectDamage>();
		return bolt;
	}

	/// <summary>A point ahead of the creature, where its shots start.</summary>
	static GameObject Muzzle(GameObject creature, float x, float y)
	{
		// Child at (x, y) in the creature's local space; the behaviour's fire position points at
		// it.
		var muzzle = new GameObject("muzzle");
		muzzle.transform.parent = creature.transform;
		muzzle.transform.localPosition = new Vector3(x, y, 0);
		return muzzle;
	}

	[Fact]
	public void AHunterStandsAndShootsTheDeer()
	{
		// Deer at -14 with saved health 10; hunter spawned at 0.
		var deer = Creatures.Player(-14);
		var prefab = Creatures.Prefab("HunterBlue", typeof(hunterBehavior), typeof(hunterAnimator));
		var anim = prefab.GetComponent<hunterAnimator>();
		// One four-texture array serves walk, run, jump and idle; attack gets seven.
		anim.walkTextures = anim.runTextures = anim.jumpTextures = anim.idleTextures = Scenes.Blank(4);
		anim.attackTextures = Scenes.Blank(7);
		var hunter = prefab.GetComponent<hunterBehavior>();
		hunter.bullet = Bolt("bullet");
		hunter.firePosition = Muzzle(prefab, 1, 0.3f);
		var spawned = Creatures.Spawn(prefab, 0);
		var player = deer.GetComponent<playerHealth>();
		Seconds(5);
		// Runs the deer until it is within 8 units of the hunter, or throws after 5 s.
		Creatures.Approach(deer, spawned, 8);
		// A bullet must appear within 4 s (240 polled frames) and hurt the deer within 1 s, then
		// be gone one frame later. The hunter keeps the 2 health that Creatures.Prefab gave it.
		Assert.True(Creatures.Until(() => GameObject.Find("bullet(Clone)") != null, 4));
		Assert.True(Creatures.Until(() => player.health < 10, 1));
		Step();
		Assert.Null(GameObject.Find("bullet(Clone)"));
		Assert.Equal(2, spawned.GetComponent<enemyHealth>().healthAmount);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AHunterAndASkeletonCallOnlyEveryFiveToTenSeconds()
	{
		// No deer here. Hunter at -20 and skeleton at 20 share one clip, and after 20 s each must
		// have played it between 1 and 4 times.
		Scenes.Ground(0, 0);
		var call = new AudioClip { name = "call" };
		var hunter = Creatures.Prefab("HunterBlue", typeof(hunterBehavior));
		hunter.GetComponent<hunterBehavior>().idleSound = call;
		var skeleton = Shooter("Skeleton", Bolt("bone"));
		skeleton.GetComponent<projectileEnemyBehavior>().idleSound = call;
		var creatures = new[] { Creatures.Spawn(hunter, -20), Creatures.Spawn(skeleton, 20) };
		Seconds(20);
		foreach (var creature in creatures)
			Assert.InRange(creature.GetComponent<AudioSource>().oneShots.Count(c => c == call), 1, 4);
		Assert.Empty(Debug.errors);
	}

	static GameObject Shooter(string name, GameObject projectile)
	{
		// Every animation array shares one set of four blank textures. The muzzle sits at (0.8,
		// 0.3), and yVelocity is set to 0.
		var prefab = Creatures.Prefab(name, typeof(projectileEnemyBehavior), typeof(projectileEnemyAnimator));
		var anim = prefab.GetComponent<projectileEnemyAnimator>();
		anim.walkTextures = anim.runTextures = anim.jumpTextures = anim.attackTextures = anim.idleTextures = Scenes.Blank(4);
		var shooter = prefab.GetComponent<projectileEnemyBehavior>();
		shooter.projectile = projectile;
		shooter.projectilePosition = Muzzle(prefab, 0.8f, 0.3f);
		shooter.yVelocity = 0;
		return prefab;
	}

	[Fact]
	public void ASkeletonAndASpiderShootAtTheDeerAndStopOnceItIsGone()
	{
		// Deer at 0, skeleton at 14, spider at -14. Both creatures play the same attack clip, so
		// their oneShots counts track the shots fired.
		var deer = Creatures.Player(0);
		var shot = new AudioClip { name = "shot" };
		var skeletonPrefab = Shooter("Skeleton", Bolt("bone"));
		skeletonPrefab.GetComponent<projectileEnemyBehavior>().attackSound = shot;
		var skeleton = Creatures.Spawn(skeletonPrefab, 14);
		var prefab = Creatures.Prefab("Spider", typeof(spiderBehavior), typeof(spiderAnimator));
		prefab.GetComponent<spiderBehavior>().attackSound = shot;
		prefab.GetComponent<spiderAnimator>().textures = Scenes.Blank(50);
		prefab.GetComponent<spiderBehavior>().spiderSpit = Bolt("spit");
		prefab.GetComponent<spiderBehavior>().straightShot = true;
		var spider = Creatures.Spawn(prefab, -14);
		var player = deer.GetComponent<playerHealth>();
		Seconds(5);
		Creatures.Approach(deer, skeleton, 8.5f);
		// The bone must appear within 3 s and drop health from 10 to 9 within 2 s.
		Assert.True(Creatures.Until(() => GameObject.Find("bone(Clone)") != null, 3));
		Assert.True(Creatures.Until(() => player.health == 9, 2));
		Creatures.Approach(deer, spider, 8.5f);
		Assert.True(Creatures.Until(() => GameObject.Find("spit(Clone)") != null, 4));
		// Taken after the skeleton's hits, so the spider's single point of damage is measured from
		// whatever health is left.
		int before = player.health;
		Assert.True(Creatures.Until(() => player.health == before - 1, 1));
		// The deer leaves the game: neither shoots on at the place where it stood.
		Object.Destroy(deer);
		// Counts are read 1 s after the deer is destroyed; over the next 4 s neither may grow.
		Seconds(1);
		int skeletonShots = skeleton.GetComponent<AudioSource>().oneShots.Count, spiderShots = spider.GetComponent<AudioSource>().oneShots.Count;
		Seconds(4);
		Assert.Equal(skeletonShots, skeleton.GetComponent<AudioSource>().oneShots.Count);
		Assert.Equal(spiderShots, spider.GetComponent<AudioSource>().oneShots.Count);
		Assert.Empty(Debug.errors);
	}

	/// <summary>A fireball that flies by its CharacterController, with a trigger round it that meets the deer.</summary>
	static GameObject Fireball(string name, System.Type script)
	{
		// Small CharacterController (radius 0.2, height 0.4) plus a trigger sphere and an
		// AudioSource; the given script type drives it.
		var ball = Scenes.Prefab(name);
		var body = ball.AddComponent<CharacterController>();
		body.radius = 0.2f;
		body.height = 0.4f;
		ball.AddComponent<SphereCollider>().isTrigger = true;
		ball.AddComponent<AudioSource>();
		ball.AddComponent(script);
		return ball;
	}

	[Fact]
	public void AGhostsFireballHurtsTheDeerAndAWitchsTurnsItIntoAToad()
	{
		var deer = Creatures.Player(0);
		var controls = deer.GetComponent<playerControls>();
		// The ghost floats, spawned at y = 2, and both shooters have xVelocity 0.
		var ghostPrefab = Shooter("Ghost1", Fireball("ghostFireball", typeof(ghostFireball)));
		ghostPrefab.GetComponent<projectileEnemyBehavior>().isGhost = true;
		ghostPrefab.GetComponent<projectileEnemyBehavior>().floatingEnemy = true;
		ghostPrefab.GetComponent<projectileEnemyBehavior>().xVelocity = 0;
		ghostPrefab.GetComponent<projectileEnemyAnimator>().floatingEnemy = true;
		var ghost = Creatures.Spawn(ghostPrefab, 14, 2);
		var witchPrefab = Shooter("Witch", Fireball("witchFireball", typeof(witchFireball)));
		witchPrefab.GetComponent<projectileEnemyBehavior>().xVelocity = 0;
		var witch = Creatures.Spawn(witchPrefab, -14);
		var player = deer.GetComponent<playerHealth>();
		Seconds(5);
		Creatures.Approach(deer, ghost, 8.5f);
		Assert.True(Creatures.Until(() => GameObject.Find("ghostFireball(Clone)") != null, 3));
		// The ghost's fireball must take health from 10 to 6 within 3 s and be gone by then;
		// jumpHeight is still 14 afterwards.
		Assert.True(Creatures.Until(() => player.health == 6, 3));
		Assert.Null(GameObject.Find("ghostFireball(Clone)"));
		Assert.Equal(14, controls.jumpHeight);
		Creatures.Approach(deer, witch, 8.5f);
		Assert.True(Creatures.Until(() => GameObject.Find("witchFireball(Clone)") != null, 4));
		// Once the witch's fireball appears, jumpHeight must change to 16 within 3 s.
		Assert.True(Creatures.Until(() => controls.jumpHeight == 16, 3));
		Assert.Empty(Debug.errors);
	}
}
