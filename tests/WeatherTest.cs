/*
 * Two weather tests. A storm stays silent until a Player-tagged object appears, then flickers its
 * light and plays thunder. Falling rain shrinks and then removes a fire, which raises light karma
 * and updates the karma status text.
 */
using UnityEngine;
using Xunit;

public class WeatherTest : GameTest
{
	[Fact]
	public void TheStormFlickersLightningWithThunderOnceThePlayerWalksIn()
	{
		var storm = new GameObject("storm", typeof(AudioSource), typeof(thunderManager));
		var thunder = storm.GetComponent<thunderManager>();
		thunder.thunderLight = new GameObject("thunderLight", typeof(Light));
		thunder.thunderSound = new AudioClip();
		var trigger = new GameObject("stormTrigger", typeof(BoxCollider), typeof(messageTrigger));
		trigger.GetComponent<BoxCollider>().isTrigger = true;
		trigger.GetComponent<messageTrigger>().targetObject = storm;
		trigger.GetComponent<messageTrigger>().message = "startParticle";
		// For 20 s with no player present, no thunder one-shot may play.
		Seconds(20);
		Assert.Empty(storm.GetComponent<AudioSource>().oneShots);

		new GameObject("Player", typeof(CharacterController)).tag = "Player";
		float brightest = 0;
		// For 1200 single steps, the test records the peak light intensity. That peak must fall
		// between 0.3 and 0.6, and the thunder clip must have played.
		for (int i = 0; i < 20 * 60; i++)
		{
			Step();
			brightest = Mathf.Max(brightest, thunder.thunderLight.GetComponent<Light>().intensity);
		}
		Assert.InRange(brightest, 0.3f, 0.6f);
		Assert.Contains(thunder.thunderSound, storm.GetComponent<AudioSource>().oneShots);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void RainPutsOutAFireForLightKarma()
	{
		var gui = new GameObject("GUI");
		var karma = new GameObject("karma", typeof(karmaManager)).GetComponent<karmaManager>();
		karma.transform.parent = gui.transform;
		karma.darkBar = new GameObject("darkBar", typeof(GUITexture)).GetComponent<GUITexture>();
		karma.lightBar = new GameObject("lightBar", typeof(GUITexture)).GetComponent<GUITexture>();
		karma.alignmentStatus = new GameObject("status", typeof(GUIText)).GetComponent<GUIText>();
		Scenes.Ground(0, 0);
		var flame = new GameObject("fire", typeof(BoxCollider), typeof(fire));
		flame.transform.position = new Vector3(0, 0.5f, 0.5f);
		// The raindrop is a trigger tagged rain with a gravity-driven rigidbody, dropped from y 6
		// onto the fire at y 0.5.
		var rain = new GameObject("rainDrop", typeof(BoxCollider), typeof(Rigidbody));
		rain.tag = "rain";
		rain.GetComponent<BoxCollider>().isTrigger = true;
		rain.transform.position = new Vector3(0, 6, 0.5f);
		Seconds(2);
		Assert.True(flame.transform.localScale.x < 1);
		Seconds(1.5f);
		// After 3.5 s the fire is destroyed, light karma is 0.25 and the status reads Kind.
		Assert.False(flame);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("lightKarma0"));
		Assert.Equal("Kind", karma.alignmentStatus.text);
		Assert.Empty(Debug.errors);
	}
}
