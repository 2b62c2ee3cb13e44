/*
 * Builds a small sky scene and runs it through simulated time to check night, a new day and what
 * each leaves in save slot 1. The scene holds a dayNightManager with sun and moon bodies, stars,
 * three animated lights, fog, a day banner and an achievementManager. Application.onLoadLevel
 * rebuilds the sky on each LoadLevel, so the reloads in the first test find a fresh sky by name.
 * The second test checks that an owl set to attack at night stays put until a 20 s day ends.
 */
using UnityEngine;
using Xunit;

public class DayNightTest : GameTest
{
	/// <summary>
	/// Names and parents each child so the sky can later reach it with transform.Find and the GUI
	/// with "GUI/dayText".
	/// </summary>
	static T Child<T>(GameObject parent, string name) where T : Component
	{
		var obj = new GameObject(name, typeof(T));
		obj.transform.parent = parent.transform;
		return obj.GetComponent<T>();
	}

	/// <summary>The level's sky under its clock, and "GUI" with the day banner.</summary>
	static GameObject Sky()
	{
		var sky = new GameObject("sky", typeof(dayNightManager));
		// With 30 s of day and 30 s of night, the asserted hours fit 24 hours over 60 s, or 0.4 h
		// per second: 50 s gives startTime1 of about 20.
		sky.GetComponent<dayNightManager>().dayLength = 30;
		sky.GetComponent<dayNightManager>().nightLength = 30;
		Child<sun>(sky, "sun");
		Child<sun>(sky, "moon").invert = true;
		var stars = Child<stars>(sky, "stars");
		// Stars start fully transparent, so the later alpha above 0.45 shows they faded in.
		stars.gameObject.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
		foreach (var name in new[] { "sunLight", "moonLight", "shadowLight" })
			Child<Light>(sky, name);
		sky.transform.Find("sunLight").gameObject.AddComponent<skyLightsAnimator>().sun = true;
		sky.transform.Find("moonLight").gameObject.AddComponent<skyLightsAnimator>().moon = true;
		sky.transform.Find("shadowLight").gameObject.AddComponent<shadowAnimator>();
		Child<morningFog>(sky, "fog");
		var gui = new GameObject("GUI");
		var day = Child<GUIText>(gui, "dayText");
		day.gameObject.AddComponent<dayGUIFader>().blackText = Child<GUIText>(gui, "dayShadow");
		new GameObject("achievementManager", typeof(achievementManager));
		return sky;
	}

	[Fact]
	public void NightFallsThenANewDayBreaksAndTheSkyIsSavedPerSlot()
	{
		QualitySettings.qualityLevel = 2;
		// Slot 1 is why every key read below ends in "1".
		PlayerPrefs.SetInt("saveNum", 1);
		Application.onLoadLevel = level => Sky();
		var sky = Sky();
		Transform sunBody = sky.transform.Find("sun"), moonBody = sky.transform.Find("moon");
		// Both bodies start at height 5, so sun below 4 and moon above 6 show they moved in
		// opposite directions.
		sunBody.localPosition = moonBody.localPosition = new Vector3(0, 5, 0);
		Seconds(50);
		Assert.True(sunBody.localPosition.y < 4 && moonBody.localPosition.y > 6);
		Assert.True(sky.transform.Find("stars").GetComponent<Renderer>().material.color.a > 0.45f);
		Assert.InRange(sky.transform.Find("sunLight").GetComponent<Light>().intensity, 1.2f, 1.3f);
		Assert.InRange(sky.transform.Find("moonLight").GetComponent<Light>().intensity, 0.7f, 0.8f);
		Assert.InRange(sky.transform.Find("shadowLight").GetComponent<Light>().intensity, 0.34f, 0.36f);
		Assert.InRange(PlayerPrefs.GetFloat("startTime1"), 19.9f, 20.1f);
		Assert.Equal("True", PlayerPrefs.GetString("sunNight1"));

		// The level loads again at night: its sky starts from the saved hour and places.
		float savedSun = PlayerPrefs.GetFloat("sunPos1");
		Application.LoadLevel("game");
		// The range allows the sun to drop at most 0.1 below its saved height during these two
		// steps.
		Step(2);
		sky = GameObject.Find("sky");
		Assert.InRange(sky.transform.Find("sun").localPosition.y, savedSun - 0.1f, savedSun);
		Assert.Equal(0f, sky.transform.Find("sunLight").GetComponent<Light>().intensity);
		Assert.Equal(1.5f, sky.transform.Find("moonLight").GetComponent<Light>().intensity);

		// From about hour 20, 14 s at 0.4 h/s reaches 25.6, which wraps to 1.6 and meets
		// startTime1 < 2 as day 1 begins.
		Seconds(14);
		var day = GameObject.Find("GUI/dayText").GetComponent<GUIText>();
		Assert.Equal("Day 1", day.text);
		Assert.True(day.color.a > 0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("days1"));
		Assert.Equal(1, PlayerPrefs.GetInt("daysWithoutKilling1"));
		Assert.True(PlayerPrefs.GetFloat("startTime1") < 2);
		Assert.True(RenderSettings.fogEndDistance < 110);
		Assert.True(sky.transform.Find("sunLight").GetComponent<Light>().intensity > 0);

		// Loaded at 12.5 h, after nightfall but with the day lights that the sky picks up to 13.2 h: the lights turn to night.
		Application.onLoadLevel = level => { PlayerPrefs.SetFloat("startTime1", 12.5f); Sky(); };
		Application.LoadLevel("game");
		Step(2);
		sky = GameObject.Find("sky");
		// Right after loading, the sun light still holds a day value.
		Assert.InRange(sky.transform.Find("sunLight").GetComponent<Light>().intensity, 2.4f, 2.5f);
		// From 12.5 h, 25 s at 0.4 h/s reaches 22.5 h, past the asserted 21.
		Seconds(25);
		Assert.True(PlayerPrefs.GetFloat("startTime1") > 21);
		Assert.True(sky.transform.Find("sunLight").GetComponent<Light>().intensity < 1);
		Assert.True(sky.transform.Find("moonLight").GetComponent<Light>().intensity > 0.9f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ANightOwlDivesOnlyAfterNightfall()
	{
		new GameObject("sky", typeof(dayNightManager)).GetComponent<dayNightManager>().dayLength = 20;
		var player = new GameObject("Player", typeof(CharacterController));
		player.tag = "Player";
		var owl = new GameObject("owl", typeof(CharacterController), typeof(AudioSource), typeof(owlBehavior));
		owl.GetComponent<owlBehavior>().attackNight = true;
		owl.transform.position = new Vector3(0, 6, 0);
		// At 19 s the 20 s day has not ended; by 25 s it has.
		Seconds(19);
		Assert.Equal(new Vector3(0, 6, 0), owl.transform.position);
		Seconds(6);
		Assert.NotEqual(new Vector3(0, 6, 0), owl.transform.position);
		Assert.Empty(Debug.errors);
	}
}
