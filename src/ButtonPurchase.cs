/*
 * Handles a click on a shop purchase button: it asks the selection's ShopSelectionButton for a
 * purchase confirmation when this level's padlock is hidden, and for a warning otherwise.
 */
using UnityEngine;

public class ButtonPurchase : MonoBehaviour {

	public GameObject selection;
	public int level;

	void OnClick () {
		UnityEngine.Debug.Log("OnClick ButtonPurchase");
		// spritesPadlock is indexed from zero, so level is 1-based and must be at least 1.
		if (!selection.GetComponent<ShopSelectionButton>().spritesPadlock[level -1].activeInHierarchy) {
			selection.GetComponent<ShopSelectionButton>().OpenConfirmation(level);
			UnityEngine.Debug.Log("OnClick ButtonPurchase = True");
		}
		else {
			selection.GetComponent<ShopSelectionButton>().OpenWarning(level);
			UnityEngine.Debug.Log("OnClick ButtonPurchase = False");
		}
	}
}
