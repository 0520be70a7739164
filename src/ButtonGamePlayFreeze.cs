/*
 * Clicking broadcasts GlobalSlow with the arguments -50 and 1.
 */
using UnityEngine;

public class ButtonGamePlayFreeze : MonoBehaviour {

	void OnClick()
	{
		Messenger.Broadcast<float, float>("GlobalSlow", -50f, 1f);
	}
}
