/*
 * Clicking broadcasts ResumeGame, with no arguments, to its subscribers.
 */
using UnityEngine;

public class ButtonGamePlayResume : MonoBehaviour {

	public GameObject pauseScreen;

	void OnClick()
	{
		Messenger.Broadcast("ResumeGame");
	}
}
