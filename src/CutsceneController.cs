/*
 * Plays a comic-style cutscene by spawning panel objects one at a time, then moves on to the next
 * scene when the player presses Fire1. Start reads the cutscene number from the tagged GameData
 * object, fills per-cutscene tables of position, offset, speed, fade and delay, and starts a
 * coroutine: cutscene 1 first runs a timed narration (DreamText), which then hands off to
 * GeneratePanels. GeneratePanels copies one row of the tables onto a template object and
 * instantiates it, one panel per delay. A press during playback runs CompleteCutscene, which
 * spawns every panel at once with no motion. FixedUpdate scrolls the camera for cutscene 3 and
 * reads input, using the shared flags isNarrating, generatingPanels and cutsceneComplete to decide
 * what a press does.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Needs an object tagged "Game Data" that carries a GameData component, because Start and
/// FixedUpdate read cutsceneNum, progression and previousScene from it.
/// </summary>
public class CutsceneController : MonoBehaviour {

	/// <summary>
	/// Any value set in the inspector is replaced in Awake by the tag lookup.
	/// </summary>
	public GameObject gameData;
	/// <summary>
	/// Template for still panels; its tk2dSprite and PanelAnimator values are rewritten before each
	/// Instantiate, so every clone copies the values that were current when it was spawned.
	/// </summary>
	public GameObject cutscenePanel;
	public tk2dSpriteCollectionData spriteCollection;
	/// <summary>
	/// Template for animated panels, chosen when isPingPong is true for the panel; it needs a
	/// tk2dAnimatedSprite and a PanelAnimator.
	/// </summary>
	public GameObject cutscenePanelPingPong;
	public GameObject cutsceneCamera;
	/// <summary>
	/// True only while DreamText runs; FixedUpdate ignores Fire1 while it is set.
	/// </summary>
	public bool isNarrating;
	public GameObject[] dreamTexts;
	public GameObject dreamBlack;

	/// <summary>
	/// Set only by GeneratePanels, for cutscene 3; FixedUpdate clears it once the camera reaches
	/// cameraScrollTarget.
	/// </summary>
	public bool cameraIsMoving = false;
	/// <summary>
	/// Stays 0 except in cutscene 3, where Start sets it to -150 and CompleteCutscene snaps the
	/// camera's y to it.
	/// </summary>
	public float cameraScrollTarget = 0f;
	
	/// <summary>
	/// Valid values are 1 to 8; every table lookup uses cutsceneNum - 1 as the row, so cutscene 3
	/// reads row 2.
	/// </summary>
	public int cutsceneNum;
	/// <summary>
	/// Each table is 8 rows (cutscenes) by 11 columns (panels); 11 is the largest panel count, used
	/// by cutscene 3, and shorter rows leave their extra cells at default values.
	/// </summary>
	public Vector3[,] panelPositions;
	public float[,] panelOffsetX;
	public float[,] panelOffsetY;
	public float[,] panelMoveSpeed;
	public float[,] panelFadeInSpeed;
	public float[,] panelDelay;
	public bool[,] isPingPong;
	/// <summary>
	/// How many columns of the current row are played; it must match the number of cells filled for
	/// that row in InitiatePanelAttributes.
	/// </summary>
	public int panelAmt;
	/// <summary>
	/// Cleared either after the last panel or by CompleteCutscene; it stops further Instantiate
	/// calls in GeneratePanels.
	/// </summary>
	public bool generatingPanels;
	/// <summary>
	/// Decides what a Fire1 press does: false skips to the full layout, true loads the next scene.
	/// </summary>
	public bool cutsceneComplete;
	public bool buttonHeld;

	//Awake Stuff
	void Awake()
	{
		// Done in Awake so the reference exists before Start reads cutsceneNum from it.
		gameData = GameObject.FindGameObjectWithTag ("Game Data");
	}

	// Use this for initialization
	void Start () 
	{
		// Order matters: cutsceneNum must be read before GetPanelAmount switches on it, and the
		// tables must exist before any coroutine indexes them.
		cutsceneNum = gameData.GetComponent<GameData> ().cutsceneNum;
		InitiatePanelAttributes ();
		GetPanelAmount ();
		generatingPanels = true;

		//Text Array objects to false
		for (int i = 0; i < dreamTexts.Length; i++)
		{
			dreamTexts [i].SetActive (false);
		}
		// Hidden here and shown again only by DreamText, so cutscenes other than 1 never show the
		// black backdrop or the narration text.
		dreamBlack.SetActive (false);

		if(cutsceneNum == 3)
		{
			// Target y for the cutscene 3 camera scroll that GeneratePanels starts after panel
			// index 3.
			cameraScrollTarget = -150;
		}

		// Cutscene 1 plays about 6 seconds of narration (1 + 2 + 2 + 1) before its first panel;
		// the others start panels at once.
		if (cutsceneNum == 1)
		{
			//Call co routine
			StartCoroutine(DreamText());
		}
		else
		{
			//Call co routine
			StartCoroutine(GeneratePanels());
		}
	}

	void FixedUpdate()
	{
		if(cameraIsMoving)
		{
			//Move Camera
			cutsceneCamera.transform.Translate(new Vector3(0, -0.5f, 0));
			
			// Translate moves along the camera's own axes, so this stop test assumes the camera is
			// not rotated; the camera moves 0.5 units each physics step and stops at or just below
			// the target.
			if(cutsceneCamera.transform.position.y <= cameraScrollTarget)
			{
				cameraIsMoving = false;
			}
		}

		// GetButton is true on every physics step while Fire1 is held, so buttonHeld lets each
		// press act once: the first skips, a later one goes on. Taps are ignored while isNarrating
		// is set, so the opening narration can't be skipped.
		if(Input.GetButton("Fire1") && !isNarrating && !buttonHeld)
		{
			//Go Next

			if(cutsceneComplete)
			{
				// Progression 0 is checked first, so it sends the player to "RBRLoading" whatever
				// the cutscene number is.
				if(gameData.GetComponent<GameData>().progression == 0)
				{
					Application.LoadLevel("RBRLoading");
				}
				else if(cutsceneNum == 5)
				{
					// The index of the current scene is stored before loading, and only on this
					// branch (cutscene 5 going to chapter select).
					gameData.GetComponent<GameData>().previousScene = Application.loadedLevel;
					Application.LoadLevel("RBRChapterSelect");
				}
				else if(cutsceneNum == 8)
				{
					Application.LoadLevel("RBRMainMenu");
				}
				else
				{
					Application.LoadLevel("RBRLoadout");
				}
			}
			else
			{
				//Complete Cutscene
				StartCoroutine(CompleteCutscene());
			}
		}
		// Stored after the check so the next physics step can tell a held button from a new press.
		buttonHeld = Input.GetButton("Fire1");
	}

	//Coroutine 

	IEnumerator DreamText()
	{
		// Set before the first wait so that Fire1 cannot start CompleteCutscene during the
		// narration.
		isNarrating = true;

		dreamBlack.SetActive(true);

		//Wait a bit until you spawn in the dream text

		yield return new WaitForSeconds (1);
		// Uses indices 0 and 1, so dreamTexts must hold at least two objects; Start hides them
		// all.
		dreamTexts [0].SetActive (true);

		//Wait a bit until you spawn in the remack text

		yield return new WaitForSeconds (2);
		dreamTexts [1].SetActive (true);

		//Wait a bit then remove

		yield return new WaitForSeconds(2);
		
		// Hands the fade of the black backdrop to AnimateAlpha; the one-second wait after it gives
		// that time to run before the panels begin.
		dreamBlack.GetComponent<AnimateAlpha> ().isAnimating = true;
		
		yield return new WaitForSeconds (1);

		// Cleared before GeneratePanels starts, so input is accepted again from the first panel
		// on.
		isNarrating = false;

		//Call co routine
		StartCoroutine(GeneratePanels());
	}

	/// <summary>
	/// Spawns the panels of the current cutscene in order, waiting that panel's delay after each
	/// spawn; the last wait sets cutsceneComplete, and for cutscene 3 the fourth wait starts the
	/// camera scroll.
	/// </summary>
	IEnumerator GeneratePanels()
	{
		// The body normally runs once, since the last index clears generatingPanels; if
		// CompleteCutscene clears it mid-loop, the for loop still walks the remaining indices and
		// waits their delays, but spawns nothing.
		while(generatingPanels)
		{
			//Create Panel Object
			
			for (int i = 0; i < panelAmt; i++)
			{
				// Example: cutscene 2, i = 3 reads isPingPong[1,3], which is true, so clip
				// "cutscene2_4" is played at position (-30, 10, -1).
				if(isPingPong[cutsceneNum-1,i] == true)
				{
					// Clip and sprite names use a 1-based panel number, so column i maps to
					// "cutscene{n}_{i+1}".
					cutscenePanelPingPong.GetComponent<tk2dAnimatedSprite>().Play("cutscene"+cutsceneNum+"_"+(i+1));
					// The template's PanelAnimator is edited in place, so the clone made just
					// after inherits these four values.
					cutscenePanelPingPong.GetComponent<PanelAnimator> ().offsetX = panelOffsetX [cutsceneNum - 1, i];
					cutscenePanelPingPong.GetComponent<PanelAnimator> ().offsetY = panelOffsetY [cutsceneNum - 1, i];
					cutscenePanelPingPong.GetComponent<PanelAnimator> ().moveSpeed = panelMoveSpeed [cutsceneNum - 1, i]; 
					cutscenePanelPingPong.GetComponent<PanelAnimator> ().fadeInSpeed = panelFadeInSpeed [cutsceneNum - 1, i];

					// Stops a panel from spawning if CompleteCutscene has already laid out the
					// full set.
					if(generatingPanels)
					{
						Instantiate (cutscenePanelPingPong, panelPositions[cutsceneNum-1, i], Quaternion.Euler (0, 0, 0));
					}
				}
				else
				{
					// Still panels change their sprite by name lookup in the tk2dSprite's
					// collection, while animated panels start a clip.
					cutscenePanel.GetComponent<tk2dSprite>().spriteId = cutscenePanel.GetComponent<tk2dSprite>().GetSpriteIdByName("cutscene"+cutsceneNum+"_"+(i+1));
					cutscenePanel.GetComponent<PanelAnimator> ().offsetX = panelOffsetX [cutsceneNum - 1, i];
					cutscenePanel.GetComponent<PanelAnimator> ().offsetY = panelOffsetY [cutsceneNum - 1, i];
					cutscenePanel.GetComponent<PanelAnimator> ().moveSpeed = panelMoveSpeed [cutsceneNum - 1, i]; 
					cutscenePanel.GetComponent<PanelAnimator> ().fadeInSpeed = panelFadeInSpeed [cutsceneNum - 1, i];

					//Just to be sure, add this check
					if(generatingPanels)
					{
						Instantiate (cutscenePanel, panelPositions[cutsceneNum-1, i], Quaternion.Euler (0, 0, 0));
					}

				}

				// The delay follows the spawn of panel i. Example: cutscene 1's delays add up to
				// 0.25+2+2+2+3+2+2+0.25+1 = 14.5 seconds after the narration before
				// cutsceneComplete is set.
				yield return new WaitForSeconds (panelDelay[cutsceneNum-1, i]);

				//Turn to true to signify the end of the cutscene
				if(i ==  panelAmt-1 && !cutsceneComplete)
				{
					cutsceneComplete = true;
				}

				//This is for Chapter 3 only
				//Move to final target
				if(cutsceneNum == 3 && i == 3)
				{
					Debug.Log("Moving Camera");
					cameraIsMoving = true;
				}
				
				if(i == panelAmt-1)
				{
					// Ends the while loop once the for loop finishes.
					generatingPanels = false;
				}
			}
		}


	}

	/// <summary>
	/// Skips to the finished layout. It stops further spawning, broadcasts "DestroyPanels", then
	/// spawns every panel at its final position, and sets cutsceneComplete after a short pause.
	/// </summary>
	IEnumerator CompleteCutscene()
	{
		generatingPanels = false;
		// The broadcast goes out before the new set is instantiated.
		Messenger.Broadcast("DestroyPanels");
		
		for (int i = 0; i < panelAmt; i++)
		{
			if(isPingPong[cutsceneNum-1,i] == true)
			{
				cutscenePanelPingPong.GetComponent<tk2dAnimatedSprite>().Play("cutscene"+cutsceneNum+"_"+(i+1));
				// Zero offsets and zero move speed, together with the largest fade speed used in
				// the tables (50), give each animated panel fixed values instead of its row's
				// motion values.
				cutscenePanelPingPong.GetComponent<PanelAnimator> ().offsetX = 0;
				cutscenePanelPingPong.GetComponent<PanelAnimator> ().offsetY = 0;
				cutscenePanelPingPong.GetComponent<PanelAnimator> ().moveSpeed = 0;
				cutscenePanelPingPong.GetComponent<PanelAnimator> ().fadeInSpeed = 50;

				Instantiate (cutscenePanelPingPong, panelPositions[cutsceneNum-1, i], Quaternion.Euler (0, 0, 0));
			}
			else
			{
				cutscenePanel.GetComponent<tk2dSprite>().spriteId = cutscenePanel.GetComponent<tk2dSprite>().GetSpriteIdByName("cutscene"+cutsceneNum+"_"+(i+1));
				// Same fixed values as for animated panels. These values stay on the template, and
				// GeneratePanels overwrites them if it is still stepping.
				cutscenePanel.GetComponent<PanelAnimator> ().offsetX = 0;
				cutscenePanel.GetComponent<PanelAnimator> ().offsetY = 0;
				cutscenePanel.GetComponent<PanelAnimator> ().moveSpeed = 0;
				cutscenePanel.GetComponent<PanelAnimator> ().fadeInSpeed = 50;
				
				Instantiate (cutscenePanel, panelPositions[cutsceneNum-1, i], Quaternion.Euler (0, 0, 0));
			}
			
		}

		if(cutsceneNum == 3)
		{
			// Cutscene 3 puts the camera straight at the scroll target, keeping x and z, since the
			// timed scroll may not have run yet.
			cutsceneCamera.transform.position = new Vector3(cutsceneCamera.transform.position.x, cameraScrollTarget, cutsceneCamera.transform.position.z);
		}

		// cutsceneComplete is set only after this pause; the next scene waits for a new press.
		yield return new WaitForSeconds(0.1f);
		cutsceneComplete = true;
	}

	//Functions

	void GetPanelAmount()
	{
		// Counts match the filled cells of each table row: for example cutscene 3 fills columns 0
		// to 10 of row 2, giving 11.
		switch(cutsceneNum)
		{
		case 1:
			panelAmt = 9;
			break;
		case 2:
			panelAmt = 7;
			break;
		case 3:
			panelAmt = 11;
			break;
		case 4:
			panelAmt = 8;
			break;
		case 5:
			panelAmt = 7;
			break;
		case 6:
			panelAmt = 9;
			break;
		case 7:
			panelAmt = 8;
			break;
		case 8:
			panelAmt = 3;
			break;
		}
	}

	/// <summary>
	/// Fills six parallel 8 by 11 tables, each indexed [cutscene - 1, panel index]; any cell not
	/// assigned here stays zero, Vector3.zero or false.
	/// </summary>
	void InitiatePanelAttributes()
	{
		//0 - Dream

		panelPositions = new Vector3[8,11];
		// Row 0 is cutscene 1; a z of -1 puts that panel at a different depth from the panels at z
		// 0.
		panelPositions [0, 0] = new Vector3 (-70, 205, 0);
		panelPositions [0, 1] = new Vector3 (-70, 198, -1);
		panelPositions [0, 2] = new Vector3 (105, 205, 0);
		panelPositions [0, 3] = new Vector3 (-75, 0, 0);
		panelPositions [0, 4] = new Vector3 (-62.5f, 10, -1);
		panelPositions [0, 5] = new Vector3 (95, 47.5f, 0);
		panelPositions [0, 6] = new Vector3 (95, -90, 0);
		panelPositions [0, 7] = new Vector3 (0, -210, 0);
		panelPositions [0, 8] = new Vector3 (70, -220, -1);

		//1 - Chase

		panelPositions [1, 0] = new Vector3(0, 180, 0);
		panelPositions [1, 1] = new Vector3(0, 168, -1);
		panelPositions [1, 2] = new Vector3(-67.5f, 30, 0);
		panelPositions [1, 3] = new Vector3(-30, 10, -1);//Ping Pong
		panelPositions [1, 4] = new Vector3(82.5f, 30, 0);
		panelPositions [1, 5] = new Vector3(0, -150, 0);
		panelPositions [1, 6] = new Vector3(0, -150, -1);

		//2 - Cook

		panelPositions [2, 0] = new Vector3(0, 205, 0);
		// These three animated panels use delays of 0, so they appear together right after panel
		// 0's 0.25-second wait.
		panelPositions [2, 1] = new Vector3(-100, 257.5f, -1);//Ping Pong
		panelPositions [2, 2] = new Vector3(-52.5f, 280.5f, -1);//Ping Pong
		panelPositions [2, 3] = new Vector3(-65, 228, -1);//Ping Pong
		panelPositions [2, 4] = new Vector3(0, 20, 0);
		panelPositions [2, 5] = new Vector3(-90, -127.5f, 0);
		panelPositions [2, 6] = new Vector3(-90, -225, 0);
		panelPositions [2, 7] = new Vector3(-100, -225, -1);
		panelPositions [2, 8] = new Vector3(85, -165, 0);
		panelPositions [2, 9] = new Vector3 (85, -165, -1);
		panelPositions [2, 10] = new Vector3(0, -360, 0);

		//3 - Beach

		panelPositions [3, 0] = new Vector3 (0, 205, 0);
		panelPositions [3, 1] = new Vector3 (-120, 205, -1);
		panelPositions [3, 2] = new Vector3 (-90, 60, 0);
		panelPositions [3, 3] = new Vector3 (50, 93.5f, 0);
		panelPositions [3, 4] = new Vector3 (120, 93.5f, 0);
		panelPositions [3, 5] = new Vector3 (38, 25, 0);
		panelPositions [3, 6] = new Vector3 (127.5f, 25, 0);
		panelPositions [3, 7] = new Vector3 (0, -113, 0);

		//4 - Mountain

		panelPositions [4, 0] = new Vector3(0, 205, 0);
		panelPositions [4, 1] = new Vector3(50, 240, -1);
		panelPositions [4, 2] = new Vector3(-83, 55, 0);
		panelPositions [4, 3] = new Vector3(92, 55, 0);
		panelPositions [4, 4] = new Vector3(0, -115, 0);
		panelPositions [4, 5] = new Vector3(0, -145, -1);
		panelPositions [4, 6] = new Vector3(-110, -40, -1);

		//5 - Office

		panelPositions [5, 0] = new Vector3 (-50, 150, 0);
		panelPositions [5, 1] = new Vector3 (-50, 150, -1);//Ping Pong
		panelPositions [5, 2] = new Vector3 (108, 200, 0);
		panelPositions [5, 3] = new Vector3 (95, 100, 0);
		panelPositions [5, 4] = new Vector3 (93, 92, -1);
		panelPositions [5, 5] = new Vector3 (-80, -20, 0);
		panelPositions [5, 6] = new Vector3 (90, -20, 0);
		panelPositions [5, 7] = new Vector3 (100, -20, -1);
		panelPositions [5, 8] = new Vector3 (0, -165, 0);

		//6 - Center

		panelPositions [6, 0] = new Vector3 (0, 170, 0);
		panelPositions [6, 1] = new Vector3 (20, 210, -1);
		panelPositions [6, 2] = new Vector3 (-97, 20, 0);
		panelPositions [6, 3] = new Vector3 (-77, 23, -1);//Ping Pong
		panelPositions [6, 4] = new Vector3 (-90, -70, 0);
		panelPositions [6, 5] = new Vector3 (-82, -173, 0);
		panelPositions [6, 6] = new Vector3 (70, -80, 0);
		panelPositions [6, 7] = new Vector3 (30, -70, -1);//Ping Pong

		//7 - Forest

		panelPositions [7, 0] = new Vector3 (0,0,0);
		panelPositions [7, 1] = new Vector3 (-50, 80, -2);
		panelPositions [7, 2] = new Vector3 (30, -70, -1);


		//Offset - x is optional

		//0 - Dream

		panelOffsetX = new float[8,11];
		panelOffsetX [0, 0] = 0;
		panelOffsetX [0, 1] = 40f;
		panelOffsetX [0, 2] = 150;
		panelOffsetX [0, 3] = -150;
		panelOffsetX [0, 4] = 0;
		panelOffsetX [0, 5] = 0;
		panelOffsetX [0, 6] = 0;
		panelOffsetX [0, 7] = 0;
		panelOffsetX [0, 8] = -100;

		//1 - Chase

		panelOffsetX [1, 0] = 0;
		panelOffsetX [1, 1] = -30;
		panelOffsetX [1, 2] = -150;
		panelOffsetX [1, 3] = 0;
		panelOffsetX [1, 4] = 150;
		panelOffsetX [1, 5] = 0;
		panelOffsetX [1, 6] = 0;

		//2 - Cook

		panelOffsetX [2, 0] = 0;
		panelOffsetX [2, 1] = 0;
		panelOffsetX [2, 2] = 0;
		panelOffsetX [2, 3] = 0;
		panelOffsetX [2, 4] = 0;
		panelOffsetX [2, 5] = 0;
		panelOffsetX [2, 6] = 0;
		panelOffsetX [2, 7] = 20;
		panelOffsetX [2, 8] = 150;
		panelOffsetX [2, 9] = 0;
		panelOffsetX [2, 10] = 0;

		//3 - Beach

		panelOffsetX [3, 0] = 0;
		panelOffsetX [3, 1] = 50;
		panelOffsetX [3, 2] = 0;
		panelOffsetX [3, 3] = -50;
		panelOffsetX [3, 4] = 50;	
		panelOffsetX [3, 5] = -50;
		panelOffsetX [3, 6] = 50;
		panelOffsetX [3, 7] = 0;

		//4 - Mountain

		panelOffsetX [4, 0] = 0;
		panelOffsetX [4, 1] = 0;
		panelOffsetX [4, 2] = 0;
		panelOffsetX [4, 3] = 0;
		panelOffsetX [4, 4] = 0;
		panelOffsetX [4, 5] = 0;
		panelOffsetX [4, 6] = 30;

		//5 - Office

		panelOffsetX [5, 0] = -30;
		panelOffsetX [5, 1] = 0;
		panelOffsetX [5, 2] = 30;
		panelOffsetX [5, 3] = 30;
		panelOffsetX [5, 4] = 20;
		panelOffsetX [5, 5] = -30;
		panelOffsetX [5, 6] = 30;
		panelOffsetX [5, 7] = -20;
		panelOffsetX [5, 8] = 0;

		//6 - Center

		panelOffsetX [6, 0] = 0;
		panelOffsetX [6, 1] = 0;
		panelOffsetX [6, 2] = -30;
		panelOffsetX [6, 3] = 0;
		panelOffsetX [6, 4] = -30;
		panelOffsetX [6, 5] = -30;
		panelOffsetX [6, 6] = 30;
		panelOffsetX [6, 7] = 0;

		//7 - Forest

		panelOffsetX [7, 0] = 0;
		panelOffsetX [7, 1] = 30;
		panelOffsetX [7, 2] = 0;

		//For the y

		//0 - Dream

		panelOffsetY = new float[8,11];
		panelOffsetY [0, 0] = 0;
		panelOffsetY [0, 1] = 0;
		panelOffsetY [0, 2] = 0;
		panelOffsetY [0, 3] = 0;
		panelOffsetY [0, 4] = 0;
		panelOffsetY [0, 5] = 0;
		panelOffsetY [0, 6] = 0;
		panelOffsetY [0, 7] = 0;
		panelOffsetY [0, 8] = 0;

		//1 - Chase

		panelOffsetY [1, 0] = 0;
		panelOffsetY [1, 1] = 0;
		panelOffsetY [1, 2] = 0;
		panelOffsetY [1, 3] = 0;
		panelOffsetY [1, 4] = 0;
		panelOffsetY [1, 5] = -150;
		panelOffsetY [1, 6] = 0;

		//2 - Cook

		panelOffsetY [2, 0] = 0;
		panelOffsetY [2, 1] = 0;
		panelOffsetY [2, 2] = 0;
		panelOffsetY [2, 3] = 0;
		panelOffsetY [2, 4] = 0;
		panelOffsetY [2, 5] = 0;
		panelOffsetY [2, 6] = 0;
		panelOffsetY [2, 7] = 0;
		panelOffsetY [2, 8] = 0;
		panelOffsetY [2, 9] = 0;
		panelOffsetY [2, 10] = 0;

		//3 - Beach

		panelOffsetY [3, 0] = 0;
		panelOffsetY [3, 1] = 0;
		panelOffsetY [3, 2] = -150;
		panelOffsetY [3, 3] = 0;
		panelOffsetY [3, 4] = 0;
		panelOffsetY [3, 5] = 0;
		panelOffsetY [3, 6] = 0;
		panelOffsetY [3, 7] = -150;

		//4 - Mountain

		panelOffsetY [4, 0] = 0;
		panelOffsetY [4, 1] = 0;
		panelOffsetY [4, 2] = 0;
		panelOffsetY [4, 3] = 0;
		panelOffsetY [4, 4] = 0;
		panelOffsetY [4, 5] = 10;
		panelOffsetY [4, 6] = -30;

		//5 - Office

		panelOffsetY [5, 0] = 0;
		panelOffsetY [5, 1] = 0;
		panelOffsetY [5, 2] = 0;
		panelOffsetY [5, 3] = 0;
		panelOffsetY [5, 4] = 20;
		panelOffsetY [5, 5] = 0;
		panelOffsetY [5, 6] = 0;
		panelOffsetY [5, 7] = -10;
		panelOffsetY [5, 8] = -30;

		//6 - Center

		panelOffsetY [6, 0] = 30;
		panelOffsetY [6, 1] = -20;
		panelOffsetY [6, 2] = 0;
		panelOffsetY [6, 3] = 0;
		panelOffsetY [6, 4] = 0;
		panelOffsetY [6, 5] = 0;
		panelOffsetY [6, 6] = 0;
		panelOffsetY [6, 7] = 0;

		//7 - Forest

		panelOffsetY [7, 0] = 0;
		panelOffsetY [7, 1] = -20;
		panelOffsetY [7, 2] = 0;

		//Move Speed for Up - x is optional

		//0 - Dream

		panelMoveSpeed = new float[8, 11];
		panelMoveSpeed [0, 0] = 150;
		panelMoveSpeed [0, 1] = 25;
		panelMoveSpeed [0, 2] = 150;
		panelMoveSpeed [0, 3] = 150;
		panelMoveSpeed [0, 4] = 150;
		panelMoveSpeed [0, 5] = 150;
		panelMoveSpeed [0, 6] = 150;
		panelMoveSpeed [0, 7] = 150;
		panelMoveSpeed [0, 8] = 150;

		//1 - Chase

		panelMoveSpeed [1, 0] = 150;
		panelMoveSpeed [1, 1] = 50;
		panelMoveSpeed [1, 2] = 150;
		panelMoveSpeed [1, 3] = 150;
		panelMoveSpeed [1, 4] = 150;
		panelMoveSpeed [1, 5] = 150;
		panelMoveSpeed [1, 6] = 150;

		//2 - Cook

		panelMoveSpeed [2, 0] = 0;
		panelMoveSpeed [2, 1] = 0;
		panelMoveSpeed [2, 2] = 0;
		panelMoveSpeed [2, 3] = 0;
		panelMoveSpeed [2, 4] = 0;
		panelMoveSpeed [2, 5] = 0;
		panelMoveSpeed [2, 6] = 0;
		panelMoveSpeed [2, 7] = 10;
		panelMoveSpeed [2, 8] = 150;
		panelMoveSpeed [2, 9] = 0;
		panelMoveSpeed [2, 10] = 0;

		//3 - Beach

		panelMoveSpeed [3, 0] = 0;
		panelMoveSpeed [3, 1] = 150;
		panelMoveSpeed [3, 2] = 150;
		panelMoveSpeed [3, 3] = 150;
		panelMoveSpeed [3, 4] = 150;
		panelMoveSpeed [3, 5] = 150;	
		panelMoveSpeed [3, 6] = 150;
		panelMoveSpeed [3, 7] = 150;

		//4 - Mountain

		panelMoveSpeed [4, 0] = 0;
		panelMoveSpeed [4, 1] = 0;
		panelMoveSpeed [4, 2] = 0;
		panelMoveSpeed [4, 3] = 0;
		panelMoveSpeed [4, 4] = 0;
		panelMoveSpeed [4, 5] = 50;
		panelMoveSpeed [4, 6] = 150;

		//5 - Office

		panelMoveSpeed [5, 0] = 50;
		panelMoveSpeed [5, 1] = 0;
		panelMoveSpeed [5, 2] = 50;
		panelMoveSpeed [5, 3] = 50;
		panelMoveSpeed [5, 4] = 25;
		panelMoveSpeed [5, 5] = 50;
		panelMoveSpeed [5, 6] = 50;
		panelMoveSpeed [5, 7] = 25;
		panelMoveSpeed [5, 8] = 50;

		//6 - Center

		panelMoveSpeed [6, 0] = 50;
		panelMoveSpeed [6, 1] = 20;
		panelMoveSpeed [6, 2] = 50;
		panelMoveSpeed [6, 3] = 0;
		panelMoveSpeed [6, 4] = 50;
		panelMoveSpeed [6, 5] = 50;
		panelMoveSpeed [6, 6] = 20;
		panelMoveSpeed [6, 7] = 0;

		//7 - Forest

		panelMoveSpeed [7, 0] = 0;
		panelMoveSpeed [7, 1] = 20;
		panelMoveSpeed [7, 2] = 0;

		//Fade In Speed

		//0 - Dream

		panelFadeInSpeed = new float[8,11];
		panelFadeInSpeed [0, 0] = 2f;
		panelFadeInSpeed [0, 1] = 10;
		panelFadeInSpeed [0, 2] = 2f;
		panelFadeInSpeed [0, 3] = 2f;
		panelFadeInSpeed [0, 4] = 50f;
		panelFadeInSpeed [0, 5] = 2f;
		panelFadeInSpeed [0, 6] = 2f;
		panelFadeInSpeed [0, 7] = 2f;
		panelFadeInSpeed [0, 8] = 10f;

		//1 - Chase

		panelFadeInSpeed [1, 0] = 2f;
		panelFadeInSpeed [1, 1] = 10f;
		panelFadeInSpeed [1, 2] = 2f;
		panelFadeInSpeed [1, 3] = 10f;
		panelFadeInSpeed [1, 4] = 2f;
		panelFadeInSpeed [1, 5] = 2f;
		panelFadeInSpeed [1, 6] = 50f;

		//2 - Cook

		panelFadeInSpeed [2, 0] = 10;
		panelFadeInSpeed [2, 1] = 10;
		panelFadeInSpeed [2, 2] = 10;
		panelFadeInSpeed [2, 3] = 10;
		panelFadeInSpeed [2, 4] = 10;
		panelFadeInSpeed [2, 5] = 10;
		panelFadeInSpeed [2, 6] = 10;
		panelFadeInSpeed [2, 7] = 50;
		panelFadeInSpeed [2, 8] = 10;
		panelFadeInSpeed [2, 9] = 50;
		panelFadeInSpeed [2, 10] = 10;

		//3 - Beach

		panelFadeInSpeed [3, 0] = 10;
		panelFadeInSpeed [3, 1] = 50;
		panelFadeInSpeed [3, 2] = 10;
		panelFadeInSpeed [3, 3] = 10;
		panelFadeInSpeed [3, 4] = 10;
		panelFadeInSpeed [3, 5] = 10;	
		panelFadeInSpeed [3, 6] = 10;
		panelFadeInSpeed [3, 7] = 10;

		//4 - Mountain

		panelFadeInSpeed [4, 0] = 10f;
		panelFadeInSpeed [4, 1] = 10f;
		panelFadeInSpeed [4, 2] = 10f;
		panelFadeInSpeed [4, 3] = 10f;
		panelFadeInSpeed [4, 4] = 10f;
		panelFadeInSpeed [4, 5] = 2f;
		panelFadeInSpeed [4, 6] = 50f;

		//5 - Office

		panelFadeInSpeed [5, 0] = 10f;
		panelFadeInSpeed [5, 1] = 2f;
		panelFadeInSpeed [5, 2] = 2f;
		panelFadeInSpeed [5, 3] = 10f;
		panelFadeInSpeed [5, 4] = 2f;
		panelFadeInSpeed [5, 5] = 2f;
		panelFadeInSpeed [5, 6] = 10f;
		panelFadeInSpeed [5, 7] = 2f;
		panelFadeInSpeed [5, 8] = 2f;

		//6 - Center

		panelFadeInSpeed [6, 0] = 2f;
		panelFadeInSpeed [6, 1] = 2f;
		panelFadeInSpeed [6, 2] = 2f;
		panelFadeInSpeed [6, 3] = 10f;
		panelFadeInSpeed [6, 4] = 2f;
		panelFadeInSpeed [6, 5] = 2f;
		panelFadeInSpeed [6, 6] = 2f;
		panelFadeInSpeed [6, 7] = 10f;

		//7 - Forest

		panelFadeInSpeed [7, 0] = 2f;
		panelFadeInSpeed [7, 1] = 10f;
		panelFadeInSpeed [7, 2] = 50f;

		//Dalay

		panelDelay = new float[8,11];
		panelDelay [0, 0] = 0.25f;
		panelDelay [0, 1] = 2f;
		panelDelay [0, 2] = 2f;
		panelDelay [0, 3] = 2f;
		panelDelay [0, 4] = 3f;
		panelDelay [0, 5] = 2f;
		panelDelay [0, 6] = 2f;
		panelDelay [0, 7] = 0.25f;
		panelDelay [0, 8] = 1;

		//1 - Chase

		panelDelay [1, 0] = 0.25f;
		panelDelay [1, 1] = 2f;
		panelDelay [1, 2] = 1f;
		panelDelay [1, 3] = 2f;
		panelDelay [1, 4] = 2f;
		panelDelay [1, 5] = 2f;
		panelDelay [1, 6] = 1f;

		//2 - Cook

		panelDelay [2, 0] = 0.25f;
		panelDelay [2, 1] = 0f;
		panelDelay [2, 2] = 0f;
		panelDelay [2, 3] = 2;
		panelDelay [2, 4] = 2f;
		panelDelay [2, 5] = 2f;
		panelDelay [2, 6] = 0.25f;
		panelDelay [2, 7] = 2f;
		panelDelay [2, 8] = 2f;
		panelDelay [2, 9] = 2f;
		panelDelay [2, 10] = 1f;

		//3 - Beach

		panelDelay [3, 0] = 0.25f;
		panelDelay [3, 1] = 2f;
		panelDelay [3, 2] = 2f;
		panelDelay [3, 3] = 1f;
		panelDelay [3, 4] = 1f;
		panelDelay [3, 5] = 1f;	
		panelDelay [3, 6] = 2f;
		panelDelay [3, 7] = 1f;

		//4 - Mountain

		panelDelay [4, 0] = 1f;
		panelDelay [4, 1] = 2f;
		panelDelay [4, 2] = 2f;
		panelDelay [4, 3] = 2f;
		panelDelay [4, 4] = 0.25f;
		panelDelay [4, 5] = 1f;
		panelDelay [4, 6] = 1f;

		//5 - Office

		panelDelay [5, 0] = 0.5f;
		panelDelay [5, 1] = 2f;
		panelDelay [5, 2] = 1f;
		panelDelay [5, 3] = 0.25f;
		panelDelay [5, 4] = 1f;
		panelDelay [5, 5] = 2f;
		panelDelay [5, 6] = 0.5f;
		panelDelay [5, 7] = 2f;
		panelDelay [5, 8] = 2f;

		//6 - Center

		panelDelay [6, 0] = 0.5f;
		panelDelay [6, 1] = 2f;
		panelDelay [6, 2] = 0.5f;
		panelDelay [6, 3] = 1f;
		panelDelay [6, 4] = 1f;
		panelDelay [6, 5] = 2f;
		panelDelay [6, 6] = 0.5f;
		panelDelay [6, 7] = 2f;

		//7 - Forest

		panelDelay [7, 0] = 2f;
		panelDelay [7, 1] = 2f;
		panelDelay [7, 2] = 2f;

		//Ping Pongs

		isPingPong = new bool[8,11];
		isPingPong [0, 0] = false;
		isPingPong [0, 1] = false;
		isPingPong [0, 2] = false;
		isPingPong [0, 3] = false;
		isPingPong [0, 4] = false;
		isPingPong [0, 5] = false;
		isPingPong [0, 6] = false;
		isPingPong [0, 7] = false;
		isPingPong [0, 8] = false;

		isPingPong [1, 0] = false;
		isPingPong [1, 1] = false;
		isPingPong [1, 2] = false;
		isPingPong [1, 3] = true;
		isPingPong [1, 4] = false;
		isPingPong [1, 5] = false;
		isPingPong [1, 6] = false;

		isPingPong [2, 0] = false;
		isPingPong [2, 1] = true;
		isPingPong [2, 2] = true;
		isPingPong [2, 3] = true;
		isPingPong [2, 4] = false;
		isPingPong [2, 5] = false;
		isPingPong [2, 6] = false;
		isPingPong [2, 7] = false;
		isPingPong [2, 8] = false;
		isPingPong [2, 9] = false;
		isPingPong [2, 10] = false;

		isPingPong [3, 0] = false;
		isPingPong [3, 1] = false;
		isPingPong [3, 2] = false;
		isPingPong [3, 3] = false;
		isPingPong [3, 4] = false;
		isPingPong [3, 5] = false;	
		isPingPong [3, 6] = false;
		isPingPong [3, 7] = false;

		isPingPong [4, 0] = false;
		isPingPong [4, 1] = false;
		isPingPong [4, 2] = false;
		isPingPong [4, 3] = false;
		isPingPong [4, 4] = false;
		isPingPong [4, 5] = false;
		isPingPong [4, 6] = false;

		isPingPong [5, 0] = false;
		isPingPong [5, 1] = true;
		isPingPong [5, 2] = false;
		isPingPong [5, 3] = false;
		isPingPong [5, 4] = false;
		isPingPong [5, 5] = false;
		isPingPong [5, 6] = false;
		isPingPong [5, 7] = false;
		isPingPong [5, 8] = false;

		isPingPong [6, 0] = false;
		isPingPong [6, 1] = false;
		isPingPong [6, 2] = false;
		isPingPong [6, 3] = true;
		isPingPong [6, 4] = false;
		isPingPong [6, 5] = false;
		isPingPong [6, 6] = false;
		isPingPong [6, 7] = true;

		isPingPong [7, 0] = false;
		isPingPong [7, 1] = false;
		isPingPong [7, 2] = false;
	}
}
