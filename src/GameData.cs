using UnityEngine;
using System.Collections;

/// <summary>
/// The player's progress, currency and options, and the figures of the current run. It sits on the
/// object tagged "Game Data", which lives through every scene. SaveController on the same object
/// mirrors the saved fields and writes them.
/// </summary>
public class GameData : MonoBehaviour {

	// Inventory, saved by SaveInventory. weaponLevels is per weapon slot (0 locked, 1 to 4) and
	// upgradeLevels per upgrade (0 to 3). weapon is the ID in use, (slot-1)*4+level.
	public int gold;
	public int cash;
	public float debt;
	public int[] weaponLevels = {1, 0, 0, 0};
	public int[] upgradeLevels = new int[12];
	public int cosmeticHead;
	public int weapon = 1;

	// Progress, saved by SaveProgress. starSystem is indexed (chapter-1)*15+(level-1)*5+stage, so
	// slot 0 stays unused.
	public int chapter = 1;
	public int level = 1;
	public int stage = 1;
	public int progression;
	public int[] starSystem = new int[61];

	// Options, saved by SaveOptions when the options screen closes.
	public float sensitivity = 2.0f;
	public int controlType;
	public int cameraType;
	public bool musicIsOn = true;
	public bool soundIsOn = true;
	public bool reverse;

	// The current run and its end-of-run figures.
	public int boost;
	public bool isEndless;
	public bool isMiniGame;
	public bool levelSurvive;
	public bool perfectRun;
	public bool comboReward;
	public int playerScore;
	public int playerGainedScore;
	public int playerTotalScore;
	public int comboBonus;
	public int healthBonus;
	public int distanceBonus;
	public int powerUpBonus;
	public float distance;
	public bool endlessHighScore;
	public float endlessRecord1;
	public float endlessRecord2;
	public float endlessRecord3;
	public int highwayRecord;
	public int zombiesKilled;
	public int powerUpCollected;
	public int currentProgression;
	public int cutsceneNum = 1;
	public int previousScene;

	// Indexed by shop item - 1, promo number, chapter - 1 and network (0 Facebook, 1 Twitter).
	public bool[] newItems = new bool[16];
	public bool[] promoUsed = new bool[4];
	public bool[] chapterCashGiven = new bool[4];
	public bool[] socialBonusUsed = new bool[2];

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// SaveController loads in its own Start, so the saved values are taken a frame later. A group
	/// that was never saved keeps the defaults above.
	/// </summary>
	IEnumerator Start() {
		yield return null;
		SaveController save = GetComponent<SaveController>();
		if (ES2.Exists("goldOwned")) {
			gold = save.gold;
			cash = save.cash;
			weaponLevels = save.weaponLevels;
			upgradeLevels = save.upgradeLevels;
			cosmeticHead = save.cosmeticHead;
			weapon = save.weapon;
		}
		if (ES2.Exists("chapter")) {
			chapter = save.chapter;
			level = save.level;
			stage = save.stage;
			progression = save.progression;
			starSystem = save.starSystem;
		}
		sensitivity = save.sensitivity;
		controlType = save.controlType;
		cameraType = save.cameraType;
		musicIsOn = save.musicIsOn;
		soundIsOn = save.soundIsOn;
	}

	public void SaveInventory() {
		SaveController save = GetComponent<SaveController>();
		save.gold = gold;
		save.cash = cash;
		save.weaponLevels = weaponLevels;
		save.upgradeLevels = upgradeLevels;
		save.cosmeticHead = cosmeticHead;
		save.weapon = weapon;
		save.SaveInventory();
	}

	public void SaveProgress() {
		SaveController save = GetComponent<SaveController>();
		save.chapter = chapter;
		save.level = level;
		save.stage = stage;
		save.progression = progression;
		save.starSystem = starSystem;
		save.SaveProgress();
	}

	public void SaveOptions() {
		SaveController save = GetComponent<SaveController>();
		save.sensitivity = sensitivity;
		save.controlType = controlType;
		save.cameraType = cameraType;
		save.musicIsOn = musicIsOn;
		save.soundIsOn = soundIsOn;
		save.SaveOptions();
	}
}
