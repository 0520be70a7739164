/*
 * Clicking broadcasts PauseGame with true to its subscribers.
 */
using UnityEngine;

public class ButtonGamePlayPause : MonoBehaviour {

	public GameObject pauseScreen;

	void OnClick()
	{
		Messenger.Broadcast<bool>("PauseGame", true);
	}
}
