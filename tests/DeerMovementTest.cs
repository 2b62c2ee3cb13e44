using UnityEngine;
using Xunit;

public class DeerMovementTest : GameTest
{
	[Fact]
	public void TheDeerJumpsOnThePadAndLandsOnTheGround()
	{
		Input.SetJoystickNames("pad");
		Scenes.GameGui();
		Scenes.Ground(0, 0);
		var deer = Scenes.Deer();
		var controller = deer.GetComponent<CharacterController>();
		Seconds(4.5f);
		Assert.True(controller.isGrounded);
		Assert.Equal(1f, deer.transform.position.y, 2);

		Input.SetButton("p1jump", true);
		Step(10);
		Assert.False(controller.isGrounded);
		Assert.True(deer.transform.position.y > 2);
		Input.SetButton("p1jump", false);
		Seconds(2);
		Assert.True(controller.isGrounded);
		Assert.Equal(1f, deer.transform.position.y, 2);
		Assert.Empty(Debug.errors);
	}
}
