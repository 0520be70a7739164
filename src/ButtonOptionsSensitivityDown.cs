/*
 * Lowers the shared GameData sensitivity by one per click, never below 1, and writes the value on
 * a label. The matching up button keeps the upper bound of 3.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ButtonOptionsSensitivityDown : MonoBehaviour {
	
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
		// From 3, two clicks reach 1. After that, clicks only redraw the label.
		if (gameData.GetComponent<GameData>().sensitivity > 1f) {
			gameData.GetComponent<GameData>().sensitivity--;	
		}
		CheckValue();
	}
	
	
	private void CheckValue() {
		label.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().sensitivity.ToString();
		label.GetComponent<tk2dTextMesh>().Commit();
	}
}
