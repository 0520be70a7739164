/*
 * Sets up the endless mode menu. Awake gives each ButtonEndlessSelect a root reference to this
 * object, and Start locks or unlocks each button from GameData.progression. The buttonSelection,
 * buttonSprite and buttonPadlock arrays are read at the same index, so the other two must be at
 * least as long as buttonSelection.
 */
using UnityEngine;

public class EndlessController : MonoBehaviour {

	public GameObject gameData;
	public GameObject[] buttonSelection;
	public GameObject[] buttonSprite;
	public GameObject[] buttonPadlock;

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");

		AssignRoots();

	}//End Awake
	
	// Use this for initialization
	void Start ()
	{
		CheckButtons();
	}//End Start

	void FixedUpdate()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("RBRMainMenu");
		}//End if ESCAPE
	}

	void AssignRoots()
	{
		for(int i=0; i<buttonSelection.Length; i++)
		{
			buttonSelection[i].GetComponent<ButtonEndlessSelect>().root = this.gameObject;
		}
	}

	void CheckButtons()
	{
		for(int i=0; i<buttonSelection.Length; i++)
		{
			// Button i unlocks at progression (i+1)*15: the first at 15, the second at 30 and the
			// third at 45. Locked buttons show their padlock and a half-grey tint.
			if(gameData.GetComponent<GameData>().progression >= (i+1)*15)
			{
				buttonSelection[i].GetComponent<ButtonEndlessSelect>().isUnlocked = true;
				buttonPadlock[i].SetActive(false);
				buttonSprite[i].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				buttonSelection[i].GetComponent<ButtonEndlessSelect>().isUnlocked = false;
				buttonPadlock[i].SetActive(true);
				buttonSprite[i].GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}//End for
	}//End CheckButtons

}//End
