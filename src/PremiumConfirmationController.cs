/*
 * Modal shown when OpenConfirmation arrives. It stores the item number for the Yes button, then
 * fills the icon, description and diamond count, and it hides itself on CloseConfirmation.
 * Description and cash are read through the PremiumShopController on root and that controller's
 * gameData, so its Awake must already have run. Start hides the window, so it begins closed.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class PremiumConfirmationController : MonoBehaviour {
	
	public GameObject root;
	
	public GameObject spriteIcon;
	public tk2dSpriteCollectionData spriteCollection;
	public GameObject premiumDescText;
	public GameObject yourDiamonds;
	public GameObject buttonYes;
	
	
	public int transactionNum;
	
	public GameObject premiumComfirmationObject;
	
	// Use this for initialization
	void Start () {
		premiumComfirmationObject.SetActive(false);
	}
	
	void OnEnable () {
		Messenger.AddListener<int, int, int>("OpenConfirmation", OnOpenConfirmation);
		Messenger.AddListener("CloseConfirmation", OnCloseConfirmation);
	}
	
	void OnDisable() {
		Messenger.RemoveListener<int, int, int>("OpenConfirmation", OnOpenConfirmation);
		Messenger.RemoveListener("CloseConfirmation", OnCloseConfirmation);
	}
	
	void OnOpenConfirmation(int num, int lvl, int type) {
		premiumComfirmationObject.SetActive(true);
		
		// ButtonPremiumConfirmationYes reads this field on click, so it is set before anything
		// else in the window.
		transactionNum = num;
		
		spriteIcon.GetComponent<tk2dSprite>().spriteId = spriteIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_premium_"+num);
		// Item numbers start at 1, so item 1 uses premiumDesc[0] and icon_premium_1.
		premiumDescText.GetComponent<tk2dTextMesh>().text = root.GetComponent<PremiumShopController>().gameData.GetComponent<NameData>().premiumDesc[num-1];
		premiumDescText.GetComponent<tk2dTextMesh>().Commit();
		
		// For item 4 (diamond to coins), Yes is hidden when the player has no diamond. That keeps
		// this dialog from starting a conversion at zero cash. The packs always show Yes.
		if (num < 4) {
			buttonYes.SetActive(true);
		} else {
			if (root.GetComponent<PremiumShopController>().gameData.GetComponent<GameData>().cash < 1) {
				buttonYes.SetActive(false);
			} else {
				buttonYes.SetActive(true);
			}
		}
		
		// The diamond count is refreshed on every open, so it reflects any purchase made since the
		// last one.
		yourDiamonds.GetComponent<tk2dTextMesh>().text = root.GetComponent<PremiumShopController>().gameData.GetComponent<GameData>().cash.ToString();
		yourDiamonds.GetComponent<tk2dTextMesh>().Commit();
	}
	
	void OnCloseConfirmation() {
		premiumComfirmationObject.SetActive(false);
	}
}
