/*
 * Clicking broadcasts CloseLoadoutWarning, which LoadoutWarningController handles by hiding its
 * panel.
 */
using UnityEngine;

public class ButtonCloseLoadoutWarning : MonoBehaviour {
		
	void OnClick() {
		Messenger.Broadcast("CloseLoadoutWarning");
	}
}
