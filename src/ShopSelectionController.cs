/*
 * Runs the shop list. At Start it copies progress from the tagged Game Data object, finds the rows
 * "listSelection1".."listSelectionN", and links each one to itself and to the scroll camera. It
 * then builds the price and unlock tables and tells every row to draw itself. While the shop is
 * open it moves rows when one is expanded and turns the scroll camera off while a confirmation or
 * warning is shown. It also applies purchases: it takes the price, raises the level in both
 * GameData and its own copy, saves, and broadcasts "UpdateItemInfo" so the rows redraw.
 */
using UnityEngine;

public class ShopSelectionController : MonoBehaviour {
	public GameObject gameData;
	public GameObject scrollViewCamera;
	/// <summary>
	/// Index itemNum-1 holds the row named "listSelection" + itemNum.
	/// </summary>
	public GameObject[] shopSelections;
	
	public GameObject yourGold;
	public GameObject yourCash;
	
	public GameObject confirmationWindow;
	
	public int progression;
	
	/// <summary>
	/// How far the rows below an open row move, in world units.
	/// </summary>
	public float shiftAmt = 0.3f;
	public bool[] itemUnlocked;
	
	/// <summary>
	/// 0 means no row is open. Any other value is the index in shopSelections from which the rows
	/// were moved down.
	/// </summary>
	public int selectedItem;
	
	public int totalItem;
	/// <summary>
	/// Upgrade numbers start after the weapons, so an upgrade's index is num-(weaponAmt+1), which
	/// is itemNum-5 when this is 4.
	/// </summary>
	public int weaponAmt = 4;
	
	public int[] weaponLevels;
	public int[] upgradeLevels;
	
	/// <summary>
	/// Indexed [item, level 0..4]; a cell is true once progression reaches that level's unlock
	/// value.
	/// </summary>
	public bool[,] itemLevelUnlocked;
	
	public int playerGold;
	public int playerCash;
	
	/// <summary>
	/// Indexed [item, level being bought]; entries that are never set stay 0.
	/// </summary>
	public int[,] weaponPrice;
	public int[,] weaponPremPrice;
	public int[,] upgradePrice;
	public int[,] upgradePremPrice;
	
	// Use this for initialization
	void Awake () {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}
	
	void OnEnable() {
		Messenger.AddListener<int, bool>("ToggleItem", OnToggleItem);
		
		Messenger.AddListener<int, int, int>("OpenConfirmation", OnOpenConfirmation);
		Messenger.AddListener("CloseConfirmation", OnCloseConfirmation);
		
		Messenger.AddListener<bool, int, int>("OpenWarning", OnOpenWarning);
		Messenger.AddListener("CloseWarning", OnCloseWarning);
		
		Messenger.AddListener<int, int, int>("PurchaseItem", OnPurchaseItem);
	}
	
	void OnDisable() {
		Messenger.RemoveListener<int, bool>("ToggleItem", OnToggleItem);
		
		Messenger.RemoveListener<int, int, int>("OpenConfirmation", OnOpenConfirmation);
		Messenger.RemoveListener("CloseConfirmation", OnCloseConfirmation);
		
		Messenger.RemoveListener<bool, int, int>("OpenWarning", OnOpenWarning);
		Messenger.RemoveListener("CloseWarning", OnCloseWarning);
		
		Messenger.RemoveListener<int, int, int>("PurchaseItem", OnPurchaseItem);
	}
	
	void Start() {
		progression = gameData.GetComponent<GameData>().progression;
		UpdatePlayerGold();
		scrollViewCamera.SetActive(true);
		
		// Counts the children and subtracts one, so a transform with 15 children gives 14 rows.
		totalItem = 0;
		foreach (Transform child in transform) {
			totalItem++;
		}
		totalItem--;
		
		shopSelections = new GameObject[totalItem];
		
		// The prices are built before any purchase can read them.
		InitializeWeaponPrices();
		InitializeUpgradePrices();
		
		for(int i = 0; i < totalItem; i++) {
			// GameObject.Find returns only active objects, so each numbered row must be active
			// here or the next line fails on null.
			shopSelections[i] = GameObject.Find("listSelection" + (i+1));
			shopSelections[i].GetComponent<ShopSelectionButton>().controller = gameObject;
			shopSelections[i].GetComponent<ShopSelectionButton>().camera = scrollViewCamera;
		}
		
		// These are element-by-element copies; OnPurchaseItem updates both GameData and these
		// arrays so they stay equal.
		weaponLevels = new int[gameData.GetComponent<GameData>().weaponLevels.Length];
		for(int i = 0; i < gameData.GetComponent<GameData>().weaponLevels.Length; i++) {			
			weaponLevels[i] = gameData.GetComponent<GameData>().weaponLevels[i];
		}
		
		upgradeLevels = new int[gameData.GetComponent<GameData>().upgradeLevels.Length];
		for(int i = 0; i < gameData.GetComponent<GameData>().upgradeLevels.Length; i++) {			
			upgradeLevels[i] = gameData.GetComponent<GameData>().upgradeLevels[i];
		}
		
		// The unlock table and levels are ready before the broadcast, because each row's
		// OnUpdateItemInfo reads them from this component.
		CheckItemLevelUnlocked();
		CheckNewItems();
		Messenger.Broadcast("UpdateItemInfo");
		
		AudioController.Play("Sound_UI_Buy");
	}
	
	/// <summary>
	/// This moves the rows from array index selectedNum onward, which are the rows after item
	/// selectedNum. Example: selectedNum 3 moves "listSelection4" onward down by shiftAmt.
	/// </summary>
	void ShiftDown(int selectedNum) {
		for(int i = selectedNum; i < totalItem; i++) {
			shopSelections[i].transform.Translate(new Vector3(0f, -shiftAmt, 0f));
		}
	}
	
	void ShiftUp(int selectedNum) {
		for(int i = selectedNum; i < totalItem; i++) {
			shopSelections[i].transform.Translate(new Vector3(0f, shiftAmt, 0f));
		}
	}
	
	void CheckItemLevelUnlocked() {
		itemLevelUnlocked = new bool[totalItem, 5];
		for(int i = 0; i < totalItem; i++) {
			for(int j = 0; j < 5; j++) {
				// Any threshold above the current progression leaves the cell false.
				if(progression >= gameData.GetComponent<UnlockData>().progressionUnlocks[i,j])
					itemLevelUnlocked[i,j] = true;
			}
		}
	}
	
	void CheckNewItems() {
		for(int i = 0; i < totalItem; i++) {
			if(gameData.GetComponent<GameData>().newItems[i]) {
				// New items get the gold frame and the shine; all other items get the plain frame
				// with the shine off.
				shopSelections[i].GetComponent<ShopSelectionButton>().spriteShopFrame.GetComponent<tk2dSprite>().spriteId = shopSelections[i].GetComponent<ShopSelectionButton>().spriteShopFrame.GetComponent<tk2dSprite>().GetSpriteIdByName("shop_frame_small_gold");
				shopSelections[i].GetComponent<ShopSelectionButton>().spriteShopShine.SetActive(true);
			} else {
				shopSelections[i].GetComponent<ShopSelectionButton>().spriteShopFrame.GetComponent<tk2dSprite>().spriteId = shopSelections[i].GetComponent<ShopSelectionButton>().spriteShopFrame.GetComponent<tk2dSprite>().GetSpriteIdByName("shop_frame_small");
				shopSelections[i].GetComponent<ShopSelectionButton>().spriteShopShine.SetActive(false);
			}
		}
	}
	
	void OnToggleItem(int itemNum, bool selected) {
		// The earlier shift is always undone first. Other rows collapse without sending
		// "ToggleItem", so this is the only place where their offset is removed.
		if(selectedItem > 0)
			ShiftUp(selectedItem);
		
		if(selected) {
			// Items 12, 13 and 14 shift from index 13, 14 and 12, so opening item 12 moves
			// "listSelection14" onward.
			if(itemNum == 12)
				selectedItem = 13;
			else if(itemNum == 13)
				selectedItem = 14;
			else if(itemNum == 14) 
				selectedItem = 12;
			else
				selectedItem = itemNum;
			
			ShiftDown(selectedItem);
		}
		else {
			selectedItem = 0;
		}
		
		// Opening or closing a row clears its new-item flag, and the frames are redrawn right
		// after.
		if(gameData.GetComponent<GameData>().newItems[itemNum-1]) {
			gameData.GetComponent<GameData>().newItems[itemNum-1] = false;
		}
		
		CheckNewItems();
	}
	
	void OnOpenConfirmation(int num, int lvl, int type) {
		// The scroll camera stays off until the matching "CloseConfirmation" arrives.
		scrollViewCamera.SetActive(false);
	}
	
	void OnCloseConfirmation() {
		scrollViewCamera.SetActive(true);
	}
	
	void OnOpenWarning(bool owned, int num, int lvl) {
		Debug.Log("OnOpenWarning");
		
		scrollViewCamera.SetActive(false);
	}
	
	void OnCloseWarning() {
		scrollViewCamera.SetActive(true);
	}
	
	/// <summary>
	/// Gold buys levels below 4 for weapons and below 3 for upgrades. The top level, and every
	/// type-2 item, costs cash. The gold path adds one to the level instead of setting it to lvl.
	/// Example: weapon 2 with lvl 3 takes weaponPrice[1,3] gold and raises weaponLevels[1] by one.
	/// </summary>
	void OnPurchaseItem(int num, int lvl, int type) {
		if(type == 0) {
			if(lvl < 4) {
				gameData.GetComponent<GameData>().gold -= weaponPrice[num-1,lvl];
				UpdatePlayerGold();
				
				gameData.GetComponent<GameData>().weaponLevels[num-1]++;
				weaponLevels[num-1] = gameData.GetComponent<GameData>().weaponLevels[num-1];
			} else {
				gameData.GetComponent<GameData>().cash -= weaponPremPrice[num-1,lvl];
				UpdatePlayerGold();
				
				gameData.GetComponent<GameData>().weaponLevels[num-1] = 4;
				weaponLevels[num-1] = gameData.GetComponent<GameData>().weaponLevels[num-1];
			}
		} else if(type == 1) {
			if(lvl < 3) {
				gameData.GetComponent<GameData>().gold -= upgradePrice[num-(weaponAmt+1),lvl];
				UpdatePlayerGold();
				
				gameData.GetComponent<GameData>().upgradeLevels[num-(weaponAmt+1)]++;
				upgradeLevels[num-(weaponAmt+1)] = gameData.GetComponent<GameData>().upgradeLevels[num-(weaponAmt+1)];
			} else {
				gameData.GetComponent<GameData>().cash -= upgradePremPrice[num-(weaponAmt+1),lvl];
				UpdatePlayerGold();
				
				gameData.GetComponent<GameData>().upgradeLevels[num-(weaponAmt+1)] = 3;
				upgradeLevels[num-(weaponAmt+1)] = gameData.GetComponent<GameData>().upgradeLevels[num-(weaponAmt+1)];
			}
		} else {
			gameData.GetComponent<GameData>().cash -= upgradePremPrice[num-(weaponAmt+1),lvl];
			UpdatePlayerGold();
			
			gameData.GetComponent<GameData>().upgradeLevels[num-(weaponAmt+1)] = 1;
			upgradeLevels[num-(weaponAmt+1)] = gameData.GetComponent<GameData>().upgradeLevels[num-(weaponAmt+1)];
		}
		
		// The rows redraw from the new levels, then the inventory is saved.
		Messenger.Broadcast("UpdateItemInfo");
		gameData.GetComponent<GameData>().SaveInventory();
		
		Messenger.Broadcast<int, int>("AnalyticsCheckItemPurchaseProgression", num, lvl);
	}
	
	void UpdatePlayerGold() {
		playerGold = gameData.GetComponent<GameData>().gold;
		playerCash = gameData.GetComponent<GameData>().cash;
		
		yourGold.GetComponent<tk2dTextMesh>().text = playerGold.ToString();
		yourGold.GetComponent<tk2dTextMesh>().Commit();
		
		yourCash.GetComponent<tk2dTextMesh>().text = playerCash.ToString();
		yourCash.GetComponent<tk2dTextMesh>().Commit();
		// The inventory is saved each time the balances are shown.
		gameData.GetComponent<GameData>().SaveInventory();
	}	
	
	void InitializeWeaponPrices() {
		// Four weapons with levels 0 to 4. Entry [w,l] comes from stats[w*4+l], so weapon 1, level
		// 1 reads stats[5]. Levels 1 to 3 are priced in gold and level 4 in cash; level 0 stays 0.
		weaponPrice = new int[4,5];
		weaponPremPrice = new int[4,5];
		
		weaponPrice[0,1] = gameData.GetComponent<WeaponData>().stats[1].weaponPrice;
		weaponPrice[0,2] = gameData.GetComponent<WeaponData>().stats[2].weaponPrice;
		weaponPrice[0,3] = gameData.GetComponent<WeaponData>().stats[3].weaponPrice;
		weaponPremPrice[0,4] = gameData.GetComponent<WeaponData>().stats[4].weaponPremPrice;
		
		weaponPrice[1,1] = gameData.GetComponent<WeaponData>().stats[5].weaponPrice;
		weaponPrice[1,2] = gameData.GetComponent<WeaponData>().stats[6].weaponPrice;
		weaponPrice[1,3] = gameData.GetComponent<WeaponData>().stats[7].weaponPrice;
		weaponPremPrice[1,4] = gameData.GetComponent<WeaponData>().stats[8].weaponPremPrice;
		
		weaponPrice[2,1] = gameData.GetComponent<WeaponData>().stats[9].weaponPrice;
		weaponPrice[2,2] = gameData.GetComponent<WeaponData>().stats[10].weaponPrice;
		weaponPrice[2,3] = gameData.GetComponent<WeaponData>().stats[11].weaponPrice;
		weaponPremPrice[2,4] = gameData.GetComponent<WeaponData>().stats[12].weaponPremPrice;
		
		weaponPrice[3,1] = gameData.GetComponent<WeaponData>().stats[13].weaponPrice;
		weaponPrice[3,2] = gameData.GetComponent<WeaponData>().stats[14].weaponPrice;
		weaponPrice[3,3] = gameData.GetComponent<WeaponData>().stats[15].weaponPrice;
		weaponPremPrice[3,4] = gameData.GetComponent<WeaponData>().stats[16].weaponPremPrice;
	}
	
	void InitializeUpgradePrices() {
		// Upgrades with three levels have gold prices at levels 1 and 2 and a cash price at level
		// 3. Rows 7, 8, 10 and 11 have only a cash price at level 1, the level a type-2 purchase
		// asks for.
		upgradePrice = new int[12,4];
		upgradePremPrice = new int[12,4];
		
		upgradePrice[0,1] = 0;
		upgradePrice[0,2] = 20000;
		
		upgradePremPrice[0,3] = 15;
		
		upgradePrice[1,1] = 0;
		upgradePrice[1,2] = 20000;
		
		upgradePremPrice[1,3] = 10;
		
		upgradePrice[2,1] = 0;
		upgradePrice[2,2] = 10000;
		
		upgradePremPrice[2,3] = 5;
		
		upgradePrice[3,1] = 0;
		upgradePrice[3,2] = 50000;
		
		upgradePremPrice[3,3] = 15;
		
		upgradePrice[4, 1] = 0;
		upgradePrice[4, 2] = 20000;
		
		upgradePremPrice[4, 3] = 10;
		
		upgradePrice[5, 1] = 0;
		upgradePrice[5, 2] = 40000;
		
		upgradePremPrice[5, 3] = 15;
		
		upgradePrice[6, 1] = 0;
		upgradePrice[6, 2] = 80000;
		
		upgradePremPrice[6, 3] = 20;
		
		upgradePremPrice[7, 1] = 15;
		
		upgradePremPrice[8, 1] = 20;
		
		upgradePrice[9, 1] = 0;
		upgradePrice[9, 2] = 150000;
		
		upgradePremPrice[9, 3] = 20;
		
		upgradePremPrice[10, 1] = 10;
		
		upgradePremPrice[11, 1] = 20;
	}
}
