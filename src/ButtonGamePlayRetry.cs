/*
 * Clicking resets Time.timeScale to 1 before reloading RBRLoadout, so the next scene does not
 * start at a paused or slowed time scale.
 */
using UnityEngine;

public class ButtonGamePlayRetry : MonoBehaviour {

	public GameObject gameData;

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}
	
	void OnClick()
	{
		Time.timeScale = 1f;
		Application.LoadLevel("RBRLoadout");
	}
}
