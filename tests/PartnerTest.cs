/*
 * Covers the multiplayer parts: the arrows and name that point out the partner, one or both deer
 * dying, the server's game-over score, the lost-connection notice and the lobby deer. Each test
 * first sets Network.peerType. It then builds only the objects found by name or tag, such as
 * multiplayerGUI, Player and GUI/Fader. Time and input are driven by steps and seconds, and each
 * result is read from enabled flags, texts or the loaded level name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartnerTest : GameTest
{
	/// <summary>
	/// Creates a hidden GUITexture under gui with multiplayerArrow, setting exactly one of
	/// leftArrow and rightArrow.
	/// </summary>
	static GUITexture Arrow(Transform gui, string name, bool left)
	{
		var arrow = new GameObject(name, typeof(GUITexture)).GetComponent<GUITexture>();
		arrow.transform.parent = gui;
		arrow.enabled = false;
		var script = arrow.gameObject.AddComponent<multiplayerArrow>();
		script.leftArrow = left;
		script.rightArrow = !left;
		return arrow;
	}

	[Fact]
	public void TheArrowPointsToTheFarPartnerAndTheNameShowsWhenItIsNear()
	{
		Network.peerType = NetworkPeerType.Client;
		var gui = new GameObject("multiplayerGUI").transform;
		var left = Arrow(gui, "leftArrow", true);
		var right = Arrow(gui, "rightArrow", false);
		// Both objects are tagged Player; only me carries locatePlayer, a NetworkView and the name
		// child.
		var me = new GameObject("Player", typeof(NetworkView), typeof(locatePlayer)) { tag = "Player" };
		var name = new GameObject("name", typeof(Renderer), typeof(multiplayerName)).GetComponent<Renderer>();
		name.transform.parent = me.transform;
		name.enabled = false;
		var partner = new GameObject("Player") { tag = "Player" };
		// At x -30 the partner is far left, at 2 near enough for the name, and at 30 far right;
		// each step below checks one of these cases.
		partner.transform.position = new Vector3(-30, 0, 0);

		Step();
		Assert.True(left.enabled);
		Assert.False(right.enabled || name.enabled);
		partner.transform.position = new Vector3(2, 0, 0);
		Step();
		Assert.False(left.enabled || right.enabled);
		Assert.True(name.enabled);
		partner.transform.position = new Vector3(30, 0, 0);
		Step();
		Assert.True(right.enabled);
		Assert.False(left.enabled || name.enabled);
		Object.Destroy(partner);
		// Once the partner is destroyed, both arrows are off within two steps.
		Step(2);
		Assert.False(left.enabled || right.enabled);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OneDeerDyingLeavesItsPartnerPlayingAndTheSecondDeathEndsTheGame()
	{
		Network.peerType = NetworkPeerType.Server;
		var first = DeerDeathTest.DyingDeer(0);
		// The thorns kill the first deer; later they are moved under the second deer to kill it as
		// well.
		var thorns = GameObject.Find("thorns");
		GameObject.Find("GUI/Fader").AddComponent<NetworkView>();
		var spectating = new GameObject("spectating", typeof(GUIText)).GetComponent<GUIText>();
		spectating.transform.parent = new GameObject("multiplayerGUI").transform;
		spectating.enabled = false;
		// The second deer, 20 away, gets its own NetworkView and playerHealth, so both deer have
		// the same parts.
		var second = Scenes.Deer(20);
		second.AddComponent<NetworkView>();
		second.AddComponent<playerHealth>();
		foreach (var deer in new[] { first, second })
			deer.GetComponent<playerHealth>().deathParticle = Scenes.Prefab("deathParticle");
		Step();
		second.GetComponent<playerHealth>().hunger = 10; // the partner has eaten and does not starve

		Seconds(9);
		// After 9 seconds the first deer is destroyed and the spectating text is shown.
		Assert.True(first == null);
		Assert.True(spectating.enabled);
		Seconds(15);
		// Fifteen more seconds pass with no level loaded, so a single death does not end the game.
		Assert.Equal("", Application.loadedLevelName);

		thorns.transform.position = second.transform.position;
		// The second death must load mp-gameover within 25 seconds.
		Assert.True(Creatures.Until(() => Application.loadedLevelName == "mp-gameover", 25));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheServerScoresTheGameAndShowsItUntilAPressReturnsToTheMenu()
	{
		Network.peerType = NetworkPeerType.Server;
		// Score inputs: 25000 meters, a dark rank of 3 and a light rank of 1, shown as 4 of 10
		// powers, dash and jump shown as 2 of 4 skills, and 100 enemies. Together they give the
		// expected 47 out of 100.
		PlayerPrefs.SetFloat("playerDistance", 25000);
		PlayerPrefs.SetInt("darkPowerRank0", 3);
		PlayerPrefs.SetInt("lightPowerRank0", 1);
		PlayerPrefs.SetInt("dashPower0", 1);
		PlayerPrefs.SetInt("jumpPower0", 1);
		PlayerPrefs.SetInt("enemyCount0", 100);
		var over = new GameObject("gameOver", typeof(NetworkView)).AddComponent<mpGameover>();
		var texts = new GUIText[5];
		for (int i = 0; i < 5; i++) texts[i] = new GameObject("text" + i, typeof(GUIText)).GetComponent<GUIText>();
		(over.traveled, over.powers, over.skills, over.enemies, over.score) = (texts[0], texts[1], texts[2], texts[3], texts[4]);

		Step();
		Assert.Equal(new[]
		{
			"You traveled 25000 meters.", "You found 4 of 10 powers.", "You found 2 of 4 skills.",
			"You collectively killed 100 enemies.", "You scored 47 out of 100. \nPretty good.",
		}, texts.Select(t => t.text));
		// After 3.1 seconds, Return held for two steps brings back the main menu.
		Seconds(3.1f);
		Input.SetKey(KeyCode.Return, true);
		Step();
		Step();
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ALostServerIsShownAndAPressAfterASecondReturnsToTheMenu()
	{
		Network.peerType = NetworkPeerType.Client;
		var notice = new GameObject("disconnected", typeof(GUIText), typeof(disconnectedManager));
		Step();
		// The notice text is set in the first step.
		Assert.Equal("Disconnected.\nLost connection to server.", notice.GetComponent<GUIText>().text);

		// A jump pressed at once, as if still held from the game, does not skip the notice.
		Input.SetButton("p1jump", true);
		Step(2);
		Input.SetButton("p1jump", false);
		// A second later the notice is still there, and only a fresh jump press then loads the
		// menu.
		Seconds(1);
		Assert.True(notice != null);
		Input.SetButton("p1jump", true);
		Step(2);
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheLobbyDeerRunInWhenToldAndIdleWhereTheyStop()
	{
		Scenes.Ground(0, 0);
		var lobby = new GameObject("lobby");
		// Makes a lobby deer under lobby at height 1, with six run frames and four idle frames.
		lobbyDeer Deer(string name, float x)
		{
			var deer = new GameObject(name, typeof(CharacterController), typeof(Renderer)).AddComponent<lobbyDeer>();
			deer.transform.parent = lobby.transform;
			deer.transform.position = new Vector3(x, 1, 0);
			deer.runTextures = Scenes.Blank(6);
			deer.idleTextures = Scenes.Blank(4);
			return deer;
		}
		var leftDeer = Deer("leftDeer", -20);
		leftDeer.leftDeer = true;
		var rightDeer = Deer("rightDeer", 16);
		rightDeer.rightDeer = true;
		// Thirty steps with no message leave the left deer exactly where it was placed.
		Step(30);
		Assert.Equal(-20, leftDeer.transform.position.x);

		// BroadcastMessage reaches every child of lobby, starting each deer whose flag matches.
		lobby.BroadcastMessage("doLeft");
		lobby.BroadcastMessage("doRight");
		Step(20);
		Assert.Contains(leftDeer.GetComponent<Renderer>().material.mainTexture, leftDeer.runTextures);
		Assert.Contains(rightDeer.GetComponent<Renderer>().material.mainTexture, rightDeer.runTextures);
		Seconds(2);

		// They stop facing each other: the left deer between -11.75 and -9 with a positive x
		// scale, the right one between 5 and 7.75 with a negative scale, both idle.
		Assert.InRange(leftDeer.transform.position.x, -11.75f, -9);
		Assert.True(leftDeer.transform.localScale.x > 0);
		Assert.InRange(rightDeer.transform.position.x, 5, 7.75f);
		Assert.True(rightDeer.transform.localScale.x < 0);
		Assert.Contains(leftDeer.GetComponent<Renderer>().material.mainTexture, leftDeer.idleTextures);
		Assert.Contains(rightDeer.GetComponent<Renderer>().material.mainTexture, rightDeer.idleTextures);
		Assert.Empty(Debug.errors);
	}
}
