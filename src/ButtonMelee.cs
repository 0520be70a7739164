using UnityEngine;
using System.Collections;

public class ButtonMelee : MonoBehaviour 
{
	public GameObject gameData;

	void Awake () {
		this.gameData = GameObject.FindGameObjectWithTag("Game Data");
	}

	void OnPress(bool isPressed) {
		// NGUI sends OnPress on press and on release; only the press performs the melee.
		if (!isPressed) return;
		Messenger.Broadcast("PerformMelee");

		// For control type 1, movement is locked on press so the tap is not read as a move.
		if (this.gameData.GetComponent<GameData>().controlType == 1) {
			Messenger.Broadcast("SwitchAllowMovement", false);
			StartCoroutine(HardAllow(0.5f)); // Hard Allow after 0.5 second
		}
	}

	/// <summary>
	/// Release unlocks movement, and HardAllow unlocks it anyway if no click arrives.
	/// </summary>
	void OnClick () {
		Messenger.Broadcast("SwitchAllowMovement", true);
	}

	IEnumerator HardAllow (float delay) {
		yield return new WaitForSeconds(delay);
		Messenger.Broadcast("SwitchAllowMovement", true);
	}
}
