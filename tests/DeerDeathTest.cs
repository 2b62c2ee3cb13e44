/*
 * Puts a deer with one health and no hunger before a hurtTrigger and walks it into the thorns to
 * test dying. One test first has it pick up a life essence, which the deerSkull icon in item slot
 * 15 shows. The deer then comes back as "Player" with full stats and no level loads. The other
 * test has no essence and expects an "invisible" deer and a level chosen by karma and last kill.
 * WalkRightUntil moves the deer in both.
 */
using UnityEngine;
using Xunit;

public class DeerDeathTest : GameTest
{
	/// <summary>A starving deer (so it heals no more) with one health left, walking on the pad, and thorns at x.</summary>
	internal static GameObject DyingDeer(float thornsX)
	{
		Input.SetJoystickNames("pad");
		Scenes.Ground(0, 0);
		var deer = Scenes.DeerWithStats();
		PlayerPrefs.SetInt("health0", 1);
		PlayerPrefs.SetFloat("hunger0", 0);
		var thorns = new GameObject("thorns", typeof(BoxCollider), typeof(hurtTrigger));
		thorns.GetComponent<BoxCollider>().isTrigger = true;
		thorns.transform.position = new Vector3(thornsX, 1, 0.5f);
		return deer;
	}

	static void WalkRightUntil(System.Func<bool> done)
	{
		Input.SetAxis("p1horizontal", 1);
		// The 180-frame cap ends the walk even if done never turns true; the axis is released
		// after so later steps don't keep walking.
		for (int i = 0; i < 180 && !done(); i++) Step();
		Input.SetAxis("p1horizontal", 0);
	}

	[Fact]
	public void ALifeEssenceRevivesTheDeer()
	{
		var deer = DyingDeer(14);
		var skull = new GameObject("deerskull", typeof(GUITexture), typeof(deerSkull)).AsPrefab();
		var amount = new GameObject("amount", typeof(GUIText));
		amount.transform.parent = skull.transform;
		var icon = skull.GetComponent<deerSkull>();
		icon.amountText = amount.GetComponent<GUIText>();
		icon.skullParticle = Scenes.Prefab("skullParticle");
		icon.offTxtr = new Texture2D(1, 1);
		icon.onTxtr = new Texture2D(1, 1);
		deer.AddComponent<playerPowers>().items = new GameObject[16];
		deer.GetComponent<playerPowers>().items[15] = skull;
		var essence = new GameObject("essence", typeof(CharacterController), typeof(BoxCollider));
		essence.tag = "pickup";
		essence.GetComponent<BoxCollider>().isTrigger = true;
		// The essence at x 6 lies before the thorns at x 14, so walking right takes it first.
		essence.transform.position = new Vector3(6, 1, 0.5f);
		essence.AddComponent<essencePickup>().takeParticle = Scenes.Prefab("takeParticle");
		var stats = deer.GetComponent<playerHealth>();
		var fader = GameObject.Find("GUI/essenceFader").GetComponent<GUITexture>();
		Seconds(4.5f);

		// A destroyed Unity object converts to false, so this walks until the pickup is gone.
		WalkRightUntil(() => !essence);
		Assert.Equal(1, PlayerPrefs.GetInt("lifeEssence0"));
		Assert.NotNull(GameObject.Find("deerskull(Clone)"));
		WalkRightUntil(() => stats.health < 1);
		// After 2.5 s the test expects the deer dead, refilled to 10 health and 10 hunger, the
		// essence spent and the fader at half alpha.
		Seconds(2.5f);
		Assert.Equal("dead", deer.tag);
		Assert.Equal(10, stats.health);
		Assert.Equal(10f, stats.hunger);
		Assert.Equal(0, PlayerPrefs.GetInt("lifeEssence0"));
		Assert.Equal(0.5f, fader.color.a, 2);
		// 2.5 s later the deer is "Player" again, the fader clear and the skull clone gone.
		Seconds(2.5f);
		Assert.Equal("Player", deer.tag);
		Assert.True(stats.health > 0);
		Assert.Equal(0f, fader.color.a, 2);
		Assert.Null(GameObject.Find("deerskull(Clone)"));
		float x = deer.transform.position.x;
		WalkRightUntil(() => deer.transform.position.x > x + 3);
		// An empty level name means no death or punish level loaded after the revival.
		Assert.Equal("", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	[Theory]
	[InlineData(0f, 10f, 0, "deathScene")]
	[InlineData(10f, 0f, 3, "punish")]
	public void WithoutAnEssenceTheSceneFaderLoadsTheDeathOrPunishLevel(float darkKarma, float lightKarma, int lastKill, string level)
	{
		var deer = DyingDeer(3);
		PlayerPrefs.SetFloat("darkKarma0", darkKarma);
		PlayerPrefs.SetFloat("lightKarma0", lightKarma);
		PlayerPrefs.SetInt("lastKill0", lastKill);
		var stats = deer.GetComponent<playerHealth>();
		Seconds(5.5f);

		WalkRightUntil(() => stats.health < 1);
		// One frame after the hit the deer is "invisible" and its saved health already reset to
		// 10.
		Step();
		Assert.Equal("invisible", deer.tag);
		Assert.Equal(10, PlayerPrefs.GetInt("health0"));
		Seconds(6);
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}
}
