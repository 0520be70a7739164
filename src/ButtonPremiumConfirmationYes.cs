/*
 * Yes button of the premium dialog. It reads the item number the dialog stored, starts a store
 * purchase for items below 4 (showing the waiting panel first), or broadcasts ConvertDiamond for
 * item 4 and above. Either way, it then closes the dialog.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ButtonPremiumConfirmationYes : MonoBehaviour {
	
	public GameObject confirmationRoot;
	public int transactionNum;
	
	void OnClick() {
		transactionNum = confirmationRoot.GetComponent<PremiumConfirmationController>().transactionNum;
		
		if (transactionNum < 4) {
			Messenger.Broadcast("ShowWaitingForTransaction");
			SingletonMonoBehaviour<InAppManager>.Instance.TryPurchaseExtras(transactionNum);
		} else {
			Messenger.Broadcast("ConvertDiamond");
		}
		
		Messenger.Broadcast("CloseConfirmation");
	}
}
