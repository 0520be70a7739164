/*
 * Builds the diary's zombie list the same way, from objects named zombieOption1 to zombieOptionN.
 * Awake collects the options by name and sets each one's controller. Start hides them all, then
 * reveals each option whose progression threshold GameData has reached.
 */
using UnityEngine;

public class DiaryZombieController : MonoBehaviour {

	public GameObject gameData;
	public GameObject[] zombieSelections;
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
		zombieSelections = new GameObject[totalItem];

		for(int i=0; i<totalItem; i++)
		{
			// Must run while the options are still active, because GameObject.Find skips inactive
			// objects and CheckEntries hides them.
			zombieSelections[i] = GameObject.Find("zombieOption" + (i+1));
			zombieSelections[i].GetComponent<ButtonDiarySelection>().controller = this.gameObject;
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
			zombieSelections[i].SetActive(false);
		}

		// The thresholds never decrease with the index, so entries unlock in list order.
		// Progression 20, for example, shows entries 0 to 6. Reaching 30 adds entries 8 and 9
		// together, 45 adds 13 and 14, and 48 or more shows indices 0 to 18. Any non-negative
		// progression shows entry 0.
		if(progression >= 0)
		{
			zombieSelections[0].SetActive(true);
		}
		if(progression >= 2)
		{
			zombieSelections[1].SetActive(true);
		}
		if(progression >= 3)
		{
			zombieSelections[2].SetActive(true);
		}
		if(progression >= 5)
		{
			zombieSelections[3].SetActive(true);
		}
		if(progression >= 15)
		{
			zombieSelections[4].SetActive(true);
		}
		if(progression >= 17)
		{
			zombieSelections[5].SetActive(true);
		}
		if(progression >= 20)
		{
			zombieSelections[6].SetActive(true);
		}
		if(progression >= 24)
		{
			zombieSelections[7].SetActive(true);
		}
		if(progression >= 30)
		{
			zombieSelections[8].SetActive(true);
			zombieSelections[9].SetActive(true);
		}
		if(progression >= 31)
		{
			zombieSelections[10].SetActive(true);
		}
		if(progression >= 33)
		{
			zombieSelections[11].SetActive(true);
		}
		if(progression >= 37)
		{
			zombieSelections[12].SetActive(true);
		}
		if(progression >= 45)
		{
			zombieSelections[13].SetActive(true);
		}
		if(progression >= 45)
		{
			zombieSelections[14].SetActive(true);
		}
		if(progression >= 46)
		{
			zombieSelections[15].SetActive(true);
		}
		if(progression >= 47)
		{
			zombieSelections[16].SetActive(true);
		}
		if(progression >= 48)
		{
			zombieSelections[17].SetActive(true);
			zombieSelections[18].SetActive(true);
		}
	}//End CheckEntries
}//End
