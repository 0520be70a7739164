using UnityEngine;

/// <summary>
/// Keeps the run's score and kill combo on the "Level Controller" object, and at the end of the run
/// writes the run's figures into GameData and opens the score screen.
/// </summary>
public class ScoreCalculator : MonoBehaviour {

	public GameObject gameData;
	public GameObject objPlayer;

	// killAmt is the current combo. Band i runs from killComboAmt[i] up to killComboAmt[i+1] and
	// multiplies points by killComboMultiplier[i].
	public int killAmt;
	public int totalKillAmt;
	public int bestCombo;
	public int[] killComboAmt = {0, 5, 10, 20, 35, 50, int.MaxValue};
	public int[] killComboMultiplier = {1, 2, 3, 4, 5, 6};

	public int playerScore;

	void Awake () {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
	}

	void OnEnable () {
		Messenger.AddListener<int, float, float>("GainCurrency", AddScore);
		Messenger.AddListener("ComboBreak", OnComboBreak);
		Messenger.AddListener("CountScore", OnCountScore);
	}

	void OnDisable () {
		Messenger.RemoveListener<int, float, float>("GainCurrency", AddScore);
		Messenger.RemoveListener("ComboBreak", OnComboBreak);
		Messenger.RemoveListener("CountScore", OnCountScore);
	}

	/// <summary>
	/// Adds amt points times the current combo band's multiplier and the power-up score multiplier.
	/// For example, 10 points at a combo of 7 (band [5, 10), x2) with no power-up give 20.
	/// </summary>
	public void AddScore (int amt, float posX, float posZ) {
		if (killAmt > bestCombo) {
			bestCombo = killAmt;
		}
		int multiplier = 1;
		for (int i = 0; i < killComboMultiplier.Length; i++) {
			if (killAmt >= killComboAmt[i] && killAmt < killComboAmt[i + 1]) {
				multiplier = killComboMultiplier[i];
			}
		}
		playerScore += Mathf.FloorToInt(amt * multiplier * GetComponent<PowerUpController>().scoreMultiplier);
		Messenger.Broadcast<int>("CurrencyUpdate", playerScore);
	}

	void OnComboBreak () {
		killAmt = 0;
	}

	/// <summary>
	/// The player's Win and Die states send CountScore every frame, so only the first one counts.
	/// The final score adds the combo, health (distance in endless mode) and backpack bonuses, and
	/// all of it is gained as gold.
	/// </summary>
	void OnCountScore () {
		PlayerController player = objPlayer.GetComponent<PlayerController>();
		if (player.scoreScreenShown) {
			return;
		}
		player.scoreScreenShown = true;

		GameData data = gameData.GetComponent<GameData>();
		LevelController levelController = GetComponent<LevelController>();
		PowerUpController powerUps = GetComponent<PowerUpController>();
		int stageNum = (data.level - 1) * 5 + data.stage;

		data.comboBonus = bestCombo * 10;
		data.healthBonus = 0;
		data.distanceBonus = 0;
		if (data.isEndless) {
			data.distanceBonus = Mathf.FloorToInt(player.runDistance) * 10;
		} else if (data.levelSurvive) {
			data.healthBonus = Mathf.FloorToInt(player.playerHealth) * 10;
		}
		data.powerUpBonus = 0;
		for (int i = 0; i < powerUps.slots.Length; i++) {
			if (powerUps.slots[i] > 0) {
				data.powerUpBonus += powerUps.conversionValue;
			}
		}
		data.playerScore = playerScore + data.comboBonus + data.healthBonus + data.distanceBonus + data.powerUpBonus;
		data.comboReward = bestCombo >= levelController.comboRewardAmt[data.chapter, stageNum];
		data.distance = player.runDistance;

		data.playerGainedScore = data.playerScore;
		data.gold += data.playerGainedScore;
		data.playerTotalScore = data.gold;

		data.zombiesKilled += totalKillAmt;
		data.powerUpCollected += powerUps.gainedPowerUpAmt;

		if (data.isEndless) {
			UpdateEndlessRecord(data);
			Messenger.Broadcast<int>("AnalyticsCheckEndlessDistance", data.chapter);
		} else {
			Messenger.Broadcast<int, int>("AnalyticsCheckHealth", data.chapter, stageNum);
			Messenger.Broadcast<int, int>("AnalyticsCheckWeapon", data.chapter, stageNum);
			Messenger.Broadcast<int, int>("AnalyticsCheckPerfectRun", data.chapter, stageNum);
			Messenger.Broadcast<int, int>("AnalyticsCheckComboReward", data.chapter, stageNum);
			Messenger.Broadcast<int, int>("AnalyticsCheckGoldGained", data.chapter, stageNum);
		}

		Application.LoadLevel("RBRScore");
	}

	/// <summary>
	/// One record per endless chapter, 1 to 3. A longer run replaces it and shows the high-score
	/// frame on the score screen.
	/// </summary>
	void UpdateEndlessRecord (GameData data) {
		float record = data.chapter == 1 ? data.endlessRecord1 : (data.chapter == 2 ? data.endlessRecord2 : data.endlessRecord3);
		if (data.distance > record) {
			if (data.chapter == 1) data.endlessRecord1 = data.distance;
			else if (data.chapter == 2) data.endlessRecord2 = data.distance;
			else data.endlessRecord3 = data.distance;
			data.endlessHighScore = true;
		}
	}
}
