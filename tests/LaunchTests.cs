/*
 * Starts the game without going on to the menu. It checks that the Launcher holds until 3 s, that
 * the loading screen then shows Begin with no tip, and that Main is loaded a second later.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LauncherLoadsMainThroughTheLoadingScreenAfterThreeSeconds()
	{
		GameRun.Start(toMainMenu: false);
		Assert.Contains("scenes: Launcher", GameRun.Do("wait 2.9"));
		Assert.Equal(30, Application.targetFrameRate);
		Assert.True(SaveDataController.isInitialized);

		string loading = GameRun.Do("wait 0.2");
		Assert.Contains("TextTitle: Begin", loading);
		Assert.DoesNotContain("TextTip", loading);
		Assert.Contains("scenes: Main", GameRun.Do("wait 1"));
	}
}
