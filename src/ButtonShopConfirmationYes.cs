/*
 * Stores the item number, level and type from each OpenConfirmation message; a click then
 * broadcasts PurchaseItem with them and closes the confirmation.
 */
using UnityEngine;

public class ButtonShopConfirmationYes : MonoBehaviour {

	public int itemNum;
	public int itemLevel;
	public int itemType;

	void Start () {
		Messenger.AddListener<int, int, int>("OpenConfirmation", OnOpenConfirmation);
	}

	void OnOpenConfirmation (int num, int lvl, int type) {
		itemNum = num;
		itemLevel = lvl;
		itemType = type;
	}

	void OnClick() {
		Messenger.Broadcast ("PurchaseItem", itemNum, itemLevel, itemType);
		Messenger.Broadcast ("CloseConfirmation");
	}
}
