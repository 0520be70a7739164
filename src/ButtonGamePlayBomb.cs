/*
 * Clicking broadcasts GlobalDamage with the value -100 to its subscribers.
 */
using UnityEngine;

public class ButtonGamePlayBomb : MonoBehaviour {

	void OnClick()
	{
		Messenger.Broadcast<float>("GlobalDamage", -100f);
	}
}
