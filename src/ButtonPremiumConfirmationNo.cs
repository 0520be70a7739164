/*
 * Broadcasts the "CloseConfirmation" message through Messenger whenever OnClick runs.
 */
using UnityEngine;

public class ButtonPremiumConfirmationNo : MonoBehaviour {

	void OnClick()
	{
		Messenger.Broadcast ("CloseConfirmation");
	}
}
