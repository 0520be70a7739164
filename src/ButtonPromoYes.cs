/*
 * Broadcasts the "PromoClickYes" message through Messenger whenever OnClick runs.
 */
using UnityEngine;

public class ButtonPromoYes : MonoBehaviour {

	void OnClick()
	{
		Messenger.Broadcast ("PromoClickYes");
	}
}
