/*
 * Runs the score screen end to end. Run seeds a GameData with fixed figures (score 1000, gold 6000
 * and three bonuses). LoadScore builds the score scene's objects under a ScoreScreenController.
 * Each test then steps the engine and checks stars, progression, ES2 saves, sprites, labels,
 * sounds and reward events. Engine.Step covers the screen's first update, and Engine.Run with a
 * duration lets the star and high-score tweens play. The culture is static and shared, so the
 * reward theory restores it in a finally block.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class ScoreScreenTests : Host
{
	/// <summary>The score scene's objects as ScoreCalculator opens it, with the run's figures already in GameData.</summary>
	static ScoreScreenController LoadScore(bool rewards = false)
	{
		// Assigned inside the setup callback, so the returned value is null unless Load runs that
		// callback before it returns.
		ScoreScreenController score = null;
		Load("RBRScore", 4, () =>
		{
			// Only the reward theory passes true, because it is the one test that asserts Gimmie
			// and Kiip events.
			if (rewards) new GameObject("rewards").AddComponent<RewardsManager>();
			score = new GameObject("score").AddComponent<ScoreScreenController>();
			score.labelScore = Label("score");
			// There are three value/title pairs, and the tests read slot 1: the health bonus on a
			// stage run or the distance bonus in endless mode.
			score.labelValues = new[] { Label("v0"), Label("v1"), Label("v2") };
			score.labelTitles = new[] { Label("t0"), Label("t1"), Label("t2") };
			score.labelDistance = Label("distance");
			score.labelGainedGold = Label("gained");
			score.labelTotalGold = Label("total");
			score.illustration = Sprite("illustration");
			// The okay buttons are children of their notifications, so a test can click one by
			// name and then see its parent window go inactive.
			score.socialNotification = Child(null, "social");
			score.socialText = Label("social text", score.socialNotification);
			Child(score.socialNotification, "social okay").AddComponent<ButtonSocialOkay>();
			score.starRewardNotification = Child(null, "star reward");
			Child(score.starRewardNotification, "star okay").AddComponent<ButtonStarDiamondOkay>();
			score.buttonNext = Child(null, "next");
			score.buttonReturn = Child(null, "return");
			score.buttonRetry = Child(null, "retry");
			score.blackLayer = Child(null, "black");
			score.spriteStars = new GameObject[3];
			// Each star tweens on its own; the two-star test expects star 2 to stay at x scale 0.
			for (int i = 0; i < 3; i++) score.spriteStars[i] = Tweened("star" + i);
			score.summaryFrame = Tweened("summary");
			score.highScoreFrame = Tweened("high score");
		});
		return score;
	}

	static GameObject Tweened(string name)
	{
		GameObject go = Sprite(name);
		go.AddComponent<TweenScale>();
		return go;
	}

	static GameData Run(int chapter, int level, int stage, bool survived)
	{
		GameData data = StartGame();
		data.chapter = chapter;
		data.level = level;
		data.stage = stage;
		// levelSurvive selects the won or failed screen: the escaped or failed frame, the victory
		// or defeat sound, and whether progress is saved.
		data.levelSurvive = survived;
		data.playerScore = 1000;
		data.comboBonus = 50;
		data.healthBonus = 80;
		data.powerUpBonus = 20;
		data.playerGainedScore = 1000;
		data.gold = 6000;
		data.playerTotalScore = 6000;
		return data;
	}

	[Fact]
	public void AWonStageKeepsItsStarsRaisesProgressionGrantsUpgradesAndSaves()
	{
		// Chapter 1, level 2, stage 3 is starSystem slot 8, which fits the chapter theory's
		// layout: (chapter−1)·15 + (level−1)·5 + stage = 0 + 5 + 3.
		GameData data = Run(1, 2, 3, true);
		data.perfectRun = true;
		data.progression = 7;
		// The stored 1 is below the 2 stars this run earns, so the assertion shows the higher
		// count replacing it.
		data.starSystem[8] = 1;
		ScoreScreenController score = LoadScore();
		Engine.Step();

		// perfectRun alone earns 2 stars; the chapter theory also sets comboReward to earn all 3.
		Assert.Equal(2, score.starReward);
		Assert.Equal(2, data.starSystem[8]);
		Assert.Equal(8, data.progression);
		Assert.True(data.newItems[0]);    // weapon 1 level 3 opens at 8
		Assert.False(data.newItems[4]);
		// At progression 8, upgrade slots 2 to 4 reach level 1 and the rest stay 0.
		Assert.Equal(new[] { 0, 0, 1, 1, 1, 0, 0 }, data.upgradeLevels[..7]);
		Assert.Equal("summary_frame_escaped", SpriteName(score.summaryFrame));
		Assert.Equal("sisbaby_score", SpriteName(score.illustration));
		Assert.True(score.buttonNext.activeInHierarchy);
		Assert.False(score.blackLayer.activeInHierarchy);
		Assert.Contains("Sound_Score_Victory", AudioController.played);
		Assert.Equal(new[] { "1000", "1000", "6000", "80", "Health Bonus" },
			new[] { Text(score.labelScore), Text(score.labelGainedGold), Text(score.labelTotalGold), Text(score.labelValues[1]), Text(score.labelTitles[1]) });
		Assert.Equal(8, ES2.Load<int>("progression"));
		Assert.Equal(2, ES2.Load<int[]>("starsCollected")[8]);
		Assert.Equal(1, ES2.Load<int[]>("upgradeLevels")[3]);

		// Two stars tween in one after another; no chapter bonus.
		Engine.Run(3f);
		Assert.Equal(new[] { true, true, false }, score.starsAreAnimated);
		Assert.Equal(0f, score.spriteStars[2].transform.localScale.x);
		Assert.False(score.starRewardNotification.activeInHierarchy);

		// A share on Twitter pays 10% once; a failed Facebook share pays nothing.
		Messenger.Broadcast<int, bool>("ShowSocialNotification", 1, true);
		Messenger.Broadcast<int, bool>("ShowSocialNotification", 1, true);
		Assert.Equal("Shared on Twitter!\n+10% score", Text(score.socialText));
		Messenger.Broadcast<int, bool>("ShowSocialNotification", 0, false);
		Assert.Equal("Could not share\non Facebook.", Text(score.socialText));
		// Worked numbers: the score goes from 1000 to 1100, while gained score and gold each rise
		// by 110 (1000 to 1110, 6000 to 6110); socialBonusUsed marks only slot 1, the Twitter
		// slot.
		Assert.Equal(1100, data.playerScore);
		Assert.Equal(1110, data.playerGainedScore);
		Assert.Equal(6110, data.gold);
		Assert.Equal("6110", Text(score.labelTotalGold));
		Assert.Equal(new[] { false, true }, data.socialBonusUsed);
		Assert.True(score.socialNotification.activeInHierarchy);
		Engine.Click(GameObject.Find("social okay"));
		Assert.False(score.socialNotification.activeInHierarchy);
	}

	[Fact]
	public void AFailedStageShowsTheFailedFrameAndChangesNoProgress()
	{
		GameData data = Run(1, 2, 3, false);
		data.perfectRun = true;
		data.progression = 7;
		ScoreScreenController score = LoadScore();
		// Even with perfectRun set, a lost stage grants nothing, and no star animates within 3
		// seconds.
		Engine.Run(3f);

		Assert.Equal(0, score.starReward);
		Assert.Equal(0, data.starSystem[8]);
		Assert.Equal(7, data.progression);
		Assert.Equal(0, data.upgradeLevels[3]);
		Assert.Equal("summary_frame_failed", SpriteName(score.summaryFrame));
		Assert.Equal("sisbaby_cry", SpriteName(score.illustration));
		Assert.False(score.buttonNext.activeInHierarchy);
		Assert.False(score.labelDistance.activeInHierarchy);
		Assert.False(score.highScoreFrame.activeInHierarchy);
		Assert.Equal(new[] { false, false, false }, score.starsAreAnimated);
		Assert.Contains("Sound_Score_Defeat", AudioController.played);
		Assert.False(ES2.Exists("progression"));
	}

	[Fact]
	public void AnEndlessRecordShowsTheDistanceAndTheHighScoreFrameOnceAndSaves()
	{
		GameData data = Run(2, 1, 1, false);
		data.isEndless = true;
		// A distance of 123.4 shows with one decimal, and distanceBonus takes slot 1 in place of
		// the health bonus.
		data.distance = 123.4f;
		data.distanceBonus = 1230;
		data.endlessHighScore = true;
		ScoreScreenController score = LoadScore();
		Engine.Step();
		Assert.Equal("summary_frame", SpriteName(score.summaryFrame));
		Assert.Equal("You ran 123.4m", Text(score.labelDistance));
		Assert.Equal(new[] { "Distance Bonus", "1230" }, new[] { Text(score.labelTitles[1]), Text(score.labelValues[1]) });
		Assert.Equal(6000, ES2.Load<int>("goldOwned"));
		// The frame stays hidden until after 2.5 seconds, and the endlessHighScore flag is cleared
		// once it appears.
		Assert.False(score.highScoreFrame.activeInHierarchy);

		Engine.Run(2.5f);
		Assert.True(score.highScoreFrame.activeInHierarchy);
		Assert.True(score.highScoreIsAnimated);
		Assert.False(data.endlessHighScore);
	}

	[Fact]
	public void TheFirstStageWonGoesOnToTheNextStageWithoutAClick()
	{
		GameData data = Run(1, 1, 1, true);
		// RBRLoadout is registered before the step because a won first stage loads it without a
		// click, moving the stage from 1 to 2.
		Engine.AddScene("RBRLoadout", 6, () => { });
		LoadScore().buttonNext.AddComponent<ButtonGamePlayNext>();
		Engine.Step();
		Assert.Equal("RBRLoadout", Application.loadedLevelName);
		Assert.Equal(new[] { 1, 1, 2 }, new[] { data.chapter, data.level, data.stage });
	}

	[Theory]
	[InlineData(2, 12)]
	[InlineData(4, 22)]
	public void AChaptersLastMissingStarPaysItsDiamondBonusOnce(int chapter, int cash)
	{
		// Stage 5 of level 3 is slot chapter·15, the chapter's last. Every other slot of the
		// chapter holds 3 stars, so this run supplies the only missing stars.
		GameData data = Run(chapter, 3, 5, true);
		data.perfectRun = true;
		data.comboReward = true;
		data.progression = chapter * 15;
		data.cash = 2;
		for (int i = (chapter - 1) * 15 + 1; i < chapter * 15; i++) data.starSystem[i] = 3;
		ScoreScreenController score = LoadScore();
		Engine.Run(3f);
		Assert.Equal(new[] { true, true, true }, score.starsAreAnimated);
		// The bonus scales with the chapter: chapter 2 pays 10 diamonds (2 to 12) and chapter 4
		// pays 20 (2 to 22).
		Assert.Equal(cash, data.cash);
		Assert.True(data.chapterCashGiven[chapter - 1]);
		Assert.True(score.starRewardNotification.activeInHierarchy);
		Engine.Click(GameObject.Find("star okay"));
		Assert.False(score.starRewardNotification.activeInHierarchy);

		// The same stage again: the chapter is still full, the bonus is not paid again.
		score = LoadScore();
		Engine.Run(3f);
		Assert.Equal(new[] { true, true, true }, score.starsAreAnimated);
		Assert.Equal(cash, data.cash);
		Assert.False(score.starRewardNotification.activeInHierarchy);
	}

	[Theory]
	[InlineData("id-ID", 1, 2, true, "perfect_level", null)]
	[InlineData("en-SG", 1, 3, false, "complete_level", null)]
	[InlineData("en-US", 2, 1, true, null, "perfect-level")]
	[InlineData("fr-FR", 1, 2, false, null, "complete-level")]
	[InlineData("en-US", 1, 1, true, null, null)]
	public void RewardsAreChosenByTheRegionAndSentWhenAStageIsWon(string culture, int chapter, int stage, bool perfect, string gimmie, string kiip)
	{
		// The reward choice depends on the culture, so the culture is saved here and restored in
		// finally; the static Kiip and Gimmie logs are cleared first.
		CultureInfo before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo(culture);
		Kiip.moments.Clear();
		GimmieBinding.events.Clear();
		try
		{
			// id-ID and en-SG expect a Gimmie event and en-US and fr-FR a Kiip moment, while
			// chapter 1 stage 1 expects none even when perfect.
			GameData data = Run(chapter, 1, stage, true);
			data.perfectRun = perfect;
			data.comboReward = perfect;
			LoadScore(true);
			Engine.Step();
			Assert.Equal(gimmie == null ? new string[0] : new[] { gimmie }, GimmieBinding.events);
			Assert.Equal(kiip == null ? new string[0] : new[] { kiip }, Kiip.moments.ConvertAll(m => m.Key));
			// The complete-level moment carries a value, which only has to lie between 1 and 100.
			if (kiip == "complete-level") Assert.InRange(Kiip.moments[0].Value, 1, 100);
			// The country sent is the culture's region part; for example, "id-ID" gives "ID".
			if (gimmie != null) Assert.Equal(culture.Substring(3), GimmieBinding.country);

			// Kiip's "coins" content credits its quantity; other content changes nothing.
			Kiip.SendContent(new Kiip.Content { momentId = "coins", quantity = 250 });
			Kiip.SendContent(new Kiip.Content { momentId = "hat", quantity = 5 });
			// The 6000 seeded gold plus 250 coins gives 6250, and the hat content adds nothing.
			Assert.Equal(6250, data.gold);
		}
		finally { CultureInfo.CurrentCulture = before; }
	}
}
