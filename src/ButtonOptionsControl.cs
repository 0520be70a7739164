/*
 * Options button that flips the shared GameData controlType between 0 (tilt) and 1 (tap), then
 * redraws the sprite and localized label. Awake finds the "Game Data" tagged object. Start and
 * each click read the stored value, so a saved setting shows correctly when the scene opens.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ButtonOptionsControl : MonoBehaviour {
	
	public GameObject gameData;
	
	public GameObject buttonSprite;
	public tk2dSpriteCollectionData spriteCollection;
	
	public GameObject label;
	
	void Awake() {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}
	
	// Use this for initialization
	void Start () {
		CheckSprite();
	}
	
	void OnClick() {
		// Values other than 0 or 1 are not changed, and the button keeps whatever look it already
		// had.
		if (gameData.GetComponent<GameData>().controlType == 0) {
			gameData.GetComponent<GameData>().controlType = 1;
		} else if (gameData.GetComponent<GameData>().controlType == 1) {
			gameData.GetComponent<GameData>().controlType = 0;	
		}
		CheckSprite();
	}
	
	
	private void CheckSprite() {
		if (gameData.GetComponent<GameData>().controlType == 0) {
			buttonSprite.GetComponent<tk2dSprite>().spriteId = buttonSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("button_tilt");
			label.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("optionsTilt");
			label.GetComponent<tk2dTextMesh>().Commit(); 
		} else if (gameData.GetComponent<GameData>().controlType == 1) {
			buttonSprite.GetComponent<tk2dSprite>().spriteId = buttonSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("button_tap");
			label.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("optionsTap");
			label.GetComponent<tk2dTextMesh>().Commit(); 
		}
	}
}
