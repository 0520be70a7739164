/*
 * Binds the options checkboxes to GameData. Start checks only the checkbox whose index equals
 * controlType. OnControl1 to OnControl5 set controlType to 0 to 4, and OnReverse copies its
 * checkbox state into reverse.
 */
using UnityEngine;

public class ControlTypeController : MonoBehaviour {

	public GameObject gameData;
	public GameObject[] controlTypes;
	
	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}//End Awake
	
	// Use this for initialization
	void Start () {
		// Every toggle is set here, one per control type the handlers below can select.
		for(int i=0; i<controlTypes.Length; i++)
		{
			controlTypes[i].GetComponent<UICheckbox>().Set(false);

			// A controlType outside the array's range leaves every checkbox unchecked.
			if(i == gameData.GetComponent<GameData>().controlType)
			{
				controlTypes[i].GetComponent<UICheckbox>().Set(true);
			}
		}
	}//End Start

	void SelectControl(int num)
	{
		gameData.GetComponent<GameData>().controlType = num;
	}

	void OnControl1(bool selected)
	{
		// Only a toggle turning on writes a value; a toggle turning off leaves controlType
		// unchanged.
		if(selected)
		{
			SelectControl(0);
		}
	}

	void OnControl2(bool selected)
	{
		if(selected)
		{
			SelectControl(1);
		}
	}

	void OnControl3(bool selected)
	{
		if(selected)
		{
			SelectControl(2);
		}
	}

	void OnControl4(bool selected)
	{
		if(selected)
		{
			SelectControl(3);
		}
	}

	void OnControl5(bool selected)
	{
		if(selected)
		{
			SelectControl(4);
		}
	}

	void OnReverse(bool selected)
	{
		if(selected)
		{
			gameData.GetComponent<GameData>().reverse = true;
		}
		else
		{
			gameData.GetComponent<GameData>().reverse = false;
		}
	}
}//End
