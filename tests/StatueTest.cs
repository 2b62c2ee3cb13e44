using UnityEngine;
using Xunit;

public class StatueTest : GameTest
{
	/// <summary>A statue in the level at x: its trigger, its two materials, the charge particles and the new-power icon.</summary>
	static deerStatue Statue(string power, float x)
	{
		var statue = new GameObject(power + "-statue", typeof(Renderer));
		statue.transform.position = new Vector3(x, 1.5f, 0.5f);
		var box = statue.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(4, 3, 4);
		var script = statue.AddComponent<deerStatue>();
		script.statuePower = power;
		script.offMat = new Material();
		script.onMat = new Material();
		script.chargeParticle = new GameObject("chargeParticle", typeof(ParticleSystem));
		script.chargeParticle.transform.parent = statue.transform;
		var icon = new GameObject("addPowerGUI", typeof(GUITexture));
		icon.AddComponent<addPowerGUI>().powerTextures = new Texture[10];
		for (int i = 0; i < 10; i++) icon.GetComponent<addPowerGUI>().powerTextures[i] = new Texture { name = "power" + (101 + i) };
		script.addPowerGUI = icon.AsPrefab();
		return script;
	}

	[Fact]
	public void TwoSecondsAtTheIceStatueTeachIceAndSaveTheSpot()
	{
		PlayerPrefs.SetInt("darkPowerRank0", 1);
		PlayerPrefs.SetInt("gameMode0", 1);
		var inv = PowerLevel.Open(10);
		GameObject.Find("ground").transform.parent = new GameObject("block").transform;
		// The deer comes into the level standing at the statue.
		var deer = PowerLevel.deer;
		deer.transform.position = new Vector3(3, 1, 0.5f);
		deer.AddComponent<playerLocation>();
		var statue = Statue("ice", 3);
		// Fire, the first dark power, is already learned: its statue stays dark.
		var fire = Statue("fire", 3);

		Seconds(1.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("darkPowerRank0"));
		Seconds(1);
		Assert.Equal(2, PlayerPrefs.GetInt("darkPowerRank0"));
		Assert.Same(statue.onMat, statue.GetComponent<Renderer>().material);
		Assert.Same(fire.offMat, fire.GetComponent<Renderer>().material);
		var icon = GameObject.Find("addPowerGUI(Clone)").GetComponent<GUITexture>();
		Assert.Equal("power102", icon.texture.name);
		Assert.Equal(3, PlayerPrefs.GetFloat("playerX0"));
		Assert.Equal(3, PlayerPrefs.GetFloat("saveX0"));

		// The new power is put on the bar and used from it, once the controls are free.
		Seconds(2);
		var stats = Scenes.Centre(inv.GetComponent<GUITexture>());
		Scenes.Drag(stats, stats);
		Assert.True(inv.powers[1].enabled);
		Assert.False(inv.powers[2].enabled);
		Scenes.Drag(Scenes.Centre(inv.powers[1]), Scenes.Centre(inv.assigns[0]));
		Scenes.Drag(stats, stats);
		Assert.Equal(102, PlayerPrefs.GetInt("assign1Id0"));
		PowerLevel.Use();
		Assert.NotNull(GameObject.Find("iceball(Clone)"));
		Assert.Empty(Debug.errors);
	}
}
