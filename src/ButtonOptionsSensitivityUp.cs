/*
 * Raises the shared GameData sensitivity by one per click, never above 3, and writes the value on
 * a label. The matching down button keeps the lower bound of 1.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ButtonOptionsSensitivityUp : MonoBehaviour {
	
	public GameObject gameData;
	
	public GameObject label;
	
	void Awake() {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}
	
	// Use this for initialization
	void Start () {
		CheckValue();
	}
	
	void OnClick() {
		// From 1, two clicks reach 3. After that, clicks only redraw the label.
		if (gameData.GetComponent<GameData>().sensitivity < 3f) {
			gameData.GetComponent<GameData>().sensitivity++;	
		}
		
		CheckValue();
	}
	
	
	private void CheckValue() {
		label.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().sensitivity.ToString();
		label.GetComponent<tk2dTextMesh>().Commit();
	}
}
