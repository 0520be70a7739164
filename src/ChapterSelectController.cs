/*
 * Runs the chapter select screen from the shared GameData object. Start reads the saved chapter,
 * places the sliding chapter strip, fills in the star totals and broadcasts CheckUnlockedChapters.
 * MoveChapterButton steps the highlighted chapter and tweens the strip. MoveBase slides the base
 * panel to the level list only when progression has unlocked the highlighted chapter. Chapters run
 * from 1 to 4 and index both buttonPos and the star table as chapter-1.
 */
using UnityEngine;

public class ChapterSelectController : MonoBehaviour {

	public GameObject gameData;

	public GameObject chapterButtonsBase;
	public GameObject chapterButtonsChapter;

	public GameObject[] starsAmts;
	public GameObject starsAmtLevel;

	public int chapterHighlighted;
	public int chapterSelected;

	public bool onLevelSelect;

	public float threshold;
	public float[] buttonPos;

	void Awake()
	{		
	}//End Awake
	
	// Use this for initialization
	void Start () {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
		chapterHighlighted = gameData.GetComponent<GameData>().chapter;
		chapterSelected = gameData.GetComponent<GameData>().chapter;
		gameData.GetComponent<GameData>().isEndless = false;

		onLevelSelect = false;

		// Strip offsets per chapter, indexed by chapter-1; chapter 3, for example, puts the strip
		// at x = -600. The saved chapter therefore has to lie between 1 and 4 for the MoveChapter
		// calls below.
		buttonPos = new float[4];
		buttonPos[0] = 0f;
		buttonPos[1] = -300f;
		buttonPos[2] = -600f;
		buttonPos[3] = -900f;

		// When arriving from any scene other than build indices 1 and 7, the screen opens straight
		// on the level list by sliding the base panel to y = 800. Otherwise only the chapter strip
		// is positioned.
		if(gameData.GetComponent<GameData>().previousScene != 1 && gameData.GetComponent<GameData>().previousScene != 7)
		{
			MoveBase(chapterButtonsBase.transform.localPosition.x, 800f, 0.1f);
			MoveChapter(buttonPos[chapterSelected-1], 0f, 0.1f);
			onLevelSelect = true;
		}
		else
		{
			MoveChapter(buttonPos[chapterSelected-1], 0f, 0.1f);
		}

		for(int i=0; i<starsAmts.Length; i++)
		{
			DisplayStars(i);
		}

		DisplayChapterStar(chapterSelected);


		Messenger.Broadcast<int>("CheckUnlockedChapters", gameData.GetComponent<GameData>().progression);
	}//End Start

	void FixedUpdate()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("RBRMainMenu");
		}

	}

	void DisplayStars(int num)
	{
		int calcStars = 0;
		// Sums the 15 starSystem slots of chapter num+1, starting at index num*15+1. num 0 reads
		// slots 1 to 15 and num 1 reads slots 16 to 30. The total is shown over a fixed 45.
		for(int i=0; i<15; i++)
		{
			calcStars = calcStars + gameData.GetComponent<GameData>().starSystem[num*15+i+1];
		}
		starsAmts[num].GetComponent<tk2dTextMesh>().text = calcStars.ToString() + "/" + "45";
		starsAmts[num].GetComponent<tk2dTextMesh>().Commit();
	}

	public void DisplayChapterStar(int ch)
	{
		int calcStars = 0;
		for(int i=0; i<15; i++)
		{
			// Same sum, but keyed by a 1-based chapter: ch 2 reads slots 16 to 30.
			calcStars = calcStars + gameData.GetComponent<GameData>().starSystem[(ch-1)*15+i+1];
		}
		starsAmtLevel.GetComponent<tk2dTextMesh>().text = calcStars.ToString() + "/" + "45";
		starsAmtLevel.GetComponent<tk2dTextMesh>().Commit();
	}

	public void MoveChapterButton(int direction)
	{
		// The tween target is chosen from the highlight before it changes. At chapter 2 with
		// direction 1, the strip moves to buttonPos[2] (-600) and the highlight becomes 3. At
		// either end the target is the current chapter's own slot, and the clamp below holds the
		// highlight at 1 or 4.
		if(direction == -1)
		{
			if(chapterHighlighted == 1)
			{
				MoveChapter(buttonPos[0], 0f, 0.1f);
			}
			if(chapterHighlighted == 2)
			{
				MoveChapter(buttonPos[0], 0f, 0.1f);
			}
			if(chapterHighlighted == 3)
			{
				MoveChapter(buttonPos[1], 0f, 0.1f);
			}
			if(chapterHighlighted == 4)
			{
				MoveChapter(buttonPos[2], 0f, 0.1f);
			}
		}
		if(direction == 1)
		{
			if(chapterHighlighted == 1)
			{
				MoveChapter(buttonPos[1], 0f, 0.1f);
			}
			if(chapterHighlighted == 2)
			{
				MoveChapter(buttonPos[2], 0f, 0.1f);
			}
			if(chapterHighlighted == 3)
			{
				MoveChapter(buttonPos[3], 0f, 0.1f);
			}
			if(chapterHighlighted == 4)
			{
				MoveChapter(buttonPos[3], 0f, 0.1f);
			}
		}

		chapterHighlighted = chapterHighlighted + direction;

		if(chapterHighlighted < 1)
		{
			chapterHighlighted = 1;
		}
		if(chapterHighlighted > 4)
		{
			chapterHighlighted = 4;
		}
	}

	public void MoveChapter(float targetX, float targetY, float duration)
	{
		chapterButtonsChapter.GetComponent<TweenPosition>().from = chapterButtonsChapter.transform.localPosition;
		chapterButtonsChapter.GetComponent<TweenPosition>().to = new Vector3(targetX, targetY, 0f);
		UITweener.Begin<TweenPosition>(chapterButtonsChapter, duration);
	}

	public void MoveBase(float targetX, float targetY, float duration)
	{
		// A locked chapter leaves the panel still and skips the broadcast. Chapter 2 needs
		// progression 15, chapter 3 needs 30 and chapter 4 needs 45.
		if(chapterHighlighted == 2 && gameData.GetComponent<GameData>().progression < 15)
		{
			return;
		}
		if(chapterHighlighted == 3 && gameData.GetComponent<GameData>().progression < 30)
		{
			return;
		}
		if(chapterHighlighted == 4 && gameData.GetComponent<GameData>().progression < 45)
		{
			return;
		}

		// The level buttons are refreshed for chapterSelected, not chapterHighlighted, before the
		// panel moves.
		Messenger.Broadcast<int, int>("CheckUnlockedLevels", chapterSelected, gameData.GetComponent<GameData>().progression);

		chapterButtonsBase.GetComponent<TweenPosition>().from = chapterButtonsBase.transform.localPosition;
		chapterButtonsBase.GetComponent<TweenPosition>().to = new Vector3(targetX, targetY, 0f);
		UITweener.Begin<TweenPosition>(chapterButtonsBase, duration);
	}
}//End
