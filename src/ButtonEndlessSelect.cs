using UnityEngine;

/// <summary>
/// An endless-mode chapter on the endless select screen. EndlessController sets its root and whether
/// it is unlocked; a click on an unlocked one starts an endless run of its chapter (its place among
/// the root's buttons, plus one) at level 3, stage 1, as HighwayController does, so none of the first
/// stages' rules apply.
/// </summary>
public class ButtonEndlessSelect : MonoBehaviour {

	public GameObject root;
	public bool isUnlocked;

	void OnClick() {
		if (isUnlocked) {
			GameData gameData = root.GetComponent<EndlessController>().gameData.GetComponent<GameData>();
			gameData.isEndless = true;
			gameData.chapter = System.Array.IndexOf(root.GetComponent<EndlessController>().buttonSelection, gameObject) + 1;
			gameData.level = 3;
			gameData.stage = 1;
			Application.LoadLevel("RBRLoadout");
		}
	}
}
