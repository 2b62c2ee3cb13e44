/*
 * Checks that the attack hint's wording follows the input in use: a plugged-in pad, the on-screen
 * buttons when buttonSet is 1, or swiping when buttonSet is 0. One tutorialManager box and its two
 * GUIText lines are reused for every hint. A trigger shows the first hint and sendTutorial objects
 * show the rest. Each hint gets 6 s to fade out before the next is sent, so every check starts
 * from a cleared box.
 */
using UnityEngine;
using Xunit;

public class TutorialTest : GameTest
{
	static GameObject SendHint(int type)
	{
		var send = new GameObject("sendTutorial", typeof(sendTutorial));
		send.GetComponent<sendTutorial>().tutorialType = type;
		return send;
	}

	[Fact]
	public void TheAttackHintFitsThePadTheButtonsAndTheSwipeThenFadesOut()
	{
		PlayerPrefs.SetInt("buttonSet", 1);
		Input.SetJoystickNames("pad");
		var gui = new GameObject("GUI");
		var skill = new GameObject("skill-mobile", typeof(GUITexture), typeof(buttonFader));
		skill.transform.parent = gui.transform;
		skill.GetComponent<buttonFader>().skillButton = true;
		var box = new GameObject("tutorialBox", typeof(GUITexture), typeof(tutorialManager));
		// The box starts fully transparent, so the later alpha checks show a real fade in and fade
		// out.
		box.GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0);
		var tutorial = box.GetComponent<tutorialManager>();
		tutorial.line1 = new GameObject("line1", typeof(GUIText)).GetComponent<GUIText>();
		tutorial.line2 = new GameObject("line2", typeof(GUIText)).GetComponent<GUIText>();
		var trigger = new GameObject("attackHint", typeof(BoxCollider), typeof(tutorialTrigger));
		trigger.GetComponent<BoxCollider>().isTrigger = true;
		trigger.GetComponent<tutorialTrigger>().tutorialType = 2;
		// One step lets the components start before the Player object exists.
		Step();

		// The deer walks into the trigger with a pad plugged in.
		new GameObject("Player", typeof(CharacterController)).tag = "Player";
		Seconds(0.5f);
		Assert.Equal("enemy and press the X Button.", tutorial.line2.text);
		Assert.True(box.GetComponent<GUITexture>().color.a >= 0.5f);
		// A destroyed Unity object compares false, so the trigger is expected to remove itself
		// after firing once.
		Assert.False(trigger);
		Seconds(6);
		Assert.True(box.GetComponent<GUITexture>().color.a <= 0);

		// Without the pad, the on-screen buttons: the skill button flashes, then fades back.
		Input.SetJoystickNames();
		Seconds(2);
		SendHint(2);
		Seconds(1.1f);
		Assert.Equal("enemy and press S button.", tutorial.line2.text);
		// While the skill button flashes, its alpha lies between 0.6 and 0.75. After the hint, it
		// settles at 0.075.
		Assert.InRange(skill.GetComponent<GUITexture>().color.a, 0.6f, 0.75f);
		Seconds(6);
		Assert.Equal(0.075f, skill.GetComponent<GUITexture>().color.a, 3);

		// Swiping chosen in the options.
		PlayerPrefs.SetInt("buttonSet", 0);
		SendHint(2);
		Seconds(0.5f);
		Assert.Equal("To attack, swipe left or", tutorial.line1.text);
		Assert.Equal("right in middle of screen.", tutorial.line2.text);
		Seconds(6);

		// A sender left without a hint number shows nothing.
		SendHint(0);
		Seconds(1);
		Assert.True(box.GetComponent<GUITexture>().color.a <= 0);
		Assert.Equal("To attack, swipe left or", tutorial.line1.text);
		Assert.Empty(Debug.errors);
	}
}
