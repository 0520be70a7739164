/*
 * Toggles music on the shared GameData and sets the AudioController "Music" category volume to 0
 * or 100 to match, then swaps the button sprite. Start draws the sprite from the stored flag, so
 * the button matches the saved setting.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ButtonOptionsMusic : MonoBehaviour {
	
	public GameObject gameData;
	public GameObject sprite;
	public tk2dSpriteCollectionData spriteCollection;
	
	
	void Awake() {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}
	
	// Use this for initialization
	void Start () {
		CheckSprite();
	}
	
	void OnClick() {
		if (gameData.GetComponent<GameData>().musicIsOn) {
			gameData.GetComponent<GameData>().musicIsOn = false;
			AudioController.SetCategoryVolume("Music", 0);
		} else {
			gameData.GetComponent<GameData>().musicIsOn = true;
			AudioController.SetCategoryVolume("Music", 100);
			
			// A track is restarted in only two scenes: the main-menu track in RBROptions, and the
			// chapter's gameplay track in RBRLoading (chapter 2 gives Music_Gameplay_2). IsPlaying
			// keeps a running track from restarting.
			if (Application.loadedLevelName == "RBROptions" && !AudioController.IsPlaying("Music_MainMenu")) {
				AudioController.PlayMusic("Music_MainMenu");
			}
			if (Application.loadedLevelName == "RBRLoading" && !AudioController.IsPlaying("Music_Gameplay_"+gameData.GetComponent<GameData>().chapter)) {
				AudioController.PlayMusic("Music_Gameplay_"+gameData.GetComponent<GameData>().chapter);
			}
		}
		
		CheckSprite();
	}
	
	
	private void CheckSprite() {
		if (gameData.GetComponent<GameData>().musicIsOn) {
			sprite.GetComponent<tk2dSprite>().spriteId = sprite.GetComponent<tk2dSprite>().GetSpriteIdByName("button_music");
		} else {
			sprite.GetComponent<tk2dSprite>().spriteId = sprite.GetComponent<tk2dSprite>().GetSpriteIdByName("button_music_off");
		}
	}
}
