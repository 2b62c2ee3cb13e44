/*
 * Companions that follow the player and attack enemies. Each test builds a companion prefab with a
 * Lookout trigger and spawns it near the deer. RunAway then puts distance between them, and the
 * companion must catch up. A wolf from CreatureFightTest is then spawned ahead, and the companion
 * must kill it, leaving a "death(Clone)" object.
 */
using UnityEngine;
using Xunit;

public class CompanionsTest : GameTest
{
	/// <summary>The trigger round a companion in which it spots enemies.</summary>
	static void Lookout(GameObject companion, float size)
	{
		// The trigger is size by size across and 4 deep: 24 for the cardinal, 16 for the friendly
		// deer.
		Creatures.Child(companion, "findEnemy", new Vector3(size, size, 4)).AddComponent<findEnemy>();
	}

	/// <summary>Once the companion knows the deer, the deer runs right for two seconds and stops.</summary>
	static void RunAway()
	{
		Seconds(5);
		Input.SetAxis("p1horizontal", 1);
		Seconds(2);
		Input.SetAxis("p1horizontal", 0);
	}

	[Fact]
	public void TheCardinalFollowsTheDeerDivesAtAWolfAndLeaves()
	{
		var deer = Creatures.Player(0);
		var prefab = Scenes.Prefab("Cardinal");
		prefab.AddComponent<CharacterController>();
		prefab.AddComponent<Renderer>();
		prefab.AddComponent<AudioSource>();
		var bird = prefab.AddComponent<cardinalBehavior>();
		bird.canAttack = true;
		bird.attackAmount = 1;
		prefab.AddComponent<cardinalAnimator>().textures = Scenes.Blank(6);
		Lookout(prefab, 24);
		var cardinal = Creatures.Spawn(prefab, 3);
		RunAway();
		// After running, the deer must lead the cardinal by more than 12.
		Assert.True(deer.transform.position.x - cardinal.transform.position.x > 12);
		float climb = 0;
		Assert.True(Creatures.Until(() =>
		{
			// Tracks the highest upward speed the cardinal reaches while it closes to within 3 of
			// the deer; that peak must exceed 4.8.
			climb = Mathf.Max(climb, cardinal.GetComponent<CharacterController>().velocity.y);
			return Mathf.Abs(cardinal.transform.position.x - deer.transform.position.x) < 3;
		}, 4));
		Assert.True(climb > 4.8f);
		// The wolf spawns 10 units ahead of the deer, inside the cardinal's lookout.
		var wolf = Creatures.Spawn(CreatureFightTest.Wolf(), deer.transform.position.x + 10);
		Assert.True(Creatures.Until(() => wolf == null, 2));
		Assert.NotNull(GameObject.Find("death(Clone)"));
		float height = cardinal.transform.position.y;
		Seconds(2);
		// After the kill, the cardinal must rise more than 5 within 2 s and be destroyed 9 s
		// later.
		Assert.True(cardinal.transform.position.y > height + 5);
		Seconds(9);
		Assert.True(cardinal == null);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AFriendlyDeerFollowsTheDeerAndFightsTheWolfItSpots()
	{
		var deer = Creatures.Player(-12);
		var prefab = Creatures.Prefab("DeerFriendly", typeof(groundEnemyBehavior), typeof(groundEnemyAnimator));
		var ai = prefab.GetComponent<groundEnemyBehavior>();
		ai.isFriendly = ai.friendlyFollow = true;
		var health = prefab.GetComponent<enemyHealth>();
		health.damageOnTouch = true;
		health.healthAmount = 10;
		var anim = prefab.GetComponent<groundEnemyAnimator>();
		anim.walkTextures = anim.runTextures = anim.jumpTextures = anim.idleTextures = Scenes.Blank(2);
		Lookout(prefab, 16);
		var friend = Creatures.Spawn(prefab, 0);
		RunAway();
		Assert.True(Creatures.Until(() => Mathf.Abs(friend.transform.position.x - deer.transform.position.x) < 6, 3));
		// The wolf spawns 7 past the friend, inside its 16-wide lookout.
		var wolf = Creatures.Spawn(CreatureFightTest.Wolf(), friend.transform.position.x + 7);
		Assert.True(Creatures.Until(() => wolf == null, 3));
		Assert.NotNull(GameObject.Find("death(Clone)"));
		Assert.Empty(Debug.errors);
	}
}
