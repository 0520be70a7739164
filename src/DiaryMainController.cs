/*
 * Runs the diary scene. Tab buttons broadcast ChangeDiaryTab, which swaps the cameras, frame
 * sprite, photos and labels between the zombie list, the power-up list and the records view. Entry
 * buttons broadcast SelectDiaryEntry, which sets the photo sprite and the description text from
 * DiaryData. The record values come from GameData and are written once in Start. Listeners are
 * added in OnEnable, which runs before Start, so the tab broadcast in Start is already received
 * here.
 */
using UnityEngine;

public class DiaryMainController : MonoBehaviour {

	public GameObject gameData;

	public GameObject cameraZombie;
	public GameObject cameraPowerUp;
	public GameObject diaryFrame; public tk2dSpriteCollectionData spriteCollectionFrame;
	public GameObject diaryZombiePhoto; public tk2dSpriteCollectionData spriteCollectionZombie;
	public GameObject diaryPowerUpPhoto; public tk2dSpriteCollectionData spriteCollectionPowerUp;
	public GameObject labelDesc;

	//records
	public GameObject recordLabel;
	public GameObject recordValue;
	public GameObject labelZombiesKilled;
	public GameObject labelPowerUpCollected;
	public GameObject labelEndlessRecord1;
	public GameObject labelEndlessRecord2;
	public GameObject labelEndlessRecord3;
	public GameObject labelHighwayRecord;

	public int diaryState;
	//0 - zombie
	//1 - powerup
	//2 - records

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}//End Awake
	
	// Use this for initialization
	void Start () {
		// Set to 1 rather than 2 because OnChangeDiaryTab ignores a tab equal to diaryState.
		// Starting from 1 lets the broadcast of 2 below actually apply the records layout.
		diaryState = 1;

		ShowRecords();

		Messenger.Broadcast<int>("ChangeDiaryTab", 2);
	}//End Start

	void FixedUpdate()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("RBRMainMenu");
		}

	}//End FixedUpdate

	void OnEnable()
	{
		Messenger.AddListener<int>("ChangeDiaryTab", OnChangeDiaryTab);
		Messenger.AddListener<int, int>("SelectDiaryEntry", OnSelectDiaryEntry);
	}

	void OnDisable()
	{
		Messenger.RemoveListener<int>("ChangeDiaryTab", OnChangeDiaryTab);
		Messenger.RemoveListener<int, int>("SelectDiaryEntry", OnSelectDiaryEntry);
	}

	void OnChangeDiaryTab(int state)
	{
		// Choosing the tab already shown does nothing, so the selected entry, its photo and its
		// text stay as they were.
		if(state != diaryState)
		{
			diaryState = state;
			switch(state)
			{
			case 0:
				cameraZombie.SetActive(true);
				cameraPowerUp.SetActive(false);
				diaryFrame.GetComponent<tk2dSprite>().spriteId = diaryFrame.GetComponent<tk2dSprite>().GetSpriteIdByName("diary_frame");
				diaryZombiePhoto.SetActive(true);
				diaryPowerUpPhoto.SetActive(false);
				labelDesc.SetActive(true);
				recordLabel.SetActive(false);
				recordValue.SetActive(false);

				// Opens the tab on entry 1. This controller sets the photo and text, each
				// ButtonDiarySelection sets its own highlight, and UpdateSelectionNames then fills
				// in the list labels.
				Messenger.Broadcast<int, int>("SelectDiaryEntry", 0, 1);
				Messenger.Broadcast("UpdateSelectionNames");
				break;

			case 1:
				// The power-up tab opens only from progression 3, the same threshold at which
				// DiaryPowerUpController reveals its first entries. Below it, the screen keeps the
				// layout it already had.
				if(gameData.GetComponent<GameData>().progression >= 3)
				{
					cameraZombie.SetActive(false);
					cameraPowerUp.SetActive(true);
					diaryFrame.GetComponent<tk2dSprite>().spriteId = diaryFrame.GetComponent<tk2dSprite>().GetSpriteIdByName("diary_frame");
					diaryZombiePhoto.SetActive(false);
					diaryPowerUpPhoto.SetActive(true);
					labelDesc.SetActive(true);
					recordLabel.SetActive(false);
					recordValue.SetActive(false);

					Messenger.Broadcast<int, int>("SelectDiaryEntry", 1, 1);
					Messenger.Broadcast("UpdateSelectionNames");
				}
				break;

			case 2:
				cameraZombie.SetActive(false);
				cameraPowerUp.SetActive(false);
				diaryFrame.GetComponent<tk2dSprite>().spriteId = diaryFrame.GetComponent<tk2dSprite>().GetSpriteIdByName("diary_frame_blank");
				diaryZombiePhoto.SetActive(false);
				diaryPowerUpPhoto.SetActive(false);
				labelDesc.SetActive(false);
				recordLabel.SetActive(true);
				recordValue.SetActive(true);
				break;
			}
		}
	}//End OnChangeDiaryTab

	void OnSelectDiaryEntry(int type, int num)
	{
		if(type == 0)
		{
			// Zombie photos follow the entry number directly; entry 4, for example, shows sprite
			// zombie_diary_4. The name and description are joined with a newline.
			diaryZombiePhoto.GetComponent<tk2dSprite>().spriteId = diaryZombiePhoto.GetComponent<tk2dSprite>().GetSpriteIdByName("zombie_diary_" + num);
			labelDesc.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<DiaryData>().zombieNames[num] + "\n" + gameData.GetComponent<DiaryData>().zombieDescs[num];
			labelDesc.GetComponent<tk2dTextMesh>().Commit();
		}
		else if(type == 1)
		{
			// Power-up entries map to sprite names by range. Entries 1 and 2 have their own
			// sprites, and each later group of three takes suffixes 1 to 3: entries 3 to 5 give
			// upgrade5_1 to upgrade5_3, 6 to 8 give upgrade6, 9 to 11 give upgrade7, and 12 to 14
			// give upgrade10. Entry 7, for example, gives upgrade6_2. From entry 15 up the photo
			// keeps its last sprite, but the text still updates.
			if(num == 1)
			{
				diaryPowerUpPhoto.GetComponent<tk2dSprite>().spriteId = diaryPowerUpPhoto.GetComponent<tk2dSprite>().GetSpriteIdByName("upgrade1_1");
			}
			else if(num == 2)
			{
				diaryPowerUpPhoto.GetComponent<tk2dSprite>().spriteId = diaryPowerUpPhoto.GetComponent<tk2dSprite>().GetSpriteIdByName("item_damage");
			}
			else if(num < 6)
			{
				diaryPowerUpPhoto.GetComponent<tk2dSprite>().spriteId = diaryPowerUpPhoto.GetComponent<tk2dSprite>().GetSpriteIdByName("upgrade5_" + (num-2));
			}
			else if(num < 9)
			{
				diaryPowerUpPhoto.GetComponent<tk2dSprite>().spriteId = diaryPowerUpPhoto.GetComponent<tk2dSprite>().GetSpriteIdByName("upgrade6_" + (num-5));
			}
			else if(num < 12)
			{
				diaryPowerUpPhoto.GetComponent<tk2dSprite>().spriteId = diaryPowerUpPhoto.GetComponent<tk2dSprite>().GetSpriteIdByName("upgrade7_" + (num-8));
			}
			else if(num < 15)
			{
				diaryPowerUpPhoto.GetComponent<tk2dSprite>().spriteId = diaryPowerUpPhoto.GetComponent<tk2dSprite>().GetSpriteIdByName("upgrade10_" + (num-11));
			}
			labelDesc.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<DiaryData>().powerUpNames[num] + "\n" + gameData.GetComponent<DiaryData>().powerUpDescs[num];
			labelDesc.GetComponent<tk2dTextMesh>().Commit();


		}
	}//End OnSelectDiaryEntry

	/// <summary>
	/// Fills the record labels once. Each tk2dTextMesh needs Commit after its text changes before
	/// the new text is shown.
	/// </summary>
	void ShowRecords()
	{
		labelZombiesKilled.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().zombiesKilled.ToString();
		labelZombiesKilled.GetComponent<tk2dTextMesh>().Commit();

		labelPowerUpCollected.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().powerUpCollected.ToString();
		labelPowerUpCollected.GetComponent<tk2dTextMesh>().Commit();

		// Endless distances are shown to one decimal place with an m suffix, so 12.34 appears as
		// 12.3m.
		labelEndlessRecord1.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().endlessRecord1.ToString("f1") + "m";
		labelEndlessRecord1.GetComponent<tk2dTextMesh>().Commit();
		labelEndlessRecord2.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().endlessRecord2.ToString("f1") + "m";
		labelEndlessRecord2.GetComponent<tk2dTextMesh>().Commit();
		labelEndlessRecord3.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().endlessRecord3.ToString("f1") + "m";
		labelEndlessRecord3.GetComponent<tk2dTextMesh>().Commit();

		labelHighwayRecord.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().highwayRecord.ToString();
		labelHighwayRecord.GetComponent<tk2dTextMesh>().Commit();
	}
}//End
