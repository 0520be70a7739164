/*
 * Advances the stage counters in GameData and loads RBRLoadout. It runs either when the button is
 * clicked or when a ForceNextStage broadcast arrives.
 */
using UnityEngine;

public class ButtonGamePlayNext : MonoBehaviour {

	public GameObject gameData;

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}

	// The score screen broadcasts ForceNextStage after the very first stage, whose black layer stays up.
	void OnEnable()
	{
		Messenger.AddListener("ForceNextStage", OnClick);
	}

	void OnDisable()
	{
		Messenger.RemoveListener("ForceNextStage", OnClick);
	}

	void OnClick()
	{
		// Stages count 1 to 5 inside levels 1 to 3, inside chapters up to 3. For example, stage 5,
		// level 3, chapter 2 becomes stage 1, level 1, chapter 3. Once the chapter is 3, stage and
		// level still wrap to 1 but the chapter stays at 3.
		if(gameData.GetComponent<GameData>().stage < 5)
		{
			gameData.GetComponent<GameData>().stage++;
		}
		else
		{		
			gameData.GetComponent<GameData>().stage = 1;
			
			if(gameData.GetComponent<GameData>().level < 3)
			{
				gameData.GetComponent<GameData>().level++;
			}
			else
			{
				gameData.GetComponent<GameData>().level = 1;
				
				if(gameData.GetComponent<GameData>().chapter < 3)
				{
					gameData.GetComponent<GameData>().chapter++;
				}
			}
		}
		// Keeps the GameData object alive through the scene load, so RBRLoadout sees the new
		// counters.
		DontDestroyOnLoad(gameData);
		Application.LoadLevel("RBRLoadout");
	}
}
