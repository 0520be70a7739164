/*
 * Broadcasts the "PromoClickNo" message through Messenger whenever OnClick runs.
 */
using UnityEngine;

public class ButtonPromoNo : MonoBehaviour {

	void OnClick()
	{
		Messenger.Broadcast ("PromoClickNo");
	}
}
