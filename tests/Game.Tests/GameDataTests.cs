/*
 * Checks that GameData saves and reloads progress, inventory and options, and that a scene's own
 * GameData copy gives way to the persistent one. It also checks the music each scene load picks.
 * The save test writes through SaveInventory, SaveProgress and the options screen. It then clears
 * the engine and the Messenger's event table before a new StartGame, so every value read back has
 * come through the save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameDataTests : Host
{
	[Fact]
	public void SavedProgressInventoryAndOptionsLoadIntoANewGameDataObject()
	{
		GameData data = StartGame();
		Assert.Equal("Handgun Lv.1", data.GetComponent<NameData>().weaponName[0, 1]);
		Assert.Equal(1, data.weapon);
		// A fresh game starts on weapon 1 with only the first weapon at level 1.
		Assert.Equal(new[] { 1, 0, 0, 0 }, data.weaponLevels);

		data.gold = 1234;
		data.cash = 7;
		data.weaponLevels[1] = 2;
		data.weapon = 6;
		data.chapter = 2;
		data.level = 3;
		data.stage = 4;
		data.progression = 29;
		data.starSystem[29] = 3;
		data.SaveInventory();
		data.SaveProgress();

		// Options change on the options screen and are saved when it closes.
		Load("RBROptions", 5, () =>
		{
			new GameObject("options").AddComponent<OptionUIController>();
			new GameObject("up").AddComponent<ButtonOptionsSensitivityUp>().label = Label("sensitivity");
			new GameObject("music").AddComponent<ButtonOptionsMusic>().sprite = Sprite("music sprite");
		});
		Engine.Step();
		Engine.Click(GameObject.Find("up"));
		Engine.Click(GameObject.Find("music"));
		Assert.Equal(3f, data.sensitivity);
		Assert.False(data.musicIsOn);
		// Loading the main menu closes the options screen, which saves the options.
		Load("RBRMainMenu", 1, () => { });

		// A new start: every object is gone and a new Game Data object loads the save.
		Engine.Reset();
		// Listeners left from the first GameData would otherwise still be registered when the new
		// one starts.
		Messenger.eventTable.Clear();
		GameData loaded = StartGame();
		Assert.Equal(1234, loaded.gold);
		Assert.Equal(7, loaded.cash);
		Assert.Equal(new[] { 1, 2, 0, 0 }, loaded.weaponLevels);
		Assert.Equal(6, loaded.weapon);
		Assert.Equal(2, loaded.chapter);
		Assert.Equal(3, loaded.level);
		Assert.Equal(4, loaded.stage);
		Assert.Equal(29, loaded.progression);
		Assert.Equal(3, loaded.starSystem[29]);
		Assert.Equal(61, loaded.starSystem.Length);
		Assert.Equal(3f, loaded.sensitivity);
		Assert.False(loaded.musicIsOn);
		// With music off, the loaded options set the Music category volume to 0.
		Assert.Equal(0f, AudioController.categoryVolumes["Music"]);
	}

	[Fact]
	public void AGameDataCloneInALoadedSceneGivesWayToThePersistentObject()
	{
		GameData data = StartGame();
		data.gold = 500;
		// The main menu brings its own "Game Data(Clone)". After a step, only the first object,
		// with its 500 gold, is left.
		Load("RBRMainMenu", 1, () => NewGameData().name = "Game Data(Clone)");
		Engine.Step();
		GameData[] left = Object.FindObjectsOfType(typeof(GameData)).Cast<GameData>().ToArray();
		Assert.Single(left);
		Assert.Same(data, left[0]);
		Assert.Equal(500, left[0].gold);
	}

	[Theory]
	[InlineData("RBRLoading", 2, 1, "Music_Gameplay_2")]
	[InlineData("RBRLoading", 1, 1, null)]
	[InlineData("RBRShop", 1, 2, "Music_Shop")]
	[InlineData("RBRMainMenu", 1, 2, "Music_MainMenu")]
	public void EachSceneLoadPicksItsMusic(string scene, int chapter, int level, string music)
	{
		GameData data = StartGame();
		data.chapter = chapter;
		data.level = level;
		data.stage = 1;
		// Main-menu music is playing beforehand, so the null case shows the loading scene stopped
		// the music rather than leaving it.
		AudioController.PlayMusic("Music_MainMenu");
		Load(scene, 3, () => { });
		Assert.Equal(music, AudioController.music);
	}

	[Theory]
	[InlineData(true, "Sound_Score_Victory")]
	[InlineData(false, "Sound_Score_Defeat")]
	public void TheScoreSceneMusicFollowsTheRunsOutcome(bool survived, string music)
	{
		GameData data = StartGame();
		data.levelSurvive = survived;
		// The score scene plays the victory or defeat track according to levelSurvive.
		Load("RBRScore", 4, () => { });
		Assert.Equal(music, AudioController.music);
	}
}
