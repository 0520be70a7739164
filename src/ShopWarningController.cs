/*
 * Shows or hides the shop warning panel in response to the "OpenWarning" and "CloseWarning"
 * broadcasts. An owned item gets the "already owned" text and the first photo. A locked item gets
 * text naming the chapter and level that unlock it, plus the second photo.
 */
using UnityEngine;

public class ShopWarningController : MonoBehaviour {
	public GameObject gameData;	
	
	public GameObject warningLabel;
	public GameObject warningPhoto1;
	public GameObject warningPhoto2;
	
	public int chapterUnlocked;
	public int levelUnlocked;
	
	public GameObject ViewShopWarning;
	
	// Use this for initialization
	void Awake () {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}
	
	void Start() {
		ViewShopWarning.SetActive(false);
	}
	
	void OnEnable() {
		Messenger.AddListener<bool, int, int>("OpenWarning", OnOpenWarning);
		Messenger.AddListener("CloseWarning", OnCloseWarning);
	}
	
	void OnDisable() {
		Messenger.RemoveListener<bool, int, int>("OpenWarning", OnOpenWarning);
		Messenger.RemoveListener("CloseWarning", OnCloseWarning);
	}
	
	void OnOpenWarning(bool owned, int num, int lvl) {
		Debug.Log("OnOpenWarning - ShopWarningController.cs");
		
		if(!owned) {
			// The unlock value is a progression count with 15 levels per chapter, so the chapter
			// is value/15 + 1.
			chapterUnlocked = gameData.GetComponent<UnlockData>().progressionUnlocks[num-1, lvl]/15 + 1;
			
			// Below 60, this leaves the level within the chapter (value mod 15). Example: 32 gives
			// 2, which becomes level 3 of chapter 3 after the increment below.
			if(gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,lvl] < 15)
				levelUnlocked = gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,lvl];
			else if(gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,lvl] < 30)
				levelUnlocked = gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,lvl]-15;
			else if(gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,lvl] < 45)
				levelUnlocked = gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,lvl]-30;
			else if(gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,lvl] < 60)
				levelUnlocked = gameData.GetComponent<UnlockData>().progressionUnlocks[num-1,lvl]-45;
			
			levelUnlocked++;
		}
		
		ViewShopWarning.SetActive(true);
		
		if(owned) {
			// Localized strings hold a literal backslash-n, which is turned into a real line
			// break.
			warningLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("shopWarningAlreadyOwned").Replace("\\n", "\n");
			warningLabel.GetComponent<tk2dTextMesh>().Commit();
			
			warningPhoto1.SetActive(true);
			warningPhoto2.SetActive(false);
		} else {
			warningLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("shopWarningNotAvailable1").Replace("\\n", "\n") + " " + chapterUnlocked.ToString () + "-" + levelUnlocked.ToString () + "\n" + Localization.instance.Get("shopWarningNotAvailable2").Replace("\\n", "\n");
			warningLabel.GetComponent<tk2dTextMesh>().Commit();
			
			warningPhoto1.SetActive(false);
			warningPhoto2.SetActive(true);
		}
	}
	
	void OnCloseWarning() {
		Debug.Log("OnCloseWarning - ShopWarningController.cs");
		ViewShopWarning.SetActive(false);
	}
}
