/*
 * One entry button in the diary list. Clicking it broadcasts its entryType and entryNumber on
 * SelectDiaryEntry. Every enabled button, this one included, receives that broadcast and turns its
 * highlight on only when both values match its own. On UpdateSelectionNames it relabels itself
 * from the DiaryData name arrays, reached through the controller that the diary list controllers
 * assign in their Awake.
 */
using UnityEngine;

public class ButtonDiarySelection : MonoBehaviour {

	public GameObject controller;
	public GameObject label;
	public GameObject highlight;
	public int entryType;
	public int entryNumber;

	void Awake()
	{

	}
	void OnEnable()
	{
		Messenger.AddListener<int, int>("SelectDiaryEntry", OnSelectDiaryEntry);
		Messenger.AddListener("UpdateSelectionNames", OnUpdateSelectionNames);
	}

	void OnDisable()
	{
		Messenger.RemoveListener<int, int>("SelectDiaryEntry", OnSelectDiaryEntry);
		Messenger.RemoveListener("UpdateSelectionNames", OnUpdateSelectionNames);
	}

	void OnUpdateSelectionNames()
	{
		// Type 0 reads names through the controller's DiaryZombieController and type 1 through its
		// DiaryPowerUpController. entryNumber indexes the name array directly, and any other type
		// leaves the label unchanged.
		if(entryType == 0)
		{
			label.GetComponent<tk2dTextMesh>().text = controller.GetComponent<DiaryZombieController>().gameData.GetComponent<DiaryData>().zombieNames[entryNumber];
			label.GetComponent<tk2dTextMesh>().Commit();
		}
		else if(entryType == 1)
		{
			label.GetComponent<tk2dTextMesh>().text = controller.GetComponent<DiaryPowerUpController>().gameData.GetComponent<DiaryData>().powerUpNames[entryNumber];
			label.GetComponent<tk2dTextMesh>().Commit();
		}
	}

	void OnClick()
	{
		Messenger.Broadcast<int, int>("SelectDiaryEntry", entryType, entryNumber);
	}

	void OnSelectDiaryEntry(int type, int num)
	{
		if(type == entryType && num == entryNumber)
		{
			highlight.SetActive(true);
		}
		else
		{
			highlight.SetActive(false);
		}
	}
}
