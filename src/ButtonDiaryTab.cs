/*
 * Clicking broadcasts ChangeDiaryTab with this button's tabNumber.
 */
using UnityEngine;

public class ButtonDiaryTab : MonoBehaviour {

	public int tabNumber;

	void OnClick()
	{
		Messenger.Broadcast<int>("ChangeDiaryTab", tabNumber);
	}
}
