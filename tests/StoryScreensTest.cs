// Story screens and cutscenes: the prophecy and the credits, the faders that load the next level, and the camera cuts.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoryScreensTest : GameTest
{
	readonly List<string> loads = new List<string>();

	public StoryScreensTest() { Application.onLoadLevel = loads.Add; }

	static GameObject Fader<T>() where T : Component
	{
		var screen = new GameObject("fader", typeof(GUITexture));
		screen.AddComponent<T>();
		return screen;
	}

	static float Alpha(GameObject screen) { return screen.GetComponent<GUITexture>().color.a; }

	[Fact]
	public void TheProphecyScrollsUpAndTheCreditsShow()
	{
		var prophecy = new GameObject("prophecy", typeof(GUIText), typeof(prophecyText));
		var credits = new GameObject("credits", typeof(GUIText), typeof(creditsText));
		Seconds(7);
		Assert.StartsWith("Under clouded stars", prophecy.GetComponent<GUIText>().text);
		Assert.EndsWith("The chosen one will rise.\n\n", prophecy.GetComponent<GUIText>().text);
		Assert.Equal(0.5f, prophecy.transform.position.y, 2);
		Assert.StartsWith("Programming:", credits.GetComponent<GUIText>().text);
	}

	[Fact]
	public void TheStoryScreensFadeCanBeSkippedAndLoadTheirLevel()
	{
		// The deer god screen fades in, holds, and fades out into mainLevel by itself.
		var god = Fader<deerGodFader>();
		Seconds(2.6f);
		Assert.Equal(0f, Alpha(god), 1);
		Seconds(4.6f);
		Assert.Equal(new[] { "mainLevel" }, loads);

		// A jump skips the hold: the fade out starts at once.
		god = Fader<deerGodFader>();
		Seconds(2.6f);
		Input.SetButton("p1jump", true);
		Step();
		Input.SetButton("p1jump", false);
		Seconds(2.6f);
		Assert.Equal(new[] { "mainLevel", "mainLevel" }, loads);

		// The cutscene waits for its delay, or a click, then fades into its scene.
		var cutscene = Fader<cutsceneEnd>();
		cutscene.GetComponent<cutsceneEnd>().loadScene = "prophecy";
		var color = cutscene.GetComponent<GUITexture>().color;
		color.a = 0;
		cutscene.GetComponent<GUITexture>().color = color;
		Seconds(1);
		Input.SetMouseButton(0, true);
		Step();
		Input.SetMouseButton(0, false);
		Seconds(2.5f);
		Assert.Equal(2, loads.Count);
		Seconds(0.6f);
		Assert.Equal("prophecy", loads[2]);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

		// The menu hands its fader the level to load, as menuManager does.
		var menuFader = Fader<fadeThenLoad>();
		color.a = 0;
		menuFader.GetComponent<GUITexture>().color = color;
		Step();
		menuFader.SendMessage("fadeToLoad", "mainLevel");
		Seconds(1.7f);
		Assert.Equal(3, loads.Count);
		Seconds(0.2f);
		Assert.Equal("mainLevel", loads[3]);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void CameraSwitchCutsBetweenCamerasBehindFades()
	{
		var cams = new GameObject[3];
		for (int i = 0; i < 3; i++) cams[i] = new GameObject("cam" + i, typeof(Camera), typeof(Animation));
		var fader = new GameObject("fader", typeof(GUITexture));
		var cut = new GameObject("cut").AddComponent<cameraSwitch>();
		cut.cameras = cams;
		cut.fader = fader.GetComponent<GUITexture>();
		cut.cameraSetup = new[] { new Vector2(1, 2), new Vector2(3, 2), new Vector2(2, 2) };
		System.Func<string> live = () => string.Concat(System.Array.ConvertAll(cams, c => c.GetComponent<Camera>().enabled ? "1" : "0"));

		// The first camera shows while the fader clears.
		Seconds(1.1f);
		Assert.Equal("100", live());
		Assert.Equal(0f, Alpha(fader));
		// It fades to black, cuts to the third camera, and clears again.
		Seconds(1.8f);
		Assert.InRange(Alpha(fader), 0.3f, 0.5f);
		Assert.Equal("100", live());
		Seconds(0.2f);
		Assert.Equal("001", live());
		Assert.True(cams[2].GetComponent<Animation>().isPlaying);
		Seconds(1);
		Assert.Equal(0f, Alpha(fader));
		Seconds(2);
		Assert.Equal("010", live());
		// The last camera stays.
		Seconds(5);
		Assert.Equal("010", live());
		Assert.Equal(0f, Alpha(fader));
		Assert.Empty(Debug.errors);
	}
}
