/*
 * Clicking broadcasts SelectWeapon with this button's 1-based weaponNum, which LoadoutController
 * handles.
 */
using UnityEngine;

public class ButtonLoadoutSelectWeapon : MonoBehaviour {
	public GameObject root;
	public int weaponNum;
		
	void OnClick() {
		Messenger.Broadcast<int>("SelectWeapon", weaponNum);
	}
}
