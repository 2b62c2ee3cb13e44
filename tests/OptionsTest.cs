/*
 * Checks that the options screen changes effects and volume at once, and that the choices last
 * into the next opening of the menu level. The first half reaches the screen by keys, clicks each
 * box once to flip it and drags the volume slider. The second half disturbs volume and shadow
 * distance before reopening the menu. The asserts there can therefore pass only if the level start
 * reapplies the stored values and shows them on the boxes and the slider.
 */
using UnityEngine;
using Xunit;

public class OptionsTest : GameTest
{
	[Fact]
	public void OptionsSetOnTheScreenAreKeptAndAppliedAtTheNextLevelStart()
	{
		// A player who has started a game before, and left the vignette off then.
		PlayerPrefs.SetInt("firstTimeLoaded", 1);
		// With vignetteSet at 1 the vignette starts off, so the single click on its box later
		// turns it on; the second half checks this through ScreenOverlay and checkOn.
		PlayerPrefs.SetInt("vignetteSet", 1);
		var scene = MainMenu.Open();
		var options = scene.options;

		// Down twice to Options: pressing lights it, releasing opens the screen.
		MainMenu.Tap(down => Input.SetButton("key1down", down));
		MainMenu.Tap(down => Input.SetButton("key1down", down));
		Input.SetKey(KeyCode.Return, true);
		Step();
		Assert.Equal(new Color(0, 0.25f, 1, 0.25f), scene.manager.optionsButton.GetComponent<GUITexture>().color);
		Input.SetKey(KeyCode.Return, false);
		Step();
		// The options screen is open once its first box is enabled.
		Assert.True(options.bloomBox.enabled);

		MainMenu.Click(options.bloomBox);
		MainMenu.Click(options.sunshaftBox);
		MainMenu.Click(options.vignetteBox);
		MainMenu.Click(options.tutorialBox);
		MainMenu.Click(options.buttonBox);
		// Bloom goes off on the camera at the click, not only at the next start.
		Assert.False(scene.cam.GetComponent<FastBloom>().enabled);
		MainMenu.Click(options.volumeSlider);
		Input.SetMouseButton(0, true);
		Step();
		// Dragging the held slider to 45% of the screen width gives a volume of about 0.278,
		// checked to three decimals.
		Input.mousePosition = new Vector3(0.45f * Screen.width, Input.mousePosition.y, 0);
		Step();
		Input.SetMouseButton(0, false);
		Step();
		Assert.Equal(0.278f, AudioListener.volume, 3);
		MainMenu.Click(options.back);
		Seconds(0.1f);
		// Back hides the boxes and brings the main buttons back.
		Assert.False(options.bloomBox.enabled);
		Assert.True(scene.manager.continueButton.GetComponent<GUITexture>().enabled);

		// The next start of the menu level.
		AudioListener.volume = 1;
		// Both values are put off before reopening, so the 0.278 volume and the 120 shadow
		// distance asserted below must come from the level start.
		QualitySettings.shadowDistance = 0;
		scene = MainMenu.Open();
		options = scene.options;
		Assert.False(scene.cam.GetComponent<FastBloom>().enabled);
		Assert.False(scene.cam.GetComponent<SunShafts>().enabled);
		Assert.True(scene.cam.GetComponent<ScreenOverlay>().enabled);
		Assert.Equal(120f, QualitySettings.shadowDistance);
		Assert.Equal(0.278f, AudioListener.volume, 3);
		MainMenu.Click(scene.manager.optionsButton.transform);
		Assert.True(options.bloomBox.enabled);
		Assert.Same(options.checkOff, options.bloomBox.texture);
		Assert.Same(options.checkOff, options.sunshaftBox.texture);
		Assert.Same(options.checkOn, options.vignetteBox.texture);
		Assert.Same(options.checkOff, options.tutorialBox.texture);
		Assert.Same(options.checkOn, options.buttonBox.texture);
		// swipeBox was never clicked and is expected to stay off.
		Assert.Same(options.checkOff, options.swipeBox.texture);
		// The slider is placed back at local x -0.1 for the stored volume.
		Assert.Equal(-0.1f, options.volumeSlider.transform.localPosition.x, 3);
		Assert.Empty(Debug.errors);
	}
}
