/*
 * Clicking resets the time scale and stores the current scene's build index in
 * GameData.previousScene. It then keeps GameData across the load and opens RBRChapterSelect, whose
 * Start reads previousScene.
 */
using UnityEngine;

public class ButtonGamePlayReturn : MonoBehaviour {

	public GameObject gameData;

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}
	
	void OnClick()
	{
		Time.timeScale = 1f;
		gameData.GetComponent<GameData>().previousScene = Application.loadedLevel;
		DontDestroyOnLoad(gameData);
		Application.LoadLevel("RBRChapterSelect");
	}
}
