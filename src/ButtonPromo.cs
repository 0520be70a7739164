/*
 * Promo tile whose look comes from GameData.promoUsed[promoNum]. Used promos get the plain frame
 * and a thank-you label, while unused ones get the gold frame, shine and a localized name. A click
 * broadcasts OpenOffer with the number and used flag, except for promo 3. Any CloseOffer message
 * redraws the tile. Listeners follow OnEnable and OnDisable, so a tile that is disabled when
 * CloseOffer arrives is not redrawn.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ButtonPromo : MonoBehaviour {
	
	public GameObject gameData;
	
	public GameObject promoIcon;
	public tk2dSpriteCollectionData iconSpriteCollection;
	public GameObject promoFrame;
	public tk2dSpriteCollectionData frameSpriteCollection;
	public GameObject promoShine;
	public GameObject promoLabel;
	
	public int promoNum;
	public bool promoUsed;
	
	void Awake() {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}
	
	// Use this for initialization
	void Start () {
		RefreshButton();
	}
	
	void OnEnable() {
		Messenger.AddListener<int, bool>("CloseOffer", OnCloseOffer);
	}
	
	void OnDisable() {
		Messenger.RemoveListener<int, bool>("CloseOffer", OnCloseOffer);
	}
	
	void OnClick() {
		
		Debug.Log("OnClick");
		// Promo 3 opens no offer from here. RefreshButton still shows it as used, finished or
		// open.
		if (promoNum != 3) {
			Messenger.Broadcast<int, bool>("OpenOffer", promoNum, promoUsed);
		}
	}
	
	// Message
	void OnCloseOffer(int num, bool used) {
		
		if (used && num == promoNum) {
		}
		
		// Every CloseOffer redraws this tile, whichever promo it names, since the state is reread
		// from GameData.
		RefreshButton();
	}
	
	private void RefreshButton() {
		promoUsed = gameData.GetComponent<GameData>().promoUsed[promoNum];
		
		if (promoUsed) {
			promoFrame.GetComponent<tk2dSprite>().spriteId = promoFrame.GetComponent<tk2dSprite>().GetSpriteIdByName("shop_frame_small");
			promoShine.SetActive(false);
			promoLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("promoThankYou");
			promoLabel.GetComponent<tk2dTextMesh>().Commit();
		} else {
			// Promo 3 counts as finished once all three chapterCashGiven flags are set. For
			// example, the flags true, true, false keep it gold.
			if (promoNum == 3 && gameData.GetComponent<GameData>().chapterCashGiven[0] && gameData.GetComponent<GameData>().chapterCashGiven[1] && gameData.GetComponent<GameData>().chapterCashGiven[2]) {
				promoFrame.GetComponent<tk2dSprite>().spriteId = promoFrame.GetComponent<tk2dSprite>().GetSpriteIdByName("shop_frame_small");
				promoShine.SetActive(false);
				promoLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("promoVeryNice");
				promoLabel.GetComponent<tk2dTextMesh>().Commit();
			} else {
				promoFrame.GetComponent<tk2dSprite>().spriteId = promoFrame.GetComponent<tk2dSprite>().GetSpriteIdByName("shop_frame_small_gold");
				promoShine.SetActive(true);
				// The key is built from the number (promoAndroidName2 for promo 2), and each
				// literal backslash-n pair becomes a real line break.
				promoLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("promoAndroidName"+promoNum).Replace("\\n", "\n");
				promoLabel.GetComponent<tk2dTextMesh>().Commit();
			}	
		}
	}
}
