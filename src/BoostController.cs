/*
 * Builds a five-slot boost shop from named child objects, hides the whole panel or single slots
 * when some GameData upgrade levels are zero, and shows prices from BoostData and the player's
 * gold. Each click handler calls SelectBoost with a 1-based slot number, which sets or clears
 * GameData.boost and keeps at most one border lit and the gold label in step. GameData and
 * BoostData must sit on the object tagged "Game Data", and Start relies on the children cached in
 * Awake.
 */
using UnityEngine;

public class BoostController : MonoBehaviour {
	private GameObject gameData;
	
	public GameObject[] boosts;
	private GameObject[] boostSprites;
	private GameObject[] boostBorders;
	private GameObject[] boostPriceLabels;
	
	private GameObject boostLabel;
	private GameObject playerGoldLabel;
	
	private int[] boostPrices;
	
	void Awake () {
		gameData=GameObject.FindGameObjectWithTag("Game Data");
		
		// The array size fixes the slot count. Children must be named boost1 to boost5, each with
		// sprite, border and price children; otherwise FindChild returns null and .gameObject
		// throws.
		boosts = new GameObject[5];
		boostSprites = new GameObject[5];
		boostBorders = new GameObject[5];
		boostPriceLabels = new GameObject[5];
		
		for (int i=0; i<boosts.Length; i++) {
			boosts[i]=transform.FindChild("boost"+(i+1)).gameObject;
			boostSprites[i]=boosts[i].transform.FindChild("sprite").gameObject;
			boostBorders[i]=boosts[i].transform.FindChild("border").gameObject;
			boostPriceLabels[i]=boosts[i].transform.FindChild("price").gameObject;
		}
		
		boostLabel=transform.FindChild("labelBoost").gameObject;
		playerGoldLabel=transform.FindChild("labelGold").gameObject;
	}
	
	void Start () {
		// A zero in this upgrade entry hides the whole panel, but the rest of Start still runs on
		// the inactive object. Slots 1 and 4 have no gate here.
		if (gameData.GetComponent<GameData>().upgradeLevels[2]==0) {
			gameObject.SetActive(false);
		}
		
		if (gameData.GetComponent<GameData>().upgradeLevels[5]==0) {
			boosts[1].SetActive(false);
		}
		
		if (gameData.GetComponent<GameData>().upgradeLevels[6]==0) {
			boosts[2].SetActive(false);
		}
		
		if (gameData.GetComponent<GameData>().upgradeLevels[9]==0) {
			boosts[4].SetActive(false);
		}
		
		InitiateBoostPrices();
		
		playerGoldLabel.GetComponent<tk2dTextMesh>().text=gameData.GetComponent<GameData>().gold.ToString();
		playerGoldLabel.GetComponent<tk2dTextMesh>().Commit();
	}
	
	void InitiateBoostPrices() {
		for (int i=0; i<boosts.Length; i++) {
			boostPriceLabels[i].GetComponent<tk2dTextMesh>().text=gameData.GetComponent<BoostData>().boostPrices[i].ToString();
			boostPriceLabels[i].GetComponent<tk2dTextMesh>().Commit();
		}
	}
	
	/// <summary>
	/// num is 1-based, so prices and borders are read at num-1. Picking a different slot the player
	/// can afford selects it. Picking the current slot clears the choice to 0. Picking one that
	/// costs too much only plays the second sound and changes nothing.
	/// </summary>
	void SelectBoost(int num) {
		if (gameData.GetComponent<GameData>().boost!=num) {
			if (gameData.GetComponent<GameData>().gold>=gameData.GetComponent<BoostData>().boostPrices[num-1]) {
				AudioController.Play("Sound_UI_1");
				
				gameData.GetComponent<GameData>().boost=num;
			
				for (int i=0; i<boosts.Length; i++) {
					boostBorders[i].SetActive(false);
				}
				
				boostBorders[num-1].SetActive(true);
				
				// The label shows the gold left after the price, e.g. 300 gold and a price of 120
				// shows 180. GameData.gold itself is not changed here.
				playerGoldLabel.GetComponent<tk2dTextMesh>().text=(gameData.GetComponent<GameData>().gold-gameData.GetComponent<BoostData>().boostPrices[num-1]).ToString();
			} else {
				AudioController.Play("Sound_UI_2");
			}
		} else {
			AudioController.Play("Sound_UI_2");
			
			gameData.GetComponent<GameData>().boost=0;
			
			for (int i=0; i<boosts.Length; i++) {
				boostBorders[i].SetActive(false);
			}
			
			playerGoldLabel.GetComponent<tk2dTextMesh>().text=gameData.GetComponent<GameData>().gold.ToString();
		}
		
		playerGoldLabel.GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// Handler names map to slots out of declaration order: speed 1, distraction 2, bomb 3, healing
	/// 4, flamethrower 5.
	/// </summary>
	void OnBoostHealing() {
		SelectBoost(4);
	}
	
	void OnBoostSpeed() {
		SelectBoost(1);
	}
	void OnBoostDistraction() {
		SelectBoost(2);
	}
	void OnBoostBomb() {
		SelectBoost(3);
	}
	void OnBoostFlamethrower() {
		SelectBoost(5);
	}
}
