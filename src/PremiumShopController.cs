/*
 * Premium shop scene controller. It fixes the prices and diamond amounts, counts its child
 * transforms as items, and points each scene object named premiumSelection1..N back at itself. It
 * then broadcasts CloseDebt and UpdatePremiumInfo so the debt panel and tiles draw. BuyDiamond
 * messages add the price to GameData.debt and the diamonds to cash, while ConvertDiamond spends
 * one diamond for coins. Every balance change goes through UpdateYouHave, which redraws both
 * counts and saves the inventory.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class PremiumShopController : MonoBehaviour {
	
	/* Vars as Objects */
	public GameObject gameData;
	
	/* Vars as GameObject[] */
	public GameObject[] premiumSelections;
	
	/* Vars as GameObject */
	public GameObject yourCoinsLabel;
	public GameObject yourDiamondsLabel;
	
	public GameObject confirmationWindow;
	
	/* Counter Var */
	public int totalItem;
	
	/* Value Var */
	public float[] premiumPrice;
	public int[] premiumDiamondsValue;
	public GameObject notification;
	public GameObject notificationText;
	public GameObject waitingForTransaction;
	
	void Awake() {
		
		// get the game data
		gameData = GameObject.FindGameObjectWithTag("Game Data");
		
	}
	
	// Use this for initialization
	void Start () {
		InitiatePremium();
		
		// Every direct child counts. Each one needs a matching premiumSelectionN object with a
		// PremiumSelectionButton, so four children need premiumSelection1 to 4.
		foreach(Transform child in this.transform) {
			totalItem++;
		}
		
		notification.SetActive(false);
		waitingForTransaction.SetActive(false);
		
		premiumSelections = new GameObject[totalItem];
		
		for (int i = 0; i < totalItem; i++) {
			premiumSelections[i] = GameObject.Find("premiumSelection"+(i+1));
			premiumSelections[i].GetComponent<PremiumSelectionButton>().controller = this.gameObject;
		}
		
		UpdateYouHave();
		
		// These broadcasts come only after each tile's controller is set, because the tiles read
		// their prices through it.
		Messenger.Broadcast("CloseDebt");
		Messenger.Broadcast("UpdatePremiumInfo");
	}
	
	void FixedUpdate () {
		
		// Escape, which Unity also reports for the Android back key, returns to RBRMainMenu.
		if (Input.GetKey(KeyCode.Escape)) {
			Application.LoadLevel("RBRMainMenu");
		}
	}
	
	void OnEnable() {
		Messenger.AddListener<int, int, int>("OpenConfirmation", OnOpenConfirmation);
		Messenger.AddListener("CloseConfirmation", OnCloseConfirmation);
		
		Messenger.AddListener<int>("BuyDiamond", OnBuyDiamond);
		Messenger.AddListener("ConvertDiamond", OnConvertDiamond);
		
		Messenger.AddListener<bool>("ShowInAppNotification", OnShowInAppNotification);
		Messenger.AddListener("HideInAppNotification", OnHideInAppNotification);
		
		Messenger.AddListener("ShowWaitingForTransaction", OnShowWaitingForTransaction);
	}
	
	void OnDisable() {
		Messenger.RemoveListener<int, int, int>("OpenConfirmation", OnOpenConfirmation);
		Messenger.RemoveListener("CloseConfirmation", OnCloseConfirmation);
		Messenger.RemoveListener<int>("BuyDiamond", OnBuyDiamond);
		Messenger.RemoveListener("ConvertDiamond", OnConvertDiamond);
		Messenger.RemoveListener<bool>("ShowInAppNotification", OnShowInAppNotification);
		Messenger.RemoveListener("HideInAppNotification", OnHideInAppNotification);
		Messenger.RemoveListener("ShowWaitingForTransaction", OnShowWaitingForTransaction);
	}
	
	private void InitiatePremium() {
		// Index i holds item i+1. The three packs cost 0.99, 1.99 and 3.99 for 10, 25 and 60
		// diamonds. Item 4 costs nothing, and its 5000 is the number of coins one diamond converts
		// to.
		premiumPrice = new float[4];
		premiumPrice[0] = 0.99f;
		premiumPrice[1] = 1.99f;
		premiumPrice[2] = 3.99f;
		premiumPrice[3] = 0f;
		
		premiumDiamondsValue = new int[4];
		premiumDiamondsValue[0] = 10;
		premiumDiamondsValue[1] = 25;
		premiumDiamondsValue[2] = 60;
		premiumDiamondsValue[3] = 5000;
	}
	
	private void UpdateYouHave() {
		yourCoinsLabel.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().gold.ToString();
		yourCoinsLabel.GetComponent<tk2dTextMesh>().Commit();
		
		yourDiamondsLabel.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().cash.ToString();
		yourDiamondsLabel.GetComponent<tk2dTextMesh>().Commit();
		
		// Saving here means every balance change is stored as soon as it is shown.
		gameData.GetComponent<GameData>().SaveInventory();
	}
	
	/*
	 * MESSENGER
	 */
	
	void OnOpenConfirmation(int num, int lvl, int type) {
	}
	
	void OnCloseConfirmation() {
	}
	
	void OnBuyDiamond(int transNum) {
		Debug.Log(transNum);
		// transNum is 1-based, so BuyDiamond with 3 adds 3.99 to debt and 60 to cash. OpenDebt
		// then shows the running total.
		gameData.GetComponent<GameData>().debt += premiumPrice[transNum-1];
		gameData.GetComponent<GameData>().cash += premiumDiamondsValue[transNum-1];
		
		UpdateYouHave();
		Messenger.Broadcast("OpenDebt", gameData.GetComponent<GameData>().debt);
		
		Messenger.Broadcast("AnalyticsInAppPurchase", transNum);
	}
	
	void OnConvertDiamond() {
		// One diamond becomes premiumDiamondsValue[3] coins, so 3 diamonds and 100 coins become 2
		// diamonds and 5100 coins.
		gameData.GetComponent<GameData>().cash--;
		gameData.GetComponent<GameData>().gold += premiumDiamondsValue[3];
		
		UpdateYouHave();
		Messenger.Broadcast("AnalyticsInAppPurchase", 4);
	}
	
	void OnShowInAppNotification(bool success) {
		Debug.Log("Showing In App Notification");
		notification.SetActive(true);
		// The waiting panel is hidden here, so any result message ends the wait, whether it
		// succeeded or failed.
		waitingForTransaction.SetActive(false);
		if (success) {
			notificationText.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("purchaseSuccess").Replace("\\n", "\n");
		} else {
			notificationText.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("purchaseFail").Replace("\\n", "\n");
		}
		notificationText.GetComponent<tk2dTextMesh>().Commit();
	}
	
	void OnHideInAppNotification() {
		notification.SetActive(false);
	}
	
	void OnShowWaitingForTransaction() {
		waitingForTransaction.SetActive(true);
	}
	
}
