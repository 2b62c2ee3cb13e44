/*
 * Exercises six kinds of creature against the deer or the level around them: an owl, a bat, a
 * baboon, a piranha, a poison frog and a catfish. Each test builds its creature prefab by hand,
 * with blank textures and sized colliders. It then spawns the creature and runs frames, sampling
 * positions, velocities or the deer's health until a condition holds or a time limit passes. Every
 * test ends by expecting no logged errors.
 */
using UnityEngine;
using Xunit;

public class OtherCreaturesTest : GameTest
{
	[Fact]
	public void AnOwlDivesAtTheDeerAndFliesHome()
	{
		var deer = Creatures.Player(0);
		var player = deer.GetComponent<playerHealth>();
		Seconds(5);
		var prefab = Creatures.Prefab("Owl", typeof(owlBehavior), typeof(owlAnimator));
		prefab.GetComponent<owlBehavior>().bloodAnimation = Scenes.Prefab("blood");
		// Seven blank frames; during the dive the owl must show the last one, frames[6].
		var frames = prefab.GetComponent<owlAnimator>().textures = Scenes.Blank(7);
		var owl = Creatures.Spawn(prefab, 3, 8);
		var body = owl.GetComponent<CharacterController>();
		var look = owl.GetComponent<Renderer>();
		int downLeft = 0;
		float fastest = 0;
		// At most 360 steps, stopping as soon as the deer's health drops below its starting 10.
		for (int i = 0; i < 6 * 60 && player.health == 10; i++)
		{
			Step();
			// Horizontal speed is kept only on level frames, so fastest records the flat flight.
			// That value must beat -1.5 times flightSpeed plus 0.05; with a flightSpeed of 4, for
			// example, it must be below -5.95.
			if (body.velocity.y == 0) fastest = Mathf.Min(fastest, body.velocity.x);
			// A frame moving left and falling faster than 1 counts as part of the dive.
			if (body.velocity.x < 0 && body.velocity.y < -1)
			{
				downLeft++;
				Assert.Same(frames[6], look.material.mainTexture);
			}
		}
		// The dive takes exactly one point off the deer.
		Assert.Equal(9, player.health);
		Assert.True(downLeft > 0);
		Assert.True(fastest < -1.5f * owl.GetComponent<owlBehavior>().flightSpeed + 0.05f);
		Assert.NotNull(GameObject.Find("blood(Clone)"));
		// Home is the spawn point at x 3 and y 8, at the z of 0.5 expected here; the owl must come
		// within 0.5 of it inside 8 seconds.
		Assert.True(Creatures.Until(() => Vector3.Distance(owl.transform.position, new Vector3(3, 8, 0.5f)) < 0.5f, 8));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AnOwlWhoseDeerIsGoneFliesHome()
	{
		var deer = Creatures.Player(0);
		Seconds(5);
		var owl = Creatures.Spawn(Creatures.Prefab("Owl", typeof(owlBehavior)), 3, 8);
		Seconds(1);
		// Being more than 2 away after a second shows the owl had left home before its deer was
		// destroyed.
		Assert.True(Vector3.Distance(owl.transform.position, new Vector3(3, 8, 0.5f)) > 2);
		Object.Destroy(deer);
		Assert.True(Creatures.Until(() => Vector3.Distance(owl.transform.position, new Vector3(3, 8, 0.5f)) < 0.5f, 8));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ABatSwoopsFromTheCeilingOntoTheDeer()
	{
		var deer = Creatures.Player(-12);
		var player = deer.GetComponent<playerHealth>();
		// A block at height 5.55 is the ceiling; after 5 seconds the bat must hang at y 3.55,
		// checked to two decimals.
		Scenes.Ground(0, 5.55f, 40);
		var prefab = Creatures.Prefab("Bat", typeof(batBehavior));
		prefab.GetComponent<enemyHealth>().damageOnTouch = true;
		// A 16 by 16 aggro box lets the bat notice the deer as it comes near.
		prefab.transform.Find("aggroCollider").GetComponent<BoxCollider>().size = new Vector3(16, 16, 4);
		var bat = Creatures.Spawn(prefab, 0, 3.5f);
		Seconds(5);
		Assert.Equal(3.55f, bat.transform.position.y, 2);
		Creatures.Approach(deer, bat, 7);
		Assert.True(Creatures.Until(() => player.health < 10, 4));
		// Below 3.4 at the hit shows it swooped down; rising above 3.5 within 4 more seconds shows
		// it returned to the ceiling.
		Assert.True(bat.transform.position.y < 3.4f);
		Assert.True(Creatures.Until(() => bat.transform.position.y > 3.5f, 4));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ABaboonInATreeHitsTheDeerWithACoconut()
	{
		var deer = Creatures.Player(-14);
		var player = deer.GetComponent<playerHealth>();
		// The coconut is a small body of radius 0.25 with a larger 1.5-unit trigger box,
		// objectDamage and a break particle.
		var coconut = Scenes.Prefab("coconut");
		var shell = coconut.AddComponent<CharacterController>();
		shell.radius = 0.25f;
		shell.height = 0.5f;
		var box = coconut.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1.5f, 1.5f, 1.5f);
		coconut.AddComponent<objectDamage>();
		coconut.AddComponent<coconutBehavior>().breakParticle = Scenes.Prefab("coconutBreak");
		var prefab = Creatures.Prefab("Baboon", typeof(baboonBehavior), typeof(baboonAnimator));
		prefab.transform.Find("aggroCollider").GetComponent<BoxCollider>().size = new Vector3(16, 16, 4);
		prefab.GetComponent<baboonAnimator>().idleTextures = prefab.GetComponent<baboonAnimator>().throwTextures = Scenes.Blank(3);
		prefab.GetComponent<baboonBehavior>().projectile = coconut;
		// The throw point is a child of the baboon, 2 above its origin.
		prefab.GetComponent<baboonBehavior>().projectilePoint = new GameObject("hand");
		prefab.GetComponent<baboonBehavior>().projectilePoint.transform.parent = prefab.transform;
		prefab.GetComponent<baboonBehavior>().projectilePoint.transform.localPosition = new Vector3(0, 2, 0);
		var baboon = Creatures.Spawn(prefab, 6, 7);
		Seconds(5);
		Creatures.Approach(deer, baboon, 8);
		// The coconut must appear within 3.5 seconds and be gone within 2 more, having cost the
		// deer one point.
		Assert.True(Creatures.Until(() => GameObject.Find("coconut(Clone)") != null, 3.5f));
		Assert.True(Creatures.Until(() => GameObject.Find("coconut(Clone)") == null, 2));
		Assert.Equal(9, player.health);
		// The baboon itself is expected to end with 2 health.
		Assert.Equal(2, baboon.GetComponent<enemyHealth>().healthAmount);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void APiranhaLungesAtTheDeerInTheWater()
	{
		var deer = Creatures.Player(-14);
		var player = deer.GetComponent<playerHealth>();
		// The water trigger is 60 by 6 centred at x 26 and y 3, so it spans x -4 to 56 and y 0 to
		// 6, which holds the piranha spawned at (5, 1.5).
		var water = new GameObject("underwater", typeof(BoxCollider));
		water.GetComponent<BoxCollider>().isTrigger = true;
		water.transform.position = new Vector3(26, 3, 0.5f);
		water.transform.localScale = new Vector3(60, 6, 4);
		var prefab = Creatures.Prefab("Piranha", typeof(piranhaBehavior), typeof(piranhaAnimator));
		prefab.GetComponent<enemyHealth>().damageOnTouch = true;
		prefab.transform.Find("aggroCollider").GetComponent<BoxCollider>().size = new Vector3(24, 8, 4);
		var anim = prefab.GetComponent<piranhaAnimator>();
		anim.swim = anim.attack = anim.attackUp = Scenes.Blank(3);
		var piranha = Creatures.Spawn(prefab, 5, 1.5f);
		var body = piranha.GetComponent<CharacterController>();
		Seconds(5);
		Creatures.Approach(deer, piranha, 12);
		float fastest = 0;
		// fastest keeps the highest speed seen up to the first hit on the deer; above 8 counts as
		// a lunge.
		Assert.True(Creatures.Until(() => { fastest = Mathf.Max(fastest, body.velocity.magnitude); return player.health < 10; }, 5));
		Assert.True(fastest > 8);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void APoisonFrogHopsAndLands()
	{
		Scenes.Ground(0, 0);
		var prefab = Scenes.Prefab("PoisonFrog");
		prefab.AddComponent<CharacterController>();
		prefab.AddComponent<Renderer>();
		var sound = prefab.AddComponent<AudioSource>();
		var frog = prefab.AddComponent<poisonFrog>();
		frog.idleTextures = frog.jumpTextures = Scenes.Blank(4);
		frog.jumpSound = new AudioClip();
		var spawned = Creatures.Spawn(prefab, 0);
		float highest = 0;
		// The frog's top height is sampled every frame; a hop higher than 4 within 5 seconds
		// passes.
		Assert.True(Creatures.Until(() => { highest = Mathf.Max(highest, spawned.transform.position.y); return highest > 4; }, 5));
		// Exactly one jump sound is played for the hop.
		Assert.Single(spawned.GetComponent<AudioSource>().oneShots);
		// The hop is straight up, leaving x at 0 to two decimals.
		Assert.Equal(0, spawned.transform.position.x, 2);
		Assert.True(Creatures.Until(() => spawned.GetComponent<CharacterController>().isGrounded, 2));
		// Once grounded again, the frog shows the last jump texture, jumpTextures[3].
		Assert.Same(frog.jumpTextures[3], spawned.GetComponent<Renderer>().material.mainTexture);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ACatfishSwimsBetweenTheWalls()
	{
		Scenes.Ground(0, 0);
		// Walls one unit wide at x -5 and 5 have inner faces at -4.5 and 4.5.
		foreach (var x in new[] { -5, 5 })
		{
			var wall = new GameObject("wall", typeof(BoxCollider));
			wall.transform.position = new Vector3(x, 3, 0.5f);
			wall.transform.localScale = new Vector3(1, 6, 4);
		}
		var prefab = Scenes.Prefab("Catfish");
		prefab.AddComponent<CharacterController>();
		prefab.AddComponent<catfishBehavior>();
		var fish = Creatures.Spawn(prefab, 0, 3);
		float left = 0, right = 0;
		// The condition never holds, so this runs the full 8 seconds while recording the furthest
		// x reached on each side.
		Creatures.Until(() => { left = Mathf.Min(left, fish.transform.position.x); right = Mathf.Max(right, fish.transform.position.x); return false; }, 8);
		// Turning points of -4 and 4, within 0.1, lie half a unit inside the wall faces, and the
		// height stays at 3.
		Assert.Equal(-4, left, 1);
		Assert.Equal(4, right, 1);
		Assert.Equal(3, fish.transform.position.y, 2);
		Assert.Empty(Debug.errors);
	}
}
