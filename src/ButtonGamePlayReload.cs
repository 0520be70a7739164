/*
 * Reload button, active only when GameData.controlType is 2. Start hides it first, so every other
 * control type leaves it off. Clicking broadcasts ReloadWeapon.
 */
using UnityEngine;

public class ButtonGamePlayReload : MonoBehaviour {

	public GameObject gameData;

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}

	void Start () 
	{
		gameObject.SetActive(false);
		if(gameData.GetComponent<GameData>().controlType == 2)
		{
			gameObject.SetActive(true);
		}
	}

	void OnClick()
	{
		Messenger.Broadcast("ReloadWeapon");
	}
}
