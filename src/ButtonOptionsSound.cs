/*
 * Toggles sound effects on the shared GameData and sets the AudioController "Sound" category
 * volume to 0 or 100 to match. Start and every click then pick the on or off sprite from the
 * stored flag.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ButtonOptionsSound : MonoBehaviour {
	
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
		if (gameData.GetComponent<GameData>().soundIsOn) {
			gameData.GetComponent<GameData>().soundIsOn = false;
			// Unlike the music button, no clip is started when sound is turned back on. Only the
			// category volume changes.
			AudioController.SetCategoryVolume("Sound", 0);
		} else {
			gameData.GetComponent<GameData>().soundIsOn = true;
			AudioController.SetCategoryVolume("Sound", 100);
		}
		
		CheckSprite();
	}
	
	
	private void CheckSprite() {
		if (gameData.GetComponent<GameData>().soundIsOn) {
			sprite.GetComponent<tk2dSprite>().spriteId = sprite.GetComponent<tk2dSprite>().GetSpriteIdByName("button_sound");
		} else {
			sprite.GetComponent<tk2dSprite>().spriteId = sprite.GetComponent<tk2dSprite>().GetSpriteIdByName("button_sound_off");
		}
	}
}
