using UnityEngine;

/// <summary>
/// A stage on the level panel. CheckUnlockedLevels tells it the chapter shown and the progression:
/// a stage is open up to one past the best stage reached. A click on an open stage sets it in
/// GameData and goes to the loadout.
/// </summary>
public class ButtonLevelSelect : MonoBehaviour {

	public int chapter;
	public int level;
	public int stage;
	public bool isUnlocked;

	void OnEnable() {
		Messenger.AddListener<int, int>("CheckUnlockedLevels", OnCheckUnlockedLevels);
	}

	void OnDisable() {
		Messenger.RemoveListener<int, int>("CheckUnlockedLevels", OnCheckUnlockedLevels);
	}

	void OnCheckUnlockedLevels(int chapterShown, int progression) {
		chapter = chapterShown;
		isUnlocked = progression + 1 >= (chapter - 1) * 15 + (level - 1) * 5 + stage;
	}

	void OnClick() {
		if (isUnlocked) {
			GameData gameData = GameObject.FindGameObjectWithTag("Game Data").GetComponent<GameData>();
			gameData.chapter = chapter;
			gameData.level = level;
			gameData.stage = stage;
			Application.LoadLevel("RBRLoadout");
		}
	}
}
