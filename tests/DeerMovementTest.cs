/*
 * Moves the deer through pad buttons, keys with and without a pad, the Mac and Windows d-pads and
 * touch, and checks the CharacterController's velocity, height and grounding. StandingDeer builds
 * GUI, ground and deer and waits 4.5 s before input starts. Fingers replaces all touches with the
 * listed fingers, ids by position, and runs one frame. A finger repeated as Stationary in each
 * call stays held as the stick while a second finger taps or swipes.
 */
using UnityEngine;
using Xunit;

public class DeerMovementTest : GameTest
{
	/// <summary>The GUI, the ground and the deer standing on it once its control has come; returns its controller.</summary>
	static CharacterController StandingDeer()
	{
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var controller = Scenes.Deer().GetComponent<CharacterController>();
		Seconds(4.5f);
		return controller;
	}

	[Fact]
	public void TheDeerJumpsOnThePadAndLandsOnTheGround()
	{
		Input.SetJoystickNames("pad");
		var controller = StandingDeer();
		Assert.True(controller.isGrounded);
		// On ground at 0 the standing deer's position rests at height 1, within two decimals.
		Assert.Equal(1f, controller.transform.position.y, 2);

		Input.SetButton("p1jump", true);
		Step(10);
		Assert.False(controller.isGrounded);
		Assert.True(controller.transform.position.y > 2);
		Input.SetButton("p1jump", false);
		Seconds(2);
		Assert.True(controller.isGrounded);
		Assert.Equal(1f, controller.transform.position.y, 2);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheDeerWalksOnTheKeysWithAndWithoutAPad()
	{
		var controller = StandingDeer();
		foreach (var pad in new[] { new string[0], new[] { "pad" } })
		{
			Input.SetJoystickNames(pad);
			Seconds(2.5f); // the deer polls the pads every 2 s
			float x = controller.transform.position.x;
			Input.SetButton("key1right", true);
			Step(30);
			Assert.True(controller.velocity.x > 10);
			Assert.True(controller.transform.position.x > x + 3);
			Input.SetButton("key1right", false);
			Step(20);
			// Twenty frames after release the deer has stopped to one decimal.
			Assert.Equal(0f, controller.velocity.x, 1);
		}
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheDeerWalksOnThePadsDpadOnAMacAndOnWindows()
	{
		Input.SetJoystickNames("pad");
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		// A Mac reads the d-pad's right as button 8, Windows as its own axis.
		var platforms = new (RuntimePlatform platform, System.Action<bool> hold)[] {
			(RuntimePlatform.OSXPlayer, down => Input.SetKey(KeyCode.Joystick1Button8, down)),
			(RuntimePlatform.WindowsPlayer, down => Input.SetAxis("win-dpad-horiz", down ? 1 : 0)) };
		foreach (var (platform, hold) in platforms)
		{
			// Each platform gets a new deer made after Application.platform is set; the old one is
			// destroyed so only one deer reads input.
			Application.platform = platform;
			var deer = Scenes.Deer();
			var controller = deer.GetComponent<CharacterController>();
			Seconds(4.5f);
			hold(true);
			Step(30);
			Assert.True(controller.velocity.x > 10);
			hold(false);
			Step(20);
			Assert.Equal(0f, controller.velocity.x, 1);
			Object.Destroy(deer);
		}
		Assert.Empty(Debug.errors);
	}

	static void Fingers(params (float x, float y, TouchPhase phase)[] fingers)
	{
		var touches = new Touch[fingers.Length];
		for (int i = 0; i < fingers.Length; i++)
			touches[i] = new Touch { fingerId = i, position = new Vector2(fingers[i].x, fingers[i].y), phase = fingers[i].phase };
		Input.SetTouches(touches);
		// The single Step makes each call exactly one frame of touch input.
		Step();
	}

	[Fact]
	public void TheDeerWalksDashesAndDoubleJumpsByTouch()
	{
		// Dash and double jump are unlocked in slot 0 for this test.
		PlayerPrefs.SetInt("dashPower0", 1);
		PlayerPrefs.SetInt("jumpPower0", 1);
		Scenes.Ground(0, 0);
		var deer = Scenes.DeerWithStats();
		// animalPlayerAnimator answers the deer's getSpeed, resetJump, eatAnimation and died.
		deer.AddComponent<Renderer>();
		var animator = deer.AddComponent<animalPlayerAnimator>();
		animator.idleTextures = Scenes.Blank(2);
		animator.runTextures = Scenes.Blank(4);
		animator.jumpTextures = Scenes.Blank(4);
		animator.attackTextures = Scenes.Blank(2);
		animator.resTextures = new Texture[0];
		animator.waterSplash = new GameObject("splash", typeof(ParticleSystem));
		animator.waterSplash.transform.parent = deer.transform;
		var dash = new GameObject("dash", typeof(Renderer), typeof(dashAnimator));
		dash.transform.parent = deer.transform;
		// The frames are kept to check which one the dash renderer shows.
		var frames = dash.GetComponent<dashAnimator>().textures = Scenes.Blank(9);
		var controller = deer.GetComponent<CharacterController>();
		var energyBar = GameObject.Find("GUI/Bars/energy").transform;
		Seconds(4.5f);

		// A click on the right half of the screen before the first touch.
		Input.mousePosition = new Vector3(1000, 400, 0);
		// A finger on the left dragged 60 px right acts as a stick and gives the walking speed of
		// 11.
		Fingers((200, 150, TouchPhase.Began));
		Fingers((260, 150, TouchPhase.Moved));
		Step(30);
		Assert.Equal(11f, controller.velocity.x, 1);

		Fingers((260, 150, TouchPhase.Stationary), (700, 400, TouchPhase.Began));
		// A second finger swiped 100 px right on the right half dashes at 33, three times the
		// walk.
		Fingers((260, 150, TouchPhase.Stationary), (800, 400, TouchPhase.Ended));
		Assert.Equal(33f, controller.velocity.x, 1);
		Assert.Same(frames[1], dash.GetComponent<Renderer>().material.mainTexture);
		Fingers((260, 150, TouchPhase.Stationary));
		Step(15);
		// Energy 7 shows on the bar as 0.7, the stat over 10.
		Assert.Equal(7f, deer.GetComponent<playerHealth>().energy);
		Assert.Equal(0.7f, energyBar.localScale.x, 2);
		Step(15);
		// Thirty frames after it started, the dash has ended: frame 0 again and speed back to 11.
		Assert.Same(frames[0], dash.GetComponent<Renderer>().material.mainTexture);
		Assert.Equal(11f, controller.velocity.x, 1);

		Fingers((260, 150, TouchPhase.Stationary), (1200, 100, TouchPhase.Began));
		// A tap that begins and ends at one spot on the right half jumps.
		Fingers((260, 150, TouchPhase.Stationary), (1200, 100, TouchPhase.Ended));
		Fingers((260, 150, TouchPhase.Stationary));
		Step(10);
		Assert.False(controller.isGrounded);
		Assert.True(controller.velocity.y < 5);
		// While falling, a new tap lifts the deer above 10 upward: the double jump that jumpPower0
		// unlocked.
		Fingers((260, 150, TouchPhase.Stationary), (1200, 100, TouchPhase.Began));
		Assert.True(controller.velocity.y > 10);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AfterASwipeThatFiresNothingTheStickStillWalksTheDeer()
	{
		var controller = StandingDeer();
		// In the air and without the dash, a swipe to the left fires no attack.
		Input.SetButton("key1jump", true);
		Step();
		Input.SetButton("key1jump", false);
		// Five frames after the jump the deer is airborne for the swipe.
		Step(5);
		Fingers((700, 400, TouchPhase.Began));
		Fingers((600, 400, TouchPhase.Ended));
		// Clearing all touches keeps the swipe's finger from lingering into the next stage.
		Input.SetTouches();
		Seconds(1.5f);
		Assert.True(controller.isGrounded);

		Fingers((200, 150, TouchPhase.Began));
		// The stick dragged 60 px left gives -11.
		Fingers((140, 150, TouchPhase.Moved));
		Step(30);
		Assert.Equal(-11f, controller.velocity.x, 1);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheSkillButtonFiresAgainAfterAFingerSlidOffIt()
	{
		PlayerPrefs.SetInt("swipeSet", 1);
		var controller = StandingDeer();
		Fingers((200, 150, TouchPhase.Began));
		Fingers((260, 150, TouchPhase.Moved));
		Step(30);

		// The test expects this touch to act as a button, pushing speed past 15 at once.
		Fingers((260, 150, TouchPhase.Stationary), (1200, 250, TouchPhase.Began));
		Assert.True(controller.velocity.x > 15);
		Fingers((260, 150, TouchPhase.Stationary), (700, 250, TouchPhase.Moved));
		Fingers((260, 150, TouchPhase.Stationary), (700, 250, TouchPhase.Ended));
		Fingers((260, 150, TouchPhase.Stationary));
		Step(30);
		// After the finger slid off and lifted, speed settles back to the walk.
		Assert.Equal(11f, controller.velocity.x, 1);
		Fingers((260, 150, TouchPhase.Stationary), (1200, 250, TouchPhase.Began));
		Assert.True(controller.velocity.x > 15);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void WithoutTheDoubleJumpASecondPressInTheAirDoesNothing()
	{
		var controller = StandingDeer();
		Input.SetButton("key1jump", true);
		Step();
		Input.SetButton("key1jump", false);
		// Twelve frames into the jump the deer is past its upward push, so a second push would
		// show as velocity above 5.
		Step(12);
		Assert.True(controller.velocity.y < 5);
		Input.SetButton("key1jump", true);
		Step();
		Assert.True(controller.velocity.y < 5);
		Seconds(1.5f);
		Assert.True(controller.isGrounded);
		Assert.Empty(Debug.errors);
	}
}
