/*
 * Builds the diary's power-up list. Awake counts this object's direct children, finds the scene
 * objects named powerUpOption1 to powerUpOptionN, and points each button's controller here, so
 * ButtonDiarySelection can reach names through this gameData. Start then hides every entry and
 * reveals groups of entries by GameData.progression.
 */
using UnityEngine;

public class DiaryPowerUpController : MonoBehaviour {

	public GameObject gameData;
	public GameObject[] powerUpSelections;
	public int progression;
	public int totalItem;

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");
		
		totalItem = 0;
		foreach (Transform child in transform)
		{
			totalItem++;
		}
		powerUpSelections = new GameObject[totalItem];
		
		for(int i=0; i<totalItem; i++)
		{
			// GameObject.Find sees only active objects, so this lookup has to happen before
			// CheckEntries deactivates the options in Start.
			powerUpSelections[i] = GameObject.Find("powerUpOption" + (i+1));
			powerUpSelections[i].GetComponent<ButtonDiarySelection>().controller = this.gameObject;
		}
	}//End Awake
	
	// Use this for initialization
	void Start () {
		progression = gameData.GetComponent<GameData>().progression;

		CheckEntries();
	}//End Start

	void CheckEntries()
	{
		for(int i=0; i<totalItem; i++)
		{
			powerUpSelections[i].SetActive(false);
		}

		// Unlocks tiers by fixed index: progression 3 shows entries 0 to 4, 10 adds 5 to 7, 20
		// adds 8 to 10, and 45 adds 11 to 13. Progression 12, for example, shows eight entries.
		if(progression >= 3)
		{
			powerUpSelections[0].SetActive(true);
			powerUpSelections[1].SetActive(true);
			powerUpSelections[2].SetActive(true);
			powerUpSelections[3].SetActive(true);
			powerUpSelections[4].SetActive(true);
		}

		if(progression >= 10)
		{
			powerUpSelections[5].SetActive(true);
			powerUpSelections[6].SetActive(true);
			powerUpSelections[7].SetActive(true);
		}

		if(progression >= 20)
		{
			powerUpSelections[8].SetActive(true);
			powerUpSelections[9].SetActive(true);
			powerUpSelections[10].SetActive(true);
		}

		if(progression >= 45)
		{
			powerUpSelections[11].SetActive(true);
			powerUpSelections[12].SetActive(true);
			powerUpSelections[13].SetActive(true);
		}
	}
}//End
