/*
 * Shows a tutorial panel when the player first fires on stage 1-1-1 or 1-1-2, pausing the game and
 * filling the label with the matching hardcoded text; a ResumeGame message hides the panel again.
 * Start hides the panel and builds the text array, so ShowTutorial relies on Start having run.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour 
{
	public GameObject gameData;
	public GameObject objTutorial;
	public GameObject[] spriteTutorials;
	public GameObject labelTutorial;
	
	public int tutorialNum;
	
	public string[] tutorialTexts;
	
	//--------------------------------------------------------------------------------------------------------------
	void Awake () 
	{
		gameData = GameObject.FindGameObjectWithTag ("Game Data");
	}
	
	//--------------------------------------------------------------------------------------------------------------
	// Use this for initialization
	void Start () 
	{
		objTutorial.SetActive (false);
		InitializeTutorialText();
	}
	
	void OnEnable ()
	{
		Messenger.AddListener ("PlayerStartFire", OnPlayerStartFire);
		Messenger.AddListener ("ResumeGame", OnResumeGame);
	}
	
	void OnDisable ()
	{
		Messenger.RemoveListener ("PlayerStartFire", OnPlayerStartFire);
		Messenger.RemoveListener ("ResumeGame", OnResumeGame);
	}
	
	void OnPlayerStartFire ()
	{
		ShowTutorial();
	}
	
	void ShowTutorial ()
	{
		// On any other stage tutorialNum is left unchanged, so the panel shows only if it already
		// holds a value above zero.
		if (gameData.GetComponent<GameData>().chapter == 1 && gameData.GetComponent<GameData>().level == 1 && gameData.GetComponent<GameData>().stage == 1) {
			tutorialNum = 1;
		} else if (gameData.GetComponent<GameData>().chapter == 1 && gameData.GetComponent<GameData>().level == 1 && gameData.GetComponent<GameData>().stage == 2) {
			tutorialNum = 2;
		}
		
		if (tutorialNum > 0) 
		{
			Messenger.Broadcast<bool>("PauseGame", false);
			
			objTutorial.SetActive (true);
			// Children and grandchildren are all re-enabled first, so pieces hidden in an earlier
			// showing come back. Then every spriteTutorials entry except index tutorialNum-1 is
			// turned off.
			foreach (Transform tutorialSprite in objTutorial.transform) {
				tutorialSprite.gameObject.SetActive (true);
				foreach (Transform sprite in tutorialSprite.transform) {
					sprite.gameObject.SetActive (true);
				}
			}
			
			for (int j = 0; j < spriteTutorials.Length; j++) {
				if (j != (tutorialNum-1)) {
					spriteTutorials[j].SetActive(false);	
				}
			}
			
			// tutorialNum 1 or 2 picks text 0 or 1; the array has only these two entries.
			labelTutorial.GetComponent<tk2dTextMesh>().text = tutorialTexts[tutorialNum-1];
			labelTutorial.GetComponent<tk2dTextMesh>().Commit();
		}
	}
	
	void InitializeTutorialText ()
	{
		tutorialTexts = new string[2];
		tutorialTexts[0] = "Tilt or Tap your device\nto control Sis.\n\nBaby will shoot\nAutomatically.";
		tutorialTexts[1] = "You can now use\nMelee Attack\nto slash the zombies!\n\nUsing Melee Attack will\nprevent you from using it\nagain for a short time.";
	}
	
	void OnResumeGame ()
	{
		objTutorial.SetActive (false);
	}
}
