/*
 * Warning panel for a locked weapon slot. It hides itself in Start and reopens on
 * OpenLoadoutWarning, showing the slot's level-0 weapon icon and a localized text. The text
 * depends on how UnlockData.progressionUnlocks[slot-1,1] compares with GameData.progression. That
 * unlock value is turned into a chapter-level pair with 15 levels per chapter. CloseLoadoutWarning
 * hides the panel again.
 */
using UnityEngine;

public class LoadoutWarningController : MonoBehaviour {
	public GameObject gameData;
	
	public GameObject weaponIcon;
	public tk2dSpriteCollectionData spriteCollection;
	public GameObject warningLabel;
	
	public int chapterUnlocked;
	public int levelUnlocked;
	
	void Awake () {
		gameData=GameObject.FindGameObjectWithTag("Game Data");
		Messenger.AddListener<int>("OpenLoadoutWarning", OnOpenLoadoutWarning);
		Messenger.AddListener("CloseLoadoutWarning", OnCloseLoadoutWarning);
	}
	
	void Start () {
		Debug.Log("Warning Start");
		// The panel is hidden at start and shown by OnOpenLoadoutWarning. Its listeners are added
		// in Awake and removed in OnDestroy, so they stay while it is hidden.
		gameObject.SetActive(false);
	}
	
	void OnDestroy () {
		Messenger.RemoveListener<int>("OpenLoadoutWarning", OnOpenLoadoutWarning);
		Messenger.RemoveListener("CloseLoadoutWarning", OnCloseLoadoutWarning);
	}
	
	void OnOpenLoadoutWarning (int num) {
		gameObject.SetActive(true);
		
		weaponIcon.GetComponent<tk2dSprite>().spriteId=weaponIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("weapon"+num+"_0");
		
		// Example: an unlock value of 22 gives chapter 22/15+1 = 2 and level 22-15 = 7, which
		// becomes 8 after the increment, so the text shows 2-8.
		chapterUnlocked=(gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,1]/15)+1;
		
		if (gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,1]<15) {
			levelUnlocked=gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,1];
		} else if (gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,1]<30) {
			levelUnlocked=gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,1]-15;
		} else if (gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,1]<45) {
			levelUnlocked=gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,1]-30;
		}
		
		levelUnlocked++;
		
		// Once progression has reached the unlock value, the weapon is described as available.
		// Otherwise the text names the chapter-level where it unlocks.
		if (gameData.GetComponent<GameData>().progression>=gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,1]) {
			// Localized strings hold a backslash followed by n; Replace turns each pair into a
			// real line break.
			warningLabel.GetComponent<tk2dTextMesh>().text=Localization.instance.Get("loadoutAvailable").Replace("\\n", "\n");
		} else {
			warningLabel.GetComponent<tk2dTextMesh>().text=Localization.instance.Get("loadoutUnavailable1").Replace("\\n", "\n")+" "+chapterUnlocked.ToString()+"-"+levelUnlocked.ToString()+",\n"+Localization.instance.Get("loadoutUnavailable2").Replace("\\n", "\n");
		}
		
		warningLabel.GetComponent<tk2dTextMesh>().Commit();
	}
	
	void OnCloseLoadoutWarning () {
		gameObject.SetActive(false);
	}
}
