using UnityEngine;

/// <summary>
/// Buys the diamond packs 1 to 3 from the store. A paid pack is announced with BuyDiamond, and
/// every attempt ends with ShowInAppNotification telling whether it was paid.
/// </summary>
public class InAppManager : SingletonMonoBehaviour<InAppManager> {

	public void TryPurchaseExtras(int transactionNum) {
		bool paid = Store.Purchase("diamonds" + transactionNum);
		if (paid) {
			Messenger.Broadcast<int>("BuyDiamond", transactionNum);
		}
		Messenger.Broadcast<bool>("ShowInAppNotification", paid);
	}
}
