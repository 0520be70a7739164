/*
 * Drives gameplay stages end to end. Begin puts chapter, level and stage on fresh game data, runs
 * an optional setup, registers the gameplay scene, loads the loading level and runs the engine for
 * some seconds. The tests then step or run the engine, press controls through Engine.Click and
 * Engine.Send, and check HUD text, player state, audio and the game data written by the score
 * screen. The data and scene fields are filled by Begin, so each test that reads them calls Begin
 * first. The theory instead sets the stage values itself and loads the score screen directly.
 */
using UnityEngine;
using Xunit;

public class StageTests : Host
{
	GameData data;
	GameplayScene scene;

	/// <summary>
	/// The setup runs after the stage values are set but before the scene is registered, so changes
	/// such as control type or upgrade levels are in place when the stage loads.
	/// </summary>
	void Begin(int chapter, int level, int stage, float seconds = 3, System.Action setup = null)
	{
		data = StartGame();
		data.chapter = chapter;
		data.level = level;
		data.stage = stage;
		if (setup != null) setup();
		scene = GameplayScene.Register();
		Application.LoadLevel("RBRLoading");
		Engine.Run(seconds);
	}

	void RunUntilScore(float seconds)
	{
		// Steps one frame at a time, up to seconds / frameTime frames, and stops early once the
		// score screen is current. For example, 80 seconds at a 0.02 frame time allows 4000 steps.
		for (int i = 0; i < seconds / Engine.frameTime && Application.loadedLevelName != "RBRScore"; i++) Engine.Step();
	}

	[Fact]
	public void AStageRunsFromLoadingToTheScoreScreen()
	{
		// Runs only 0.04 seconds, so the loading level is still current for the checks below.
		Begin(1, 1, 3, 0.04f);
		// Clears earlier events so the lookup at the end sees only this run's analytics.
		FlurryAndroid.events.Clear();
		new GameObject("analytics").AddComponent<AnalyticsManager>();
		Assert.Null(GameObject.Find("loading screen"));
		Assert.Equal("RBRLoading", Application.loadedLevelName);
		Assert.Equal("Music_Gameplay_1", AudioController.music);
		Assert.Equal("1-3", Text(GameObject.Find("stage")));

		// The intro run-in ends, then the weapon fires on its own and the distance counts.
		Engine.Run(3);
		Assert.IsType<PlayerController.Normal>(scene.Player.CurrentState);
		Assert.Contains("Sound_Weapon_1_shot1", AudioController.played);
		Assert.True(int.Parse(Text(scene.ammo)) < 12);
		Assert.True(scene.Player.runDistance > 0);
		// The label shows the remaining distance halved, to one decimal. At runDistance 40, (250 -
		// 40) / 2 gives "105.0m".
		Assert.Equal(((250 - scene.Player.runDistance) / 2f).ToString("f1") + "m", Text(scene.distanceLabel));

		RunUntilScore(80);
		Assert.Equal("RBRScore", Application.loadedLevelName);
		Assert.True(data.levelSurvive);
		Assert.Equal(250f, data.distance);
		Assert.Equal(400, data.healthBonus);
		Assert.Equal(400, data.playerScore);
		Assert.Equal(400, data.playerGainedScore);
		Assert.Equal(400, data.gold);
		Assert.Equal(400, data.playerTotalScore);
		// The analytics value is keyed by chapter and stage, "Ch 1 Stg 3" for this run.
		Assert.Equal("40", FlurryAndroid.events.Find(e => e.Key == "Health at Finish").Value["Ch 1 Stg 3"]);
	}

	[Fact]
	public void AFatalAttackEndsTheRunAsAFailure()
	{
		Begin(2, 1, 1);
		// A hit of 100 ends the run. Within five steps the score screen records a failure with no
		// health bonus.
		scene.Hurt(100);

		Engine.Step(5);
		Assert.Equal("RBRScore", Application.loadedLevelName);
		Assert.False(data.levelSurvive);
		Assert.False(data.perfectRun);
		Assert.Equal(0, data.healthBonus);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt()
	{
		Begin(2, 1, 1);
		Engine.Click(scene.pauseButton);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(scene.pauseScreen.activeInHierarchy);
		Assert.False(scene.pauseButton.activeInHierarchy);
		// With timeScale at 0, two seconds of engine time must leave the distance unchanged.
		float distance = scene.Player.runDistance;
		Engine.Run(2);
		Assert.Equal(distance, scene.Player.runDistance);

		Engine.Click(GameObject.Find("resume"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(scene.pauseScreen.activeInHierarchy);
		Engine.Run(1);
		Assert.True(scene.Player.runDistance > distance);
	}

	[Fact]
	public void TheFirstStageShowsTheTutorialThenEndsInTheDream()
	{
		Begin(1, 1, 1);
		// The first stage starts with no music and with time stopped while the tutorial shows.
		Assert.Null(AudioController.music);
		Assert.True(scene.tutorial.activeInHierarchy);
		Assert.StartsWith("Tilt or Tap your device", Text(scene.tutorialLabel));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(scene.pauseButton.activeInHierarchy);

		Engine.Click(GameObject.Find("tutorial resume"));
		Assert.False(scene.tutorial.activeInHierarchy);
		Assert.Equal(1f, Time.timeScale);

		// At the goal the dream ends: the HUD goes, the screen fades, and the stage counts as won.
		Engine.Run(26);
		Assert.True(scene.Player.isDream);
		Assert.False(scene.hud.activeInHierarchy);
		Engine.Run(5.5f);
		Assert.True(scene.dreamBlack.activeInHierarchy);
		Assert.True(scene.dreamBlack.GetComponent<tk2dSprite>().color.a > 0);
		Engine.Run(5);
		Assert.Equal("RBRScore", Application.loadedLevelName);
		Assert.True(data.levelSurvive);
	}

	[Fact]
	public void ManualControlFiresOnlyWhileTheFireButtonIsHeldAndReloadsOnClick()
	{
		// Control type 2 turns off automatic fire, so shots come only from the fire button.
		Begin(2, 1, 1, 3, () => data.controlType = 2);
		Assert.Equal("12", Text(scene.ammo));

		GameObject fire = GameObject.Find("fire button");
		Engine.Send(fire, "OnPress", true);
		Engine.Run(1.2f);
		Engine.Send(fire, "OnPress", false);
		int left = int.Parse(Text(scene.ammo));
		// Holding fire for 1.2 seconds spends two to four of the 12 rounds. The range allows for
		// frame timing.
		Assert.InRange(left, 8, 10);
		Engine.Run(1);
		// Once the button is released, the count stays the same for a full second.
		Assert.Equal(left.ToString(), Text(scene.ammo));

		Engine.Click(GameObject.Find("reload button"));
		Engine.Run(2);
		Assert.Contains("Sound_Weapon_1_reload", AudioController.played);
		Assert.Equal("12", Text(scene.ammo));
	}

	[Fact]
	public void MeleeSlashesThenWaitsOutItsCooldown()
	{
		Begin(2, 1, 1, 3, () => data.upgradeLevels[3] = data.upgradeLevels[9] = 1);
		PlayerFire fire = scene.player.GetComponent<PlayerFire>();
		int melees = 0;
		// Counts every PerformMelee broadcast, so a press without a slash would show up as zero.
		Messenger.AddListener("PerformMelee", () => melees++);

		// A tap presses and releases; only the press slashes.
		Engine.Send(scene.melee, "OnPress", true);
		Engine.Send(scene.melee, "OnPress", false);
		Engine.Step();
		Assert.Equal(1, melees);
		Assert.NotNull(GameObject.Find("projectile/melee1(Clone)"));
		Assert.True(scene.meleeCooldown.activeInHierarchy);
		// The cooldown label starts at 10 and reads 9 one second later.
		Assert.Equal("10", Text(scene.meleeCooldown));

		// Within the cooldown another press does nothing.
		Engine.Run(1);
		Engine.Send(scene.melee, "OnPress", true);
		Engine.Step();
		Assert.Null(GameObject.Find("projectile/melee1(Clone)"));
		Assert.Equal("9", Text(scene.meleeCooldown));

		// After eleven seconds in all, the ten-second cooldown is over and its label is hidden.
		Engine.Run(10);
		Assert.False(scene.meleeCooldown.activeInHierarchy);

		// A slash under the flamethrower leaves the gun to it, and it starts fire again at its end.
		Messenger.Broadcast<int>("StartFlamethrower", 1);
		Engine.Send(scene.melee, "OnPress", true);
		Engine.Step();
		Assert.NotNull(GameObject.Find("projectile/melee1(Clone)"));
		Engine.Run(1);
		// During the flamethrower the normal fire stays off. It comes back once the flamethrower
		// ends.
		Assert.True(fire.flamethrowerActive);
		Assert.False(fire.fireActive);
		Engine.Run(3.5f);
		Assert.False(fire.flamethrowerActive);
		Assert.True(fire.fireActive);
	}

	/// <summary>
	/// The cases show the wrap rules. After stage 5 comes stage 1 of the next level, and after
	/// level 3 comes level 1 of the next chapter. From 3-3-5 the chapter stays at 3.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 4, 1, 1, 5)]
	[InlineData(1, 1, 5, 1, 2, 1)]
	[InlineData(1, 3, 5, 2, 1, 1)]
	[InlineData(3, 3, 5, 3, 1, 1)]
	public void NextGoesOnToTheFollowingStage(int chapter, int level, int stage, int nextChapter, int nextLevel, int nextStage)
	{
		data = StartGame();
		data.chapter = chapter;
		data.level = level;
		data.stage = stage;
		// Registers an empty loadout scene only so that Next has a level to load.
		Engine.AddScene("RBRLoadout", 6, () => { });
		Load("RBRScore", 4, () => new GameObject("next").AddComponent<ButtonGamePlayNext>());
		Engine.Step();
		Engine.Click(GameObject.Find("next"));
		Engine.Step();
		Assert.Equal("RBRLoadout", Application.loadedLevelName);
		Assert.Equal(new[] { nextChapter, nextLevel, nextStage }, new[] { data.chapter, data.level, data.stage });
	}
}
