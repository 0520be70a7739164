using System;
using UnityEngine;

// The host's part for the start: it does what the engine's scene loader would do for the first
// scene, steps frames, and presses the back key (Escape).
public static class Program
{
	public static void Main()
	{
		Engine.AddScene("RBRSplashScreen", 0, () => new GameObject("Splash Screen").AddComponent<SplashScreenController>());
		Application.LoadLevel("RBRSplashScreen");
		Engine.Step(50);
		Console.WriteLine("Loaded scene: " + Application.loadedLevelName);

		Input.heldKeys.Add(KeyCode.Escape);
		Engine.Step();
		Console.WriteLine("Application quit: " + Application.quitRequested);
	}
}
