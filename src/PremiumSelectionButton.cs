/*
 * One item tile in the premium shop. PremiumShopController sets controller in its Start and then
 * broadcasts UpdatePremiumInfo, which fills in the name and, for items 1 to 3, the price. A click
 * sends OpenConfirmation with the item number.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class PremiumSelectionButton : MonoBehaviour {
	
	public GameObject controller;
	
	public GameObject iconSprite;
	public tk2dSpriteCollectionData spriteCollection;
	public GameObject nameLabel;
	public GameObject priceLabel;
	
	public int itemNum;
	
	void Awake() {
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	void OnEnable() {
		Messenger.AddListener("UpdatePremiumInfo", OnUpdatePremiumInfo);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("UpdatePremiumInfo", OnUpdatePremiumInfo);
	}
	
	void OnUpdatePremiumInfo() {
		nameLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("premName"+itemNum);
		nameLabel.GetComponent<tk2dTextMesh>().Commit();
		
		if (itemNum < 4) {
			// Items are 1-based, so item 2 shows "$" plus premiumPrice[1], which is 1.99. Item 4
			// has no price, so its label is hidden.
			priceLabel.GetComponent<tk2dTextMesh>().text = "$"+controller.GetComponent<PremiumShopController>().premiumPrice[itemNum-1].ToString();
			priceLabel.GetComponent<tk2dTextMesh>().Commit();
		} else {
			priceLabel.SetActive(false);
		}
	}
	
	void OnClick() {
		Messenger.Broadcast("OpenConfirmation", itemNum, 0, 0);
	}
}
