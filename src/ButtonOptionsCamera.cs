/*
 * Options button that flips the shared GameData cameraType between 0 and 1, then shows the
 * matching sprite and localized label. Awake finds the object tagged "Game Data", so that object
 * must exist in the scene. Start and every click redraw from the stored value, so the button
 * always reflects the data rather than any state of its own.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ButtonOptionsCamera : MonoBehaviour {
	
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
		// Any value other than 0 or 1 is left as it is, and CheckSprite then leaves the sprite and
		// label untouched.
		if (gameData.GetComponent<GameData>().cameraType == 0) {
			gameData.GetComponent<GameData>().cameraType = 1;
		} else if (gameData.GetComponent<GameData>().cameraType == 1) {
			gameData.GetComponent<GameData>().cameraType = 0;	
		}
		
		CheckSprite();
	}
	
	
	private void CheckSprite() {
		if (gameData.GetComponent<GameData>().cameraType == 0) {
			buttonSprite.GetComponent<tk2dSprite>().spriteId = buttonSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("button_static");
			label.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("optionsStatic");
			// Commit follows each text change so that the tk2d mesh is rebuilt with the new text.
			label.GetComponent<tk2dTextMesh>().Commit(); 
		} else if (gameData.GetComponent<GameData>().cameraType == 1) {
			buttonSprite.GetComponent<tk2dSprite>().spriteId = buttonSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("button_dynamic");
			label.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("optionsDynamic");
			label.GetComponent<tk2dTextMesh>().Commit(); 
		}
	}
}
