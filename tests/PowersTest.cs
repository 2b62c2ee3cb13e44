/*
 * Runs each power and bar item on a level that PowerLevel assembles. The level has the deer with
 * playerHealth and playerPowers, bar slots filled from PlayerPrefs, the Bars object and buff icons
 * on the GUI, and a hand-built prefab for every power. PowerLevel keeps the deer, its health and
 * its powers in static fields that Open sets, so each test calls Open before any other PowerLevel
 * member. Most tests then place a target or a chasing Fox, wait 4.5 seconds and press the power
 * with Use. Afterwards they check the energy spent, the damage done or the movement caused.
 */
using UnityEngine;
using Xunit;

/// <summary>The game level with powers: the inventory level, the deer with playerHealth and its power objects at
/// powers[type - 101], the bars that playerHealth finds and buffManager's icons on the GUI.</summary>
public static class PowerLevel
{
	/// <summary>
	/// Set by Open and read by Gap, Meet and the tests; each holds the parts of the most recently
	/// opened level.
	/// </summary>
	public static GameObject deer;
	public static playerHealth health;
	public static playerPowers powers;

	/// <summary>The saved bar: power or item id per slot (one of each). Energy as the save holds it; health and hunger full.</summary>
	public static inventoryManager Open(float energy, params int[] bar)
	{
		// Slot n+1 gets bar[n] with an amount of 1. Ids 101 to 110 select powers[id - 101], and
		// the bees (8) and the cabbage (9) select items[id - 1].
		for (int i = 0; i < bar.Length; i++)
		{
			PlayerPrefs.SetInt("assign" + (i + 1) + "Id0", bar[i]);
			PlayerPrefs.SetInt("assign" + (i + 1) + "Amount0", 1);
		}
		PlayerPrefs.SetInt("health0", 10);
		PlayerPrefs.SetFloat("hunger0", 10);
		// Energy is the only meter the caller picks; health and hunger start full at 10.
		PlayerPrefs.SetFloat("energy0", energy);
		var inv = Scenes.InventoryLevel();
		var gui = GameObject.Find("GUI").transform;
		new GameObject("Bars").transform.parent = gui;
		var buffs = gui.gameObject.AddComponent<buffManager>();
		// Eight icons for buffManager and nine textures named buff0 to buff8.
		buffs.icons = new GUITexture[8];
		for (int i = 0; i < 8; i++)
		{
			buffs.icons[i] = new GameObject("buff" + (i + 1), typeof(GUITexture)).GetComponent<GUITexture>();
			buffs.icons[i].transform.parent = gui;
		}
		buffs.textures = new Texture[9];
		for (int i = 0; i < 9; i++) buffs.textures[i] = new Texture { name = "buff" + i };

		deer = GameObject.Find("Player");
		// The player's NetworkView, which playerHealth.gotHealth reads even offline.
		deer.AddComponent<NetworkView>();
		health = deer.AddComponent<playerHealth>();
		powers = deer.GetComponent<playerPowers>();
		var p = powers.powers;
		// p[0] to p[9] answer ids 101 to 110: fireball, iceball, hailstorm, fire shield,
		// lightning, antler light, vines, teleport, divine and tame.
		p[0] = Ball("fireball", false);
		p[1] = Ball("iceball", true);
		p[2] = Prefab("hailstorm", typeof(ParticleSystem));
		// The storm's trigger is 18 by 24 and centred 10 below it, so it reaches from 22 below the
		// storm to 2 above.
		Trigger<BoxCollider>(p[2]).size = new Vector3(18, 24, 5);
		p[2].GetComponent<BoxCollider>().center = new Vector3(0, -10, 0);
		p[2].AddComponent<hailStorm>().hailHit = Child("hailHit", p[2]);
		// The shield is a child of the deer with a trigger of radius 5 and is inactive until used.
		p[3] = Child("fireShield", deer);
		Trigger<SphereCollider>(p[3]).radius = 5;
		p[3].AddComponent<fireShield>().burnObject = Prefab("burn", typeof(burnEnemy));
		p[3].SetActive(false);
		p[4] = Prefab("lightning", typeof(Renderer), typeof(Light));
		Trigger<BoxCollider>(p[4]).size = new Vector3(2, 12, 5);
		p[4].AddComponent<lightningStrike>().lightningLight = p[4].GetComponent<Light>();
		// The light sits on an antlers child of the deer; its 10 by 4 trigger starts disabled.
		p[5] = Child("light", Child("antlers", deer), typeof(AudioSource));
		Trigger<BoxCollider>(p[5]).size = new Vector3(10, 4, 4);
		p[5].GetComponent<BoxCollider>().enabled = false;
		p[5].AddComponent<antlerLight>().lightParticles = Child("lightParticles", p[5], typeof(ParticleSystem));
		p[6] = Prefab("vinespawner");
		var vines = p[6].AddComponent<vineSpawner>();
		vines.vine = Prefab("vine", typeof(growingPlant));
		vines.platform = Prefab("vineplatform", typeof(BoxCollider));
		p[7] = Child("teleport", deer, typeof(teleportPower));
		p[8] = Prefab("divine");
		Trigger<SphereCollider>(p[8]).radius = 4;
		p[8].AddComponent<divineHeal>();
		p[9] = Prefab("tame");
		Trigger<SphereCollider>(p[9]).radius = 4;
		p[9].AddComponent<tameAnimal>();

		// Items are indexed by id minus one: the bees for 8 and the skunk cabbage for 9.
		var items = powers.items;
		items[7] = Prefab("bees");
		var body = items[7].AddComponent<CharacterController>();
		body.radius = 0.2f;
		body.height = 0.4f;
		// The bees' trigger of radius 10 reaches far beyond their 0.2-radius body.
		Trigger<SphereCollider>(items[7]).radius = 10;
		items[7].AddComponent<friendlyBees>().beeParticle = Child("beeParticle", items[7], typeof(ParticleSystem));
		items[8] = Prefab("skunkcabbage", typeof(skunkcabbage));
		Trigger<BoxCollider>(items[8]).size = new Vector3(2, 2, 2);
		return inv;
	}

	/// <summary>
	/// Builds a fireball or iceball prefab: a small body, a trigger sphere and iceandfireball with
	/// two charge frames and two blast frames.
	/// </summary>
	static GameObject Ball(string name, bool ice)
	{
		var ball = new GameObject(name, typeof(Renderer));
		var body = ball.AddComponent<CharacterController>();
		body.radius = 0.3f;
		body.height = 0.6f;
		Trigger<SphereCollider>(ball);
		var script = ball.AddComponent<iceandfireball>();
		script.isIce = ice;
		script.chargeTextures = new[] { new Texture(), new Texture() };
		script.blastTextures = new[] { new Texture(), new Texture() };
		return ball.AsPrefab();
	}

	static GameObject Prefab(string name, params System.Type[] components)
	{
		return new GameObject(name, components).AsPrefab();
	}

	/// <summary>
	/// Creates an object placed at its parent's origin.
	/// </summary>
	static GameObject Child(string name, GameObject parent, params System.Type[] components)
	{
		var child = new GameObject(name, components);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		return child;
	}

	static T Trigger<T>(GameObject go) where T : Collider
	{
		var c = go.AddComponent<T>();
		c.isTrigger = true;
		return c;
	}

	/// <summary>A creature that powers can hit: enemyHealth with 10 health on a CharacterController, standing on the ground at x.</summary>
	public static enemyHealth Target(float x, string tag = "Enemy")
	{
		var e = new GameObject("Fox", typeof(CharacterController), typeof(Renderer));
		// Tests pass Friendly here for a creature that the divine power should heal.
		e.tag = tag;
		e.transform.position = new Vector3(x, 1, 0.5f);
		var h = e.AddComponent<enemyHealth>();
		h.canHurt = true;
		h.healthAmount = 10;
		h.hurtMaterial = new Material();
		h.deathAnimation = Scenes.Prefab("death");
		return h;
	}

	/// <summary>A ground creature as the level spawns it: groundEnemyBehavior and enemyHealth on a CharacterController,
	/// with its aggroTarget trigger reaching 6 to each side.</summary>
	public static GameObject Fox(float x)
	{
		var fox = Target(x).gameObject;
		var ai = fox.AddComponent<groundEnemyBehavior>();
		ai.tameParticle = Child("tameParticle", fox);
		ai.tameParticle.SetActive(false);
		ai.biteObject = Child("bite", fox);
		var aggro = Child("aggro", fox, typeof(aggroTarget));
		aggro.GetComponent<aggroTarget>().player = true;
		Trigger<BoxCollider>(aggro).size = new Vector3(12, 4, 4);
		return fox;
	}

	/// <summary>Waits until the creature, which has found the deer, has come within the distance.</summary>
	public static void Meet(GameObject fox, float distance)
	{
		// At most 1500 steps; the assert fails the test if the creature never came within the
		// distance.
		for (int i = 0; i < 1500 && Gap(fox) > distance; i++) Application.Step();
		Assert.True(Gap(fox) <= distance);
	}

	public static float Gap(GameObject fox)
	{
		// Only the horizontal distance is measured; height is ignored.
		return Mathf.Abs(fox.transform.position.x - deer.transform.position.x);
	}

	/// <summary>Presses the power button for a frame, or holds it when hold is set.</summary>
	public static void Use(bool hold = false)
	{
		// Without hold, the button is down for one step and up for the next. With hold it stays
		// down, and the test must release it.
		Input.SetButton("p1power", true);
		Application.Step();
		if (hold) return;
		Input.SetButton("p1power", false);
		Application.Step();
	}
}

public class PowersTest : GameTest
{
	[Fact]
	public void AFireballChargesWhileHeldAndBurnsTheCreatureItHits()
	{
		// Fireball, id 101, with full energy and a target 4 away.
		PowerLevel.Open(10, 101);
		var fox = PowerLevel.Target(4);
		Seconds(4.5f);

		PowerLevel.Use(hold: true);
		// The press takes 3 of the 10 energy at once, while the ball is still held.
		Assert.Equal(7, PowerLevel.health.energy);
		var ball = GameObject.Find("fireball(Clone)");
		// While held, the ball is a child of the deer and grows; on release it is detached and
		// flies.
		Assert.Same(PowerLevel.deer.transform, ball.transform.parent);
		Seconds(0.5f);
		Assert.True(ball.transform.localScale.x > 0.45f);
		Input.SetButton("p1power", false);
		Step();
		Assert.Null(ball.transform.parent);

		// The power button pressed and let go on an empty slot while the ball flies: it is already away.
		Input.SetKey("3", true);
		Step();
		Input.SetKey("3", false);
		PowerLevel.Use();
		Seconds(0.5f);
		Assert.True(ball == null);
		// The hit costs the fox 2 of its 10 health.
		Assert.Equal(8, fox.healthAmount);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AnIceballNeedsFiveEnergyAndLeavesTheCreatureUnhurt()
	{
		// Iceball, id 102, with no saved energy; after 4.5 seconds the deer has 4, one short of
		// the 5 it needs.
		PowerLevel.Open(0, 102);
		var fox = PowerLevel.Target(4);
		Seconds(4.5f);
		Assert.Equal(4, PowerLevel.health.energy);

		PowerLevel.Use();
		Assert.Null(GameObject.Find("iceball(Clone)"));
		// A press at 4 energy fires nothing and spends nothing.
		Assert.Equal(4, PowerLevel.health.energy);

		Seconds(1);
		PowerLevel.Use(hold: true);
		// A second later energy has reached 5, and the press spends all of it.
		Assert.Equal(0, PowerLevel.health.energy);
		var ball = GameObject.Find("iceball(Clone)");
		Input.SetButton("p1power", false);
		Seconds(0.5f);
		Assert.True(ball == null);
		// The ball is gone and the fox keeps all 10 health.
		Assert.Equal(10, fox.healthAmount);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TeleportTakesTheDeerFiveAhead()
	{
		PowerLevel.Open(10, 108);
		var deer = PowerLevel.deer;
		Seconds(4.5f);
		float x = deer.transform.position.x;

		PowerLevel.Use();
		Assert.Equal(x + 5, deer.transform.position.x, 3);
		// Teleport costs 4 of the 10 energy.
		Assert.Equal(6, PowerLevel.health.energy);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ADeerRevivedByItsEssenceIsTeleportedOutOfTheSpikes()
	{
		PlayerPrefs.SetInt("lifeEssence0", 1);
		PowerLevel.Open(10);
		// health0 is lowered to 1 after Open has set it to 10.
		PlayerPrefs.SetInt("health0", 1);
		var deer = PowerLevel.deer;
		PowerLevel.powers.items[15] = Scenes.Prefab("deerskull");
		new GameObject("essenceFader", typeof(GUITexture)).transform.parent = GameObject.Find("GUI").transform;
		var spikes = new GameObject("spikes", typeof(hurtTrigger));
		spikes.tag = "spikes";
		// Spikes 3 wide, centred at x 0 under the deer.
		spikes.transform.position = new Vector3(0, 0.5f, 0.5f);
		spikes.AddComponent<BoxCollider>().isTrigger = true;
		spikes.transform.localScale = new Vector3(3, 1, 2);

		// Up to 900 steps for the spikes to kill the deer.
		for (int i = 0; i < 900 && deer.tag != "dead"; i++) Step();
		Assert.Equal("dead", deer.tag);
		// It dies at x 0, is moved 5 ahead about 2 seconds later with the essence spent, and after
		// 3 more seconds is a Player again with full health.
		Assert.Equal(0, deer.transform.position.x, 3);
		Seconds(2.1f);
		Assert.Equal(5, deer.transform.position.x, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("lifeEssence0"));
		Seconds(3);
		Assert.Equal("Player", deer.tag);
		Assert.Equal(10, PowerLevel.health.health);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheFireShieldSetsTheCreatureInReachOnFireForFourSeconds()
	{
		PowerLevel.Open(10, 104);
		var fox = PowerLevel.Target(2);
		var shield = PowerLevel.powers.powers[3];
		Seconds(4.5f);

		PowerLevel.Use();
		Assert.True(shield.activeSelf);
		// The shield costs 6 of 10 energy.
		Assert.Equal(4, PowerLevel.health.energy);
		Seconds(5);
		// Four seconds of burning take 4 of the fox's 10; nothing more is lost after the shield
		// goes out.
		Assert.Equal(6, fox.healthAmount);
		Seconds(6);
		Assert.False(shield.activeSelf);
		Assert.Equal(6, fox.healthAmount);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AHailstormHitsTheCreatureUnderItOnceASecondForTenSeconds()
	{
		PowerLevel.Open(10, 103);
		var fox = PowerLevel.Target(5);
		Seconds(4.5f);

		PowerLevel.Use();
		// The hailstorm costs 6 of 10 energy.
		Assert.Equal(4, PowerLevel.health.energy);
		Seconds(3.5f);
		// After 3.5 seconds, three hits have left 7; ten hits in all leave 1, and the storm is
		// gone.
		Assert.Equal(7, fox.healthAmount);
		Seconds(9);
		Assert.Null(GameObject.Find("hailstorm(Clone)"));
		Assert.Equal(1, fox.healthAmount);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void LightningStrikesSixAheadForFiveDamage()
	{
		PowerLevel.Open(10, 105);
		var fox = PowerLevel.Target(6);
		Seconds(4.5f);

		PowerLevel.Use();
		// Lightning costs 7 of 10 energy.
		Assert.Equal(3, PowerLevel.health.energy);
		Seconds(1);
		// One strike does 5 damage and no more follows.
		Assert.Equal(5, fox.healthAmount);
		Seconds(8);
		Assert.Null(GameObject.Find("lightning(Clone)"));
		Assert.Equal(5, fox.healthAmount);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void VinesGrowUnderTheDeerAndRaiseAPlatform()
	{
		PowerLevel.Open(10, 107);
		Scenes.Ground(0, -5);
		Seconds(4.5f);

		PowerLevel.Use();
		// Vines cost 3 of 10 energy.
		Assert.Equal(7, PowerLevel.health.energy);
		Seconds(6);
		// With the ground set at -5, the platform is expected at -0.75 + 6.5 = 5.75.
		Assert.Equal(-0.75f + 6.5f, GameObject.Find("vineplatform(Clone)").transform.position.y, 2);
		var plants = Object.FindObjectsOfType(typeof(growingPlant));
		// Three plants are expected, all grown past scale 1.
		Assert.Equal(3, plants.Length);
		Assert.All(plants, p => Assert.True(((growingPlant)p).transform.localScale.x > 1));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void DivineHealsTheDeerAndTheFriendsAroundIt()
	{
		PowerLevel.Open(10, 109);
		PlayerPrefs.SetInt("health0", 2);
		var friend = PowerLevel.Target(2, "Friendly");
		Seconds(4.5f);
		friend.healthAmount = 3;
		Assert.True(PowerLevel.health.health < 10);

		PowerLevel.Use();
		// Divine costs all 10 energy and fills the deer's health at once.
		Assert.Equal(10, PowerLevel.health.health);
		Assert.Equal(0, PowerLevel.health.energy);
		Step(2);
		// The friend 2 away is healed from 3 to 10 within two steps.
		Assert.Equal(10, friend.healthAmount);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ABeehiveFromTheBarSendsBeesToStingTheNearestCreature()
	{
		PowerLevel.Open(10, 8);
		var fox = PowerLevel.Target(8);
		Seconds(4.5f);

		PowerLevel.Use();
		var bees = GameObject.Find("bees(Clone)");
		// The bees appear at x 4 to the nearest whole unit.
		Assert.Equal(4, bees.transform.position.x, 0);
		// Using an item clears its slot and spends no energy.
		Assert.Equal(0, PlayerPrefs.GetInt("assign1Id0"));
		Assert.Equal(10, PowerLevel.health.energy);
		// They reach it in about 0.6 s, then sting once each half second.
		Seconds(3);
		Assert.Equal(5, fox.healthAmount);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AntlerLightScaresAChasingCreatureAway()
	{
		PowerLevel.Open(10, 106);
		var fox = PowerLevel.Fox(16);
		Seconds(4.5f);
		// The fox starts 16 away and is waited for until it comes within 4.
		PowerLevel.Meet(fox, 4);

		float gap = PowerLevel.Gap(fox);
		PowerLevel.Use(hold: true);
		// The antler light costs 2 of 10 energy.
		Assert.Equal(8, PowerLevel.health.energy);
		// It turns round, slowing first, and runs out of the light.
		Seconds(1);
		Assert.True(PowerLevel.Gap(fox) > gap + 0.5f);
		// Out of the light it comes back, and is scared again as it enters. Put out then, the light
		// lets it go, and it chases the deer again.
		Assert.True(Creatures.Until(() => PowerLevel.Gap(fox) < 5, 2));
		Input.SetButton("p1power", false);
		Seconds(2);
		// After the light is put out, the fox closes within 4 again in 2 seconds.
		Assert.True(PowerLevel.Gap(fox) < 4);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TameTurnsTheCreatureNearTheDeerFriendly()
	{
		PowerLevel.Open(10, 110);
		var fox = PowerLevel.Fox(16);
		Seconds(4.5f);
		PowerLevel.Meet(fox, 3);

		PowerLevel.Use();
		// Tame costs 7 of 10 energy.
		Assert.Equal(3, PowerLevel.health.energy);
		Assert.Equal("Friendly", fox.tag);
		// The fox is tagged Friendly and its tame particle is shown.
		Assert.True(fox.transform.Find("tameParticle").gameObject.activeSelf);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void SkunkCabbageFromTheBarScaresTheCreatureThatRunsIntoIt()
	{
		PowerLevel.Open(10, 9);
		var fox = PowerLevel.Fox(16);
		Seconds(4.5f);
		PowerLevel.Meet(fox, 6);

		PowerLevel.Use();
		Assert.NotNull(GameObject.Find("skunkcabbage(Clone)"));
		// Placing the cabbage clears slot 1.
		Assert.Equal(0, PlayerPrefs.GetInt("assign1Id0"));
		// It runs on through the deer into the cabbage, then turns and flees.
		Seconds(2.5f);
		// After 2.5 seconds the fox is more than 8 away from the deer.
		Assert.True(PowerLevel.Gap(fox) > 8);
		Assert.Empty(Debug.errors);
	}
}
