/*
 * Fills in and shows the shop's confirmation panel when an OpenConfirmation message arrives, and
 * hides it again on CloseConfirmation. The item type picks weapon or upgrade art. The level picks
 * whether the price is paid in coins or diamonds. Price tables and player balances are read from
 * the ShopSelectionController on root. Comparing the balance with the price colours the player's
 * amount and swaps the Yes button for a premium button when the item is unaffordable; the purchase
 * message itself is sent by ButtonShopConfirmationYes.
 */
using UnityEngine;

public class ShopConfirmationController : MonoBehaviour {

	public GameObject root;
	public GameObject spriteWeapon;
	public GameObject spriteUpgrade;
	public GameObject spriteLevel;
	public GameObject labelPrice;
	public GameObject labelYour;
	public GameObject currency1;
	public GameObject currency2;
	public GameObject buttonYes;
	public GameObject buttonPrem;
	public GameObject labelPremium;
	public tk2dSpriteCollectionData spriteCollectionWeapon;
	public tk2dSpriteCollectionData spriteCollectionUpgrade;
	public tk2dSpriteCollectionData spriteCollectionLevel;
	public tk2dSpriteCollectionData spriteCollectionCurrency1;
	public tk2dSpriteCollectionData spriteCollectionCurrency2;
	/// <summary>
	/// These are copies of the last OpenConfirmation arguments; the Yes button keeps its own copy
	/// from the same message rather than reading these.
	/// </summary>
	public int itemNum;
	public int itemLevel;
	public int itemType;
	
	//local variables
	public GameObject shopConfimationObject;

	/// <summary>
	/// Hidden at start, so the panel stays closed until the first OpenConfirmation.
	/// </summary>
	void Start () {
		shopConfimationObject.SetActive(false);
	}

	void OnEnable()
	{
		// The listener signature must match the Broadcast<int, int, int> that sends
		// OpenConfirmation, or the message will not reach this handler.
		Messenger.AddListener<int, int, int>("OpenConfirmation", OnOpenConfirmation);
		Messenger.AddListener("CloseConfirmation", OnCloseConfirmation);
	}
	
	// Unsubscribe to events
	void OnDisable()
	{
		Messenger.RemoveListener<int, int, int>("OpenConfirmation", OnOpenConfirmation);
		Messenger.RemoveListener("CloseConfirmation", OnCloseConfirmation);
	}

	void OnOpenConfirmation (int num, int lvl, int type) {
		shopConfimationObject.SetActive(true);
		
		// A type other than 0, 1 or 2 matches no branch below, so the panel opens still showing
		// whatever the previous call left in it.
		itemNum = num;
		itemLevel = lvl;
		itemType = type;
		// Type 0 is a weapon with a 1-based num, so its price row is num - 1.
		if (type == 0) {
			spriteWeapon.SetActive(true);
			spriteUpgrade.SetActive(false);
			// Sprite names are built from the arguments; for example, num 3 and lvl 2 give
			// weapon3_2 and frame_upgrade_2.
			spriteWeapon.GetComponent<tk2dSprite>().spriteId = spriteWeapon.GetComponent<tk2dSprite>().GetSpriteIdByName("weapon"+num+"_"+ lvl);
			spriteLevel.GetComponent<tk2dSprite>().spriteId = spriteLevel.GetComponent<tk2dSprite>().GetSpriteIdByName("frame_upgrade_"+ lvl);
			// Weapon levels below 4 cost coins checked against playerGold; level 4 and above cost
			// diamonds checked against playerCash.
			if (lvl<4){
				currency1.GetComponent<tk2dSprite>().spriteId = currency1.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_coin");
				currency2.GetComponent<tk2dSprite>().spriteId = currency2.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_coin");
				labelPrice.GetComponent<tk2dTextMesh>().text = root.GetComponent<ShopSelectionController>().weaponPrice[num -1,lvl].ToString();
				labelPrice.GetComponent<tk2dTextMesh>().Commit();
				labelYour.GetComponent<tk2dTextMesh>().text = root.GetComponent<ShopSelectionController>().playerGold.ToString();
				labelYour.GetComponent<tk2dTextMesh>().Commit();
				// The comparison is strictly less-than, so a balance equal to the price counts as
				// affordable.
				if (root.GetComponent<ShopSelectionController>().playerGold < root.GetComponent<ShopSelectionController>().weaponPrice[num -1,lvl]){
					// Red marks the shortfall. Hiding Yes means the purchase cannot be confirmed
					// from this panel, and the premium button and need-more message are shown in
					// its place.
					labelYour.GetComponent<tk2dTextMesh>().color = new Color (1.0f,0.0f,0.0f,1.0f);
					labelYour.GetComponent<tk2dTextMesh>().Commit();					
					buttonYes.SetActive(false);
					buttonPrem.SetActive(true);
					labelPremium.SetActive(true);
					labelPremium.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("shopNeedMoreCoins").Replace ("\\n","\n");
					labelPremium.GetComponent<tk2dTextMesh>().Commit();
				}
				else{
					// The panel is reused between opens, so every button and label state must be
					// reset here, or a previous unaffordable item would leave Yes hidden.
					labelYour.GetComponent<tk2dTextMesh>().color = new Color (0.0f,1.0f,0.0f,1.0f);
					labelYour.GetComponent<tk2dTextMesh>().Commit();
					buttonYes.SetActive(true);
					buttonPrem.SetActive(false);
					labelPremium.SetActive(false);
				}
			}
			else{
				currency1.GetComponent<tk2dSprite>().spriteId = currency1.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_diamond");
				currency2.GetComponent<tk2dSprite>().spriteId = currency2.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_diamond");
				labelPrice.GetComponent<tk2dTextMesh>().text = root.GetComponent<ShopSelectionController>().weaponPremPrice[num -1,lvl].ToString();
				labelPrice.GetComponent<tk2dTextMesh>().Commit();
				labelYour.GetComponent<tk2dTextMesh>().text = root.GetComponent<ShopSelectionController>().playerCash.ToString();
				labelYour.GetComponent<tk2dTextMesh>().Commit();
				if (root.GetComponent<ShopSelectionController>().playerCash < root.GetComponent<ShopSelectionController>().weaponPremPrice[num -1,lvl]){
					labelYour.GetComponent<tk2dTextMesh>().color = new Color (1.0f,0.0f,0.0f,1.0f);
					labelYour.GetComponent<tk2dTextMesh>().Commit();
					buttonYes.SetActive(false);
					buttonPrem.SetActive(true);
					labelPremium.SetActive(true);
					labelPremium.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("shopNeedMoreDiamonds").Replace ("\\n","\n");
					labelPremium.GetComponent<tk2dTextMesh>().Commit();
				}
				else{
					labelYour.GetComponent<tk2dTextMesh>().color = new Color (0.0f,1.0f,0.0f,1.0f);
					labelYour.GetComponent<tk2dTextMesh>().Commit();
					buttonYes.SetActive(true);
					buttonPrem.SetActive(false);
					labelPremium.SetActive(false);
				}
			}
		}
		else if (type == 1) {
			spriteWeapon.SetActive(false);
			spriteUpgrade.SetActive(true);
			spriteUpgrade.GetComponent<tk2dSprite>().spriteId = spriteUpgrade.GetComponent<tk2dSprite>().GetSpriteIdByName("upgrade"+(num-4)+"_"+ lvl);
			// Upgrades switch to diamonds from level 3, one level earlier than weapons.
			if (lvl<3){
				spriteLevel.GetComponent<tk2dSprite>().spriteId = spriteLevel.GetComponent<tk2dSprite>().GetSpriteIdByName("frame_upgrade_"+ lvl);
				currency1.GetComponent<tk2dSprite>().spriteId = currency1.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_coin");
				currency2.GetComponent<tk2dSprite>().spriteId = currency2.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_coin");
				labelPrice.GetComponent<tk2dTextMesh>().text = root.GetComponent<ShopSelectionController>().upgradePrice[num-5,lvl].ToString();
				labelPrice.GetComponent<tk2dTextMesh>().Commit();
				labelYour.GetComponent<tk2dTextMesh>().text = root.GetComponent<ShopSelectionController>().playerGold.ToString();
				labelYour.GetComponent<tk2dTextMesh>().Commit();
				if (root.GetComponent<ShopSelectionController>().playerGold < root.GetComponent<ShopSelectionController>().upgradePrice[num-5,lvl]){
					labelYour.GetComponent<tk2dTextMesh>().color = new Color (1.0f,0.0f,0.0f,1.0f);
					labelYour.GetComponent<tk2dTextMesh>().Commit();
					buttonYes.SetActive(false);
					buttonPrem.SetActive(true);
					labelPremium.SetActive(true);
					labelPremium.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("shopNeedMoreCoins").Replace ("\\n","\n");
					labelPremium.GetComponent<tk2dTextMesh>().Commit();
				}
				else{
					labelYour.GetComponent<tk2dTextMesh>().color = new Color (0.0f,1.0f,0.0f,1.0f);
					labelYour.GetComponent<tk2dTextMesh>().Commit();
					buttonYes.SetActive(true);
					buttonPrem.SetActive(false);
					labelPremium.SetActive(false);
				}
			}
			else{
				// For diamond-priced levels the frame is always frame_upgrade_4, whatever the
				// actual level is.
				spriteLevel.GetComponent<tk2dSprite>().spriteId = spriteLevel.GetComponent<tk2dSprite>().GetSpriteIdByName("frame_upgrade_4");
				currency1.GetComponent<tk2dSprite>().spriteId = currency1.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_diamond");
				currency2.GetComponent<tk2dSprite>().spriteId = currency2.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_diamond");
				labelPrice.GetComponent<tk2dTextMesh>().text = root.GetComponent<ShopSelectionController>().upgradePremPrice[num-5,lvl].ToString();
				labelPrice.GetComponent<tk2dTextMesh>().Commit();
				labelYour.GetComponent<tk2dTextMesh>().text = root.GetComponent<ShopSelectionController>().playerCash.ToString();
				labelYour.GetComponent<tk2dTextMesh>().Commit();
				if (root.GetComponent<ShopSelectionController>().playerCash < root.GetComponent<ShopSelectionController>().upgradePremPrice[num-5,lvl]){
					labelYour.GetComponent<tk2dTextMesh>().color = new Color (1.0f,0.0f,0.0f,1.0f);
					labelYour.GetComponent<tk2dTextMesh>().Commit();
					buttonYes.SetActive(false);
					buttonPrem.SetActive(true);
					labelPremium.SetActive(true);
					labelPremium.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("shopNeedMoreDiamonds").Replace ("\\n","\n");
					labelPremium.GetComponent<tk2dTextMesh>().Commit();
				}
				else{
					labelYour.GetComponent<tk2dTextMesh>().color = new Color (0.0f,1.0f,0.0f,1.0f);
					labelYour.GetComponent<tk2dTextMesh>().Commit();
					buttonYes.SetActive(true);
					buttonPrem.SetActive(false);
					labelPremium.SetActive(false);
				}
			}
		}
		else if (type == 2) {
			spriteWeapon.SetActive(false);
			spriteUpgrade.SetActive(true);
			spriteUpgrade.GetComponent<tk2dSprite>().spriteId = spriteUpgrade.GetComponent<tk2dSprite>().GetSpriteIdByName("upgrade"+(num-4)+"_"+ lvl);
			spriteLevel.GetComponent<tk2dSprite>().spriteId = spriteLevel.GetComponent<tk2dSprite>().GetSpriteIdByName("frame_upgrade_4");
			currency1.GetComponent<tk2dSprite>().spriteId = currency1.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_diamond");
			currency2.GetComponent<tk2dSprite>().spriteId = currency2.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_diamond");
			labelPrice.GetComponent<tk2dTextMesh>().text = root.GetComponent<ShopSelectionController>().upgradePremPrice[num-5,lvl].ToString();
			labelPrice.GetComponent<tk2dTextMesh>().Commit();
			labelYour.GetComponent<tk2dTextMesh>().text = root.GetComponent<ShopSelectionController>().playerCash.ToString();
			labelYour.GetComponent<tk2dTextMesh>().Commit();
			if (root.GetComponent<ShopSelectionController>().playerCash < root.GetComponent<ShopSelectionController>().upgradePremPrice[num-5,lvl]){
				labelYour.GetComponent<tk2dTextMesh>().color = new Color (1.0f,0.0f,0.0f,1.0f);
				labelYour.GetComponent<tk2dTextMesh>().Commit();
				buttonYes.SetActive(false);
				buttonPrem.SetActive(true);
				labelPremium.SetActive(true);
				labelPremium.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("shopNeedMoreDiamonds").Replace ("\\n","\n");
				labelPremium.GetComponent<tk2dTextMesh>().Commit();
			}
			else{
				labelYour.GetComponent<tk2dTextMesh>().color = new Color (0.0f,1.0f,0.0f,1.0f);
				labelYour.GetComponent<tk2dTextMesh>().Commit();
				buttonYes.SetActive(true);
				buttonPrem.SetActive(false);
				labelPremium.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Only the panel is hidden; the stored item fields keep their values until the next open.
	/// </summary>
	void OnCloseConfirmation(){
		shopConfimationObject.SetActive(false);
	}
}
