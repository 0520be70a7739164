/*
 * Broadcasts the "CloseDebt" message through Messenger when OnClick runs.
 */
using UnityEngine;

public class ButtonDebtYes : MonoBehaviour
{

	void OnClick()
	{
		Messenger.Broadcast ("CloseDebt");
	}
}
