/*
 * Builds the end-of-run score screen from GameData and writes progress back to it. Start sorts the
 * run into a won stage, a lost stage or an endless run, then sets sprites, sounds and buttons; on
 * a win it scores stars, advances progression, saves and broadcasts LevelComplete. A coroutine
 * chain then animates the summary frame, each earned star in turn and, in endless mode, a
 * high-score frame, and the last star leads to the chapter diamond check. Messages received while
 * enabled show or hide the social and diamond notices, and a successful share grants a one-time
 * score bonus.
 */
using UnityEngine;
using System.Collections;

public class ScoreScreenController : MonoBehaviour 
{	
	public GameObject gameData;
	public GameObject labelScore;
	public GameObject[] labelValues;
	public GameObject[] labelTitles;
	public GameObject labelDistance;
	public GameObject labelGainedGold;
	public GameObject labelTotalGold;
	public GameObject illustration;
	public tk2dSpriteCollectionData spriteCollectionIllustration;
	
	public GameObject socialNotification;
	public GameObject socialText;
	
	public GameObject starRewardNotification;
	/// <summary>
	/// Rebuilt in Start with one amount per chapter and read at index chapter-1, so only chapters 1
	/// to 4 have an entry.
	/// </summary>
	public int[] starRewardDiamondAmt;
	
	public GameObject buttonNext;
	public GameObject buttonReturn;
	public GameObject buttonRetry;
	public GameObject[] spriteStars;
	public GameObject blackLayer;
	
	public int chapter;
	public int level;
	public int stage;
	public int starReward;
	/// <summary>
	/// Sized to three in Start and indexed by the same loop as spriteStars, so spriteStars must
	/// hold at most three stars.
	/// </summary>
	public bool[] starsAreAnimated;
	/// <summary>
	/// Index of the star now animating; AnimateStar advances it until it reaches starReward-1.
	/// </summary>
	public int starCounter;
	
	public GameObject summaryFrame;
	public tk2dSpriteCollectionData spriteCollectionSummary;
	public bool summaryIsAnimated;
	
	public bool isHighScore;
	
	public GameObject highScoreFrame;
	public tk2dSpriteCollectionData spriteCollectionHighScore;
	public bool highScoreIsAnimated;
	
	/// <summary>
	/// Local copy of the two per-network flags held in GameData; SocialBonus updates both.
	/// </summary>
	public bool[] socialBonusUsed;
	
	public GameObject btnGimmieRewards;
	
	//--------------------------------------------------------------------------------------------------------------
	void Awake () 
	{
		gameData = GameObject.FindGameObjectWithTag ("Game Data");
	}
	
	//--------------------------------------------------------------------------------------------------------------
	// Use this for initialization
	void Start () 
	{
		// The black layer stays on only for a won stage 1-1-1. That stage also broadcasts
		// ForceNextStage at the end of Start.
		blackLayer.SetActive (true);
		
		chapter = gameData.GetComponent<GameData>().chapter;
		level = gameData.GetComponent<GameData>().level;
		stage = gameData.GetComponent<GameData>().stage;
	
		summaryIsAnimated = false;
		labelDistance.SetActive (false);
		socialNotification.SetActive (false);
		starRewardNotification.SetActive (false);
		
		socialBonusUsed = new bool[2];
		
		starRewardDiamondAmt = new int[4];
		starRewardDiamondAmt[0] = 5;
		starRewardDiamondAmt[1] = 10;
		starRewardDiamondAmt[2] = 15;
		starRewardDiamondAmt[3] = 20;
		
		for (int j = 0; j < socialBonusUsed.Length; j++) {
			socialBonusUsed[j] = gameData.GetComponent<GameData>().socialBonusUsed[j];
		}
		
		if (gameData.GetComponent<GameData>().levelSurvive) 
		{
			if (chapter == 1 && level == 1 && stage == 1) {
				
			} else {
				blackLayer.SetActive (false);
				
				AudioController.Play ("Sound_Score_Victory");
			}
			summaryFrame.GetComponent<tk2dSprite>().spriteId = summaryFrame.GetComponent<tk2dSprite>().GetSpriteIdByName ("summary_frame_escaped");
			CheckStars();
			UpdateProgression();
			
			// The last argument is the stage's place in its chapter: level 3, stage 5 gives 15.
			Messenger.Broadcast<int, int, int>("LevelComplete", starReward, chapter, (level-1)*5+stage);
			
			buttonNext.SetActive (true);
			illustration.transform.localPosition = new Vector3 (-45, -150f, 5f);
			illustration.GetComponent<tk2dSprite>().spriteId = illustration.GetComponent<tk2dSprite>().GetSpriteIdByName ("sisbaby_score");
			
			// Stage 15, the last of the chapter's fifteen, in chapters 3 or 4 hides the return
			// button and, on a win, the retry button.
			if (gameData.GetComponent<GameData>().level == 3 && gameData.GetComponent<GameData>().stage == 5) {
				if (gameData.GetComponent<GameData>().chapter == 3 || gameData.GetComponent<GameData>().chapter == 4) {
					buttonReturn.SetActive (false);
					if (gameData.GetComponent<GameData>().levelSurvive) {
						buttonRetry.SetActive (false);
					}
				}
			}
		} else {
			blackLayer.SetActive (false);
			if (gameData.GetComponent<GameData>().isEndless) {
				summaryFrame.GetComponent<tk2dSprite>().spriteId = summaryFrame.GetComponent<tk2dSprite>().GetSpriteIdByName ("summary_frame");
				
				// A lost endless run saves here, because UpdateProgression, which also saves, runs
				// only on a win.
				SaveGameData();
			} else {
				summaryFrame.GetComponent<tk2dSprite>().spriteId = summaryFrame.GetComponent<tk2dSprite>().GetSpriteIdByName ("summary_frame_failed");
			}
			
			AudioController.Play ("Sound_Score_Defeat");
			
			buttonNext.SetActive (false);
			illustration.transform.localPosition = new Vector3 (-85, -120f, 5f);
			illustration.GetComponent<tk2dSprite>().spriteId = illustration.GetComponent<tk2dSprite>().GetSpriteIdByName ("sisbaby_cry");
			
			if (gameData.GetComponent<GameData>().isEndless) {
				ShowDistance();
			}
		}
		
		starCounter = 0;
		starsAreAnimated = new bool[3];
		for (int j = 0; j < spriteStars.Length; j++) {
			// Stars start at zero scale so AnimateStar can tween each one up from nothing.
			spriteStars[j].transform.localScale = new Vector3 (0f, 0f, 1f);
			starsAreAnimated[j] = false;
		}
		
		if (gameData.GetComponent<GameData>().levelSurvive) {
			UpdateProgression();
		}
		
		ShowScores();
		
		highScoreFrame.SetActive (false);	
		
		// force next stage
		if (chapter == 1 && level == 1 && stage == 1) {
			Messenger.Broadcast("ForceNextStage");
		}
		
		// Gives the summary frame one second; the stars and high score follow from inside the
		// coroutine.
		StartCoroutine (AnimateSummary (1.0f));
	}
	
	/// <summary>
	/// Each network (0 and 1 as used by OnShowSocialNotification) grants its bonus once, and the
	/// used flag is stored in GameData. Example: score 1000 becomes 1100, and gained gold, total gold
	/// and the gold owned each rise by 110.
	/// </summary>
	void SocialBonus (int num)
	{
		// Repeated success messages for the same network do nothing after the first. num must be 0
		// or 1 to fit the two-entry arrays.
		if (!socialBonusUsed[num]) {
			socialBonusUsed[num] = true;
			gameData.GetComponent<GameData>().socialBonusUsed[num] = true;
			gameData.GetComponent<GameData>().playerScore = Mathf.FloorToInt (gameData.GetComponent<GameData>().playerScore * 1.1f);
			// These three reads come after the score was raised, so each gain is a tenth of the
			// new score.
			gameData.GetComponent<GameData>().playerGainedScore += Mathf.FloorToInt (gameData.GetComponent<GameData>().playerScore * 0.1f);
			gameData.GetComponent<GameData>().playerTotalScore += Mathf.FloorToInt (gameData.GetComponent<GameData>().playerScore * 0.1f);
			gameData.GetComponent<GameData>().gold += Mathf.FloorToInt (gameData.GetComponent<GameData>().playerScore * 0.1f);
			
			ShowScores();
		}
	}
	
	/// <summary>
	/// A type other than 0 or 1 shows the notice with its text left as it was.
	/// </summary>
	void OnShowSocialNotification (int type, bool success)
	{
		Debug.Log ("ScoreScreenController = OnShowSocialNotification");
		socialNotification.SetActive(true);
		if (type == 0) {
			if (success) {
				// Replace turns the two-character sequence backslash-n in the localized string
				// into a real line break.
				socialText.GetComponent<tk2dTextMesh>().text = Localization.instance.Get ("scoreFacebookSuccess").Replace("\\n", "\n");
				SocialBonus (0);
			} else {
				socialText.GetComponent<tk2dTextMesh>().text = Localization.instance.Get ("scoreFacebookFail").Replace("\\n", "\n");
			}
		} else if (type == 1) {
			if (success) {
				socialText.GetComponent<tk2dTextMesh>().text = Localization.instance.Get ("scoreTwitterSuccess").Replace("\\n", "\n");
				SocialBonus (1);
			} else {
				socialText.GetComponent<tk2dTextMesh>().text = Localization.instance.Get ("scoreTwitterFail").Replace("\\n", "\n");
			}
		}
		socialText.GetComponent<tk2dTextMesh>().Commit();
	}
	
	void OnHideSocialNotification ()
	{
		socialNotification.SetActive(false);
	}
	
	IEnumerator AnimateSummary (float duration)
	{
		// The frame shrinks from 1000 to 200 over the given duration, and the coroutine waits that
		// long before the sound and the follow-up animations.
		summaryFrame.GetComponent<TweenScale>().from = new Vector3 (1000f, 1000f, 1f);
		summaryFrame.GetComponent<TweenScale>().to = new Vector3 (200f, 200f, 1f);
		UITweener.Begin<TweenScale> (summaryFrame, duration);
		yield return new WaitForSeconds(duration);
		
		AudioController.Play ("Sound_Weapon_2_shot1");
		summaryIsAnimated = true;
		
		// With no stars earned, the star chain never starts, and neither does the chapter diamond
		// check.
		if (starReward > 0) {
			StartCoroutine (AnimateStar (starCounter, 0.25f, 0.15f));
		}
		
		if (gameData.GetComponent<GameData>().isEndless) {
			StartCoroutine (CheckHighScore (duration));
		}
	}
	
	IEnumerator CheckHighScore (float duration)
	{
		// Clearing the flag after the frame is shown means a later score screen does not show it
		// again unless GameData sets it anew.
		if (gameData.GetComponent<GameData>().endlessHighScore) {
			highScoreFrame.SetActive (true);
			highScoreFrame.GetComponent<TweenScale>().from = new Vector3 (1000f, 1000f, 1f);
			highScoreFrame.GetComponent<TweenScale>().to = new Vector3 (200f, 200f, 1f);
			UITweener.Begin<TweenScale> (highScoreFrame, duration);
			yield return new WaitForSeconds(duration);
		
			AudioController.Play ("Sound_Weapon_2_shot1");
			highScoreIsAnimated = true;
			gameData.GetComponent<GameData>().endlessHighScore = false;
		}
	}
	
	IEnumerator AnimateStar (int num, float delay, float duration)
	{
		yield return new WaitForSeconds(delay);
		
		spriteStars[num].GetComponent<TweenScale>().from = new Vector3 (0f, 0f, 1f);
		spriteStars[num].GetComponent<TweenScale>().to = new Vector3 (160f, 160f, 1f);
		UITweener.Begin<TweenScale> (spriteStars[num], duration);
		yield return new WaitForSeconds(duration);
	
		AudioController.Play ("Sound_Weapon_1_shot1");
		starsAreAnimated[num] = true;
		
		// Each star starts the next one after it finishes. With starReward 3 the order is star 0,
		// then 1, then 2; at counter 2 the test 2 < 2 fails and the chapter check runs.
		if (starCounter < (starReward - 1)) {
			starCounter ++;
			StartCoroutine (AnimateStar (starCounter, 0.25f, 0.15f));	
		} else {
			CheckChapterStars();
		}
	}
	
	void CheckStars ()
	{
		// Adds one star each for surviving, a perfect run and the combo reward to starReward's
		// current value.
		if (gameData.GetComponent<GameData>().levelSurvive) { starReward = starReward + 1; }
		if (gameData.GetComponent<GameData>().perfectRun) { starReward = starReward + 1; }
		if (gameData.GetComponent<GameData>().comboReward) { starReward = starReward + 1; }
		
		// Only a better result is stored. Chapter 2, level 1, stage 4 uses index 19: a stored 1
		// becomes 2 after a two-star run, while a stored 3 stays.
		if (gameData.GetComponent<GameData>().starSystem[(chapter-1)*15 + (level-1)*5 + stage] < starReward) {
			gameData.GetComponent<GameData>().starSystem[(chapter-1)*15 + (level-1)*5 + stage] = starReward;
		}
	}
	
	void CheckChapterStars ()
	{
		int tempCount = 0;
		
		// Sums indices (chapter-1)*15+1 to (chapter-1)*15+15, the same slots CheckStars writes;
		// chapter 1 covers 1 to 15.
		for (int j = 0; j < 15; j++) {
			tempCount += gameData.GetComponent<GameData>().starSystem[((chapter-1)*15 + j +1)];
		}
		
		// 45 means all 15 stages have 3 stars. The diamond bonus is paid once per chapter: 5, 10,
		// 15 or 20 for chapters 1 to 4.
		if (tempCount == 45 && !gameData.GetComponent<GameData>().chapterCashGiven[chapter-1]) {
			AudioController.Play ("Sound_Score_Victory");
			gameData.GetComponent<GameData>().chapterCashGiven[chapter-1] = true;
			gameData.GetComponent<GameData>().cash += starRewardDiamondAmt[chapter-1];
			// The notice stays up until a HideStarDiamondNotification message arrives.
			starRewardNotification.SetActive(true);
		}
	}
	
	void OnHideStarDiamondNotification ()
	{
		starRewardNotification.SetActive(false);
	}
	
	void ShowDistance ()
	{
		labelDistance.SetActive (true);
		// GameData's distance is shown with one decimal and an m suffix after the localized
		// prefix.
		labelDistance.GetComponent<tk2dTextMesh>().text = Localization.instance.Get ("scoreAchieved") + " " + gameData.GetComponent<GameData>().distance.ToString("f1") + "m";
		labelDistance.GetComponent<tk2dTextMesh>().Commit();
	}
	
	void UpdateProgression ()
	{
		// Global stage number, fifteen per chapter: chapter 2, level 3, stage 2 gives 15+10+2 =
		// 27. progression keeps the highest value reached, and new items are checked only when it
		// rises.
		gameData.GetComponent<GameData>().currentProgression = (gameData.GetComponent<GameData>().chapter - 1)*15 + (gameData.GetComponent<GameData>().level - 1)*5 + gameData.GetComponent<GameData>().stage;
		if (gameData.GetComponent<GameData>().currentProgression > gameData.GetComponent<GameData>().progression) {
			gameData.GetComponent<GameData>().progression = gameData.GetComponent<GameData>().currentProgression;
			
			CheckNewItems();
		}
		
		// Upgrade checks and saving run on every win, whether or not progression rose.
		CheckUpgrades();
		
		SaveGameData();
	}
	
	void SaveGameData ()
	{
		gameData.GetComponent<GameData>().SaveInventory();
		gameData.GetComponent<GameData>().SaveProgress();
	}
	
	void CheckNewItems ()
	{
		// Thirteen item rows with five unlock values each; an item is flagged new when any of its
		// values equals the current progression exactly.
		for (int j = 0; j < 13; j++) {
			for (int k = 0; k < 5; k++) {
				if (gameData.GetComponent<GameData>().progression == gameData.GetComponent<UnlockData>().progressionUnlocks[j, k]) {
					gameData.GetComponent<GameData>().newItems[j] = true;
				}
			}
		}
	}
	
	void CheckUpgrades ()
	{
		// Each check raises an upgrade slot from below 1 to 1 once progression reaches its
		// threshold, and never lowers it. Progression 10, for example, unlocks slots 2, 3, 4 and
		// 5.
		if (gameData.GetComponent<GameData>().progression >= 2 && gameData.GetComponent<GameData>().upgradeLevels[2] < 1) {
			gameData.GetComponent<GameData>().upgradeLevels[2] = 1;
		}
		
		if (gameData.GetComponent<GameData>().progression >= 1 && gameData.GetComponent<GameData>().upgradeLevels[3] < 1) {
			gameData.GetComponent<GameData>().upgradeLevels[3] = 1;
		}
		
		if (gameData.GetComponent<GameData>().progression >= 2 && gameData.GetComponent<GameData>().upgradeLevels[4] < 1) {
			gameData.GetComponent<GameData>().upgradeLevels[4] = 1;
		}
		
		if (gameData.GetComponent<GameData>().progression >= 10 && gameData.GetComponent<GameData>().upgradeLevels[5] < 1) {
			gameData.GetComponent<GameData>().upgradeLevels[5] = 1;
		}
		
		if (gameData.GetComponent<GameData>().progression >= 20 && gameData.GetComponent<GameData>().upgradeLevels[6] < 1) {
			gameData.GetComponent<GameData>().upgradeLevels[6] = 1;
		}
		
		if (gameData.GetComponent<GameData>().progression >= 45 && gameData.GetComponent<GameData>().upgradeLevels[9] < 1) {
			gameData.GetComponent<GameData>().upgradeLevels[9] = 1;
		}
	}
	
	void ShowScores ()
	{
		labelScore.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().playerScore.ToString();
		labelScore.GetComponent<tk2dTextMesh>().Commit();
		labelTitles[0].GetComponent<tk2dTextMesh>().text = Localization.instance.Get ("scoreComboBonus");
		labelTitles[2].GetComponent<tk2dTextMesh>().text = Localization.instance.Get ("scoreBackpackBonus");
		labelValues[0].GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().comboBonus.ToString();
		labelValues[2].GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().powerUpBonus.ToString();
		
		// The middle row shows the distance bonus in endless mode and the health bonus otherwise;
		// rows 0 and 2 are the same in both.
		if (gameData.GetComponent<GameData>().isEndless) {
			labelTitles[1].GetComponent<tk2dTextMesh>().text = Localization.instance.Get ("scoreDistanceBonus");
			labelValues[1].GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().distanceBonus.ToString();
		} else {
			labelTitles[1].GetComponent<tk2dTextMesh>().text = Localization.instance.Get ("scoreHealthBonus");
			labelValues[1].GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().healthBonus.ToString();
		}
		
		for (int j = 0; j < 3; j++) {
			labelValues[j].GetComponent<tk2dTextMesh>().Commit();
			labelTitles[j].GetComponent<tk2dTextMesh>().Commit();
		}
		
		// The gold labels show GameData's gained and total score fields, which SocialBonus raises
		// before calling this method again.
		labelGainedGold.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().playerGainedScore.ToString();
		labelGainedGold.GetComponent<tk2dTextMesh>().Commit();
		labelTotalGold.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().playerTotalScore.ToString();
		labelTotalGold.GetComponent<tk2dTextMesh>().Commit();
	}
	
	
	
	void OnRewardsMenu ()
	{
		GimmieBinding.GimmieRewards();
	}
	
	void OnEnable ()
	{
		// Listeners exist only while the component is enabled, and OnDisable removes the same
		// three.
		Messenger.AddListener<int, bool> ("ShowSocialNotification", OnShowSocialNotification);
		Messenger.AddListener ("HideSocialNotification", OnHideSocialNotification);
		Messenger.AddListener ("HideStarDiamondNotification", OnHideStarDiamondNotification);
	}
	
	void OnDisable ()
	{
		Messenger.RemoveListener<int, bool> ("ShowSocialNotification", OnShowSocialNotification);
		Messenger.RemoveListener ("HideSocialNotification", OnHideSocialNotification);
		Messenger.RemoveListener ("HideStarDiamondNotification", OnHideStarDiamondNotification);
	}
}
