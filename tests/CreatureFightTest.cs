/*
 * Fights between the player and ground creatures. Wolf builds a full wolf prefab, which
 * CompanionsTest also spawns. The tests follow a wolf's chase, bite and death, then a friendly
 * deer's death, and check the saved kill counts and karma.
 */
using UnityEngine;
using Xunit;

public class CreatureFightTest : GameTest
{
	/// <summary>A wolf: the ground creature with its animator and its bite.</summary>
	public static GameObject Wolf()
	{
		var wolf = Creatures.Prefab("Wolf", typeof(groundEnemyBehavior), typeof(groundEnemyAnimator));
		var anim = wolf.GetComponent<groundEnemyAnimator>();
		anim.walkTextures = Scenes.Blank(4);
		anim.runTextures = Scenes.Blank(4);
		anim.jumpTextures = Scenes.Blank(4);
		anim.attackTextures = Scenes.Blank(4);
		anim.idleTextures = Scenes.Blank(2);
		anim.frozenTexture = new Texture2D(1, 1);
		anim.frozenParticle = Scenes.Prefab("frozenParticle");
		var ai = wolf.GetComponent<groundEnemyBehavior>();
		// The bite is a child trigger box of (2.5, 1.5, 2) carrying the attack.
		ai.biteObject = Creatures.Child(wolf, "bite", new Vector3(2.5f, 1.5f, 2));
		ai.biteObject.AddComponent<attackScript>();
		ai.tameParticle = new GameObject("tameParticle");
		ai.tameParticle.transform.parent = wolf.transform;
		// The tame effect starts inactive.
		ai.tameParticle.SetActive(false);
		var bar = new GameObject("healthBar", typeof(Renderer));
		bar.transform.parent = wolf.transform;
		var health = wolf.GetComponent<enemyHealth>();
		health.healthBar = bar;
		health.barTextures = Scenes.Blank(2);
		return wolf;
	}

	[Fact]
	public void AWolfChasesAndBitesTheDeerAndDiesOfItsWounds()
	{
		// The deer starts at -30 and the wolf at 0; the deer walks right until the wolf is less
		// than 7 ahead.
		var deer = Creatures.Player(-30);
		var wolf = Creatures.Spawn(Wolf(), 0);
		var player = deer.GetComponent<playerHealth>();
		var health = wolf.GetComponent<enemyHealth>();
		Seconds(5.5f);
		Input.SetAxis("p1horizontal", 1);
		Assert.True(Creatures.Until(() => wolf.transform.position.x - deer.transform.position.x < 7, 3));
		Input.SetAxis("p1horizontal", 0);
		Assert.True(Creatures.Until(() => player.health < 10, 6));
		Assert.True(Creatures.Until(() => Mathf.Abs(wolf.transform.position.x - deer.transform.position.x) < 2, 3));
		// One lunge must leave the wolf at 1 health. It must knock the wolf above y 1.5 and show
		// the bar with its first texture.
		Creatures.Lunge(deer, wolf);
		Assert.Equal(1, health.healthAmount);
		Assert.True(wolf.transform.position.y > 1.5f);
		Assert.True(health.healthBar.GetComponent<Renderer>().enabled);
		Assert.Same(health.barTextures[0], health.healthBar.GetComponent<Renderer>().material.mainTexture);
		Seconds(1);
		Assert.True(Creatures.Until(() => Mathf.Abs(wolf.transform.position.x - deer.transform.position.x) < 2, 3));
		Creatures.Lunge(deer, wolf);
		Step();
		// A destroyed Unity object compares equal to null.
		Assert.True(wolf == null);
		Assert.NotNull(GameObject.Find("death(Clone)"));
		// One kill counts one enemy and adds 0.5 light karma.
		Assert.Equal(1, PlayerPrefs.GetInt("enemyCount0"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("lightKarma0"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheTenthFriendlyDeerKilledMarksThePsychopathAndDarkensKarma()
	{
		// Nine earlier kills, so this death is the tenth: the count goes 9 to 10, and psychopath
		// is set.
		PlayerPrefs.SetInt("friendlyDeerKilled0", 9);
		var deer = Creatures.Player(-6);
		var prefab = Creatures.Prefab("DeerFriendly", typeof(groundEnemyBehavior), typeof(groundEnemyAnimator));
		prefab.GetComponent<groundEnemyBehavior>().isFriendly = true;
		prefab.GetComponent<groundEnemyBehavior>().friendlyFollow = true;
		// One health, so a single lunge kills her.
		prefab.GetComponent<enemyHealth>().healthAmount = 1;
		var anim = prefab.GetComponent<groundEnemyAnimator>();
		anim.walkTextures = anim.runTextures = anim.jumpTextures = anim.idleTextures = Scenes.Blank(2);
		var friend = Creatures.Spawn(prefab, 0);
		Seconds(5);
		Assert.Equal("Friendly", friend.tag);
		Assert.True(Creatures.Until(() => Mathf.Abs(friend.transform.position.x - deer.transform.position.x) < 2, 5));
		Creatures.Lunge(deer, friend);
		Step();
		Assert.True(friend == null);
		Assert.Equal(10, PlayerPrefs.GetInt("friendlyDeerKilled0"));
		Assert.Equal(1, PlayerPrefs.GetInt("psychopath"));
		// Killing a friendly deer adds dark karma and leaves the enemy count at 0.
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("darkKarma0"));
		Assert.Equal(0, PlayerPrefs.GetInt("enemyCount0"));
		Assert.Empty(Debug.errors);
	}
}
