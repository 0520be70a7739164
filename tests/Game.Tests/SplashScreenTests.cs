/*
 * Loads the splash scene, checks that it stays loaded with no quit request, then holds Escape for
 * one step and expects a quit request.
 */
using UnityEngine;
using Xunit;

public class SplashScreenTests : Host
{
	[Fact]
	public void EscapeOnTheSplashScreenQuits()
	{
		Engine.AddScene("RBRSplashScreen", 0, () => new GameObject("Splash Screen").AddComponent<SplashScreenController>());
		Application.LoadLevel("RBRSplashScreen");
		Engine.Step(5);
		Assert.Equal("RBRSplashScreen", Application.loadedLevelName);
		Assert.False(Application.quitRequested);

		Input.heldKeys.Add(KeyCode.Escape);
		Engine.Step();
		Assert.True(Application.quitRequested);
	}
}
