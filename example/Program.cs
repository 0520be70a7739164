using System;
using UnityEngine;

// The host's part for the start: it does what the engine's scene loader would do for the first
// scene (the splash screen and the persistent "Game Data" object), steps frames, presses the back
// key (Escape), and loads the main menu, which no script of the game loads.
public static class Program
{
	public static void Main()
	{
		GameData data = null;
		Engine.AddScene("RBRSplashScreen", 0, () =>
		{
			GameObject splash = new GameObject("Splash Screen");
			splash.AddComponent<SplashScreenController>();
			splash.AddComponent<ResolutionCheck>();

			GameObject gameData = new GameObject("Game Data") { tag = "Game Data" };
			data = gameData.AddComponent<GameData>();
			gameData.AddComponent<SaveController>();
			gameData.AddComponent<MusicController>();
			gameData.AddComponent<NameData>();
			gameData.AddComponent<WeaponData>();
			gameData.AddComponent<UnlockData>();
			gameData.AddComponent<BoostData>();
			gameData.AddComponent<DiaryData>();
			gameData.AddComponent<DestroyDuplicates>();
		});
		Engine.AddScene("RBRMainMenu", 1, () => { });

		Application.LoadLevel("RBRSplashScreen");
		Engine.Step(50);
		Console.WriteLine("Loaded scene: " + Application.loadedLevelName);
		Console.WriteLine("Save in " + Application.persistentDataPath + ": gold " + data.gold + ", diamonds " + data.cash + ", progression " + data.progression);

		Input.heldKeys.Add(KeyCode.Escape);
		Engine.Step();
		Input.heldKeys.Clear();
		Console.WriteLine("Application quit: " + Application.quitRequested);

		Application.LoadLevel("RBRMainMenu");
		Engine.Step(50);
		Console.WriteLine("Loaded scene: " + Application.loadedLevelName + ", music playing: " + AudioController.music);
	}
}
