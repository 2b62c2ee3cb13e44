/*
 * Starts a fox in animal form, kills creatures with dashes and completes an event, then reads the
 * karma label and bars. EventWithRocks builds an event that completes when falling rocks reach its
 * nodes, and DashRight gives one dash. Other tests set light and dark karma in prefs and check the
 * label at band bounds and at the cap of 100.
 */
using UnityEngine;
using Xunit;

public class KarmaTest : GameTest
{
	/// <summary>An event with two nodes on the ground at x = 60 and 62, and a rock above each.</summary>
	static GameObject EventWithRocks()
	{
		var placeholder = new GameObject("placeholder");
		var finished = new GameObject("finished");
		// finished starts inactive, and its activation is the sign that the event completed.
		finished.SetActive(false);
		var nodes = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			nodes[i] = new GameObject("node", typeof(BoxCollider), typeof(eventNode));
			nodes[i].GetComponent<BoxCollider>().isTrigger = true;
			nodes[i].transform.position = new Vector3(60 + 2 * i, 0.5f, 0.5f);
			// Each rock has a Rigidbody and starts above its node, at heights 3 and 5. It falls
			// onto the node's trigger, and its tag is triggerobject.
			var rock = new GameObject("rock", typeof(BoxCollider), typeof(Rigidbody));
			rock.tag = "triggerobject";
			rock.transform.position = new Vector3(60 + 2 * i, 3 + 2 * i, 0.5f);
		}
		var manager = new GameObject("event").AddComponent<eventManager>();
		manager.placeholderObject = placeholder;
		manager.finishedObject = finished;
		// The node objects are the ones eventManager destroys.
		manager.objectsToDestroy = nodes;
		return finished;
	}

	static GameObject Animal()
	{
		ReincarnationTest.SavedInAnimalForm();
		Input.SetJoystickNames("pad");
		ReincarnationTest.GameLevel(ReincarnationTest.AnimalForm("fox"));
		Seconds(4.5f);
		return GameObject.Find("fox(Clone)");
	}

	static void DashRight()
	{
		// Right is held for one frame before key1skill is pressed for one frame. The stick stays
		// right for 0.5 s, then the fox gets 0.5 s to stop.
		Input.SetAxis("p1horizontal", 1);
		Step();
		Input.SetButton("key1skill", true);
		Step();
		Input.SetButton("key1skill", false);
		Seconds(0.5f);
		Input.SetAxis("p1horizontal", 0);
		Seconds(0.5f);
	}

	[Fact]
	public void KillsAndACompletedEventMoveTheLabelAndTheBars()
	{
		Animal();
		var karma = GameObject.Find("GUI/karma").GetComponent<karmaManager>();
		Assert.Equal("Neutral", karma.alignmentStatus.text);
		var wolf = ReincarnationTest.Creature("wolf", "Enemy", 13);
		DashRight();
		// The wolf spawns at 13 and must be dead after one dash, which moves the label from
		// Neutral to Kind. Killing the friendly rabbit moves it to Deviant.
		Assert.False(wolf);
		Assert.Equal("Kind", karma.alignmentStatus.text);
		var rabbit = ReincarnationTest.Creature("rabbit", "Friendly", GameObject.Find("fox(Clone)").transform.position.x + 3);
		DashRight();
		Assert.False(rabbit);
		Assert.Equal("Deviant", karma.alignmentStatus.text);

		var finished = EventWithRocks();
		Seconds(2);
		Assert.True(finished.activeSelf);
		Assert.Equal(4.5f, PlayerPrefs.GetFloat("lightKarma0"));
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("darkKarma0"));
		Assert.Equal("Kind", karma.alignmentStatus.text);
		// Each bar's x scale is 0.001325 per point of karma. The light bar is centred half its
		// width past 0.012: for 4.5, that is 0.012 + 0.0059625 / 2 = 0.01498125.
		Assert.Equal(0.001325f * 3.5f, karma.darkBar.transform.localScale.x, 5);
		Assert.Equal(0.001325f * 4.5f, karma.lightBar.transform.localScale.x, 5);
		Assert.Equal(0.012f + 0.001325f * 4.5f / 2, karma.lightBar.transform.localPosition.x, 5);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void KarmaOnABoundShowsTheBandThatStartsThere()
	{
		var cases = new (float light, float dark, string label)[]
		{
			(12.5f, 0, "Benevolent"), (0, 12.5f, "Immoral"), (50, 0, "Spiritual"), (0, 50, "Malicious"),
			(87.5f, 0, "Godly"), (0, 87.5f, "Evil"), (0, 0, "Neutral"),
		};
		foreach (var c in cases)
		{
			PlayerPrefs.SetFloat("lightKarma0", c.light);
			PlayerPrefs.SetFloat("darkKarma0", c.dark);
			// The level is reloaded for each case so that the label is computed fresh from the
			// prefs set just before.
			Application.LoadLevel("mainLevel");
			Step();
			var karma = ReincarnationTest.KarmaGui();
			Step();
			Assert.Equal(c.label, karma.alignmentStatus.text);
		}
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void LightKarmaThatReaches100ClearsTheDarkAndSetsBlessedSoul()
	{
		PlayerPrefs.SetFloat("lightKarma0", 96);
		PlayerPrefs.SetFloat("darkKarma0", 3);
		var karma = ReincarnationTest.KarmaGui();
		EventWithRocks();
		Seconds(2);
		// Light karma of 96 plus the event's gain must stop at 100. It must also clear the dark
		// karma of 3 and set blessedSoul rather than serialKiller.
		Assert.Equal(100, PlayerPrefs.GetFloat("lightKarma0"));
		Assert.Equal(0, PlayerPrefs.GetFloat("darkKarma0"));
		Assert.Equal("Godly", karma.alignmentStatus.text);
		Assert.Equal(1, PlayerPrefs.GetInt("blessedSoul"));
		Assert.Equal(0, PlayerPrefs.GetInt("serialKiller"));
		Assert.Empty(Debug.errors);
	}
}
