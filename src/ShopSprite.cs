/*
 * Shows the "new" badge if any GameData.newItems entry is true, checked once at Start.
 */
using UnityEngine;

public class ShopSprite : MonoBehaviour {
	public GameObject gameData;
	public GameObject spriteNew;	
	
	public bool newItemFound;
	
	// Use this for initialization
	void Awake () {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}
	
	void Start() {
		CheckNewItems();
	}
	
	void CheckNewItems() {
		newItemFound = false;
		// It keeps scanning after a match; any single true entry is enough.
		for(int i = 0; i < gameData.GetComponent<GameData>().newItems.Length; i++) {
			if(gameData.GetComponent<GameData>().newItems[i])
				newItemFound = true;
		}
		
		Debug.Log (spriteNew);
		
		if(newItemFound) {
			Debug.Log("FOUND");
			if(!spriteNew.activeInHierarchy)
				spriteNew.SetActive(true);
		} else {
			Debug.Log("NOT FOUND");
			if(spriteNew.activeInHierarchy)
				spriteNew.SetActive(false);
		}
	}
}
