/*
 * Broadcasts "HideInAppNotification" through Messenger when OnClick runs, with no payload.
 */
using UnityEngine;

public class ButtonInAppOkay : MonoBehaviour
{
	void OnClick()
	{
		Messenger.Broadcast ("HideInAppNotification");
	}
}
