/*
 * Checks that one step of the loader opens the main menu and turns screen sleep off.
 */
using UnityEngine;
using Xunit;

public class BootTest : GameTest
{
	[Fact]
	public void TheLoaderOpensTheMainMenu()
	{
		Make("loader", typeof(gameLoader));
		Step();
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}
}
