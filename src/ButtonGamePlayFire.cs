/*
 * Manual fire button, shown only when GameData.controlType is 2. Pressing it broadcasts ManualFire
 * true and releasing it broadcasts ManualFire false, so listeners receive both the start and the
 * end of the press.
 */
using UnityEngine;

public class ButtonGamePlayFire : MonoBehaviour {

	public GameObject gameData;
	public GameObject objPlayer;

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
	}

	// Use this for initialization
	void Start () 
	{
		gameObject.SetActive(false);
		if(gameData.GetComponent<GameData>().controlType == 2)
		{
			gameObject.SetActive(true);
		}
	}

	void OnPress(bool pressed)
	{
		if(pressed)
		{
			Messenger.Broadcast<bool>("ManualFire", true);
		}
		else
		{
			Messenger.Broadcast<bool>("ManualFire", false);
		}
	}

}
