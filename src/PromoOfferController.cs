/*
 * Shows a promotional offer panel for one of three promos, pays a cash reward when one is opened
 * unused, and handles the panel's Yes and No choices through Messenger events. OpenOffer swaps the
 * scroll view camera for the panel and fills in the label and icon. PromoClickYes opens the
 * promo's link. Both choices end by broadcasting CloseOffer, which restores the camera. Holding
 * Escape reloads the shop scene.
 */
using UnityEngine;

public class PromoOfferController : MonoBehaviour {

	public GameObject gameData;
	public GameObject scrollViewCamera;
	public GameObject promoIcon;
	public tk2dSpriteCollectionData spriteCollection;
	public GameObject promoLabel;
	public int promoNum;
	public bool promoUsed;
	/// <summary>
	/// Start rebuilds both arrays, so any inspector values are overwritten; each index matches
	/// promo number 0 to 2.
	/// </summary>
	public int[] cashAmt;
	public string[] linkUrl;

	//local variables
	public GameObject promoOfferGameObject;

	void Awake () {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}

	void Start () {
		cashAmt = new int[3];
		cashAmt[0] = 3;
		cashAmt[1] = 3;
		cashAmt[2] = 3;
		
		linkUrl = new string[3];
		linkUrl[0] = "https://www.facebook.com/ExampleStudioGames";
		linkUrl[1] = "https://twitter.com/examplestudiogames";
		// Outside the editor the third link uses a market: store scheme; in the editor it falls
		// back to a web address.
		if (Application.isEditor)
		{
			linkUrl[2] = "https://www.facebook.com/ExampleStudioGames";
		}
		else
		{
		linkUrl[2] = "market://details?id=com.example.cutekill";
		}
		
		// The panel starts hidden, and only OpenOffer shows it.
		promoOfferGameObject.SetActive(false);
	}
	
	/// <summary>
	/// GetKey is true on every step while the key is held, so the scene load can be requested more
	/// than once.
	/// </summary>
	void FixedUpdate () {
		if(Input.GetKey (KeyCode.Escape)){
			Application.LoadLevel ("RBRShop");
		}
	}

	// Subscribe to events
	void OnEnable()
	{
		Messenger.AddListener<int, bool>("OpenOffer", OnOpenOffer);
		Messenger.AddListener<int, bool>("CloseOffer", OnCloseOffer);
		Messenger.AddListener("PromoClickYes", OnPromoClickYes);
		Messenger.AddListener("PromoClickNo", OnPromoClickNo);
	}

	// Unsubscribe to events
	void OnDisable()
	{
		Messenger.RemoveListener<int, bool>("OpenOffer", OnOpenOffer);    
		Messenger.RemoveListener<int, bool>("CloseOffer", OnCloseOffer);   
		Messenger.RemoveListener("PromoClickYes", OnPromoClickYes);    
		Messenger.RemoveListener("PromoClickNo", OnPromoClickNo);
	}

	/// <summary>
	/// Each case picks a description key ending in 0 when the promo was already used, or in 1 after
	/// granting the reward, and sets a fixed icon. For example, num 1 with used false adds
	/// cashAmt[1] = 3 to GameData cash, marks promoUsed[1], and shows promoAndroidDesc11 with
	/// icon_follow. A num outside 0 to 2 shows the panel with whatever text and icon it had before.
	/// </summary>
	void OnOpenOffer(int num, bool used)
	{		
		promoOfferGameObject.SetActive(true);
		scrollViewCamera.SetActive(false);
		
		promoNum = num;
		promoUsed = used;
		switch(num)
		{
		case 0:
			if(used == true)
				promoLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("promoAndroidDesc00").Replace ("\\n","\n");
			else
			{
				// The reward is granted as soon as the panel opens, before the player chooses Yes
				// or No.
				gameData.GetComponent<GameData>().cash += cashAmt[num];
				gameData.GetComponent<GameData>().promoUsed[num] = true;
				AudioController.Play("Sound_UI_Buy");
				promoLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("promoAndroidDesc01").Replace ("\\n","\n");
			}
			promoLabel.GetComponent<tk2dTextMesh>().Commit();
			promoIcon.GetComponent<tk2dSprite>().spriteId = promoIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_like");
			break;
		case 1:
			if(used == true)
				promoLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("promoAndroidDesc10").Replace ("\\n","\n");
			else
			{
				gameData.GetComponent<GameData>().cash += cashAmt[num];
				gameData.GetComponent<GameData>().promoUsed[num] = true;
				AudioController.Play("Sound_UI_Buy");
				promoLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("promoAndroidDesc11").Replace ("\\n","\n");
			}
			promoLabel.GetComponent<tk2dTextMesh>().Commit();
			promoIcon.GetComponent<tk2dSprite>().spriteId = promoIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_follow");
			break;
		case 2:
			if(used == true)
				promoLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("promoAndroidDesc20").Replace ("\\n","\n");
			else
			{
				gameData.GetComponent<GameData>().cash += cashAmt[num];
				gameData.GetComponent<GameData>().promoUsed[num] = true;
				AudioController.Play("Sound_UI_Buy");
				promoLabel.GetComponent<tk2dTextMesh>().text = Localization.instance.Get("promoAndroidDesc21").Replace ("\\n","\n");
			}
			promoLabel.GetComponent<tk2dTextMesh>().Commit();
			promoIcon.GetComponent<tk2dSprite>().spriteId = promoIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_review");
			break;
		}
	}
	
	void OnCloseOffer(int num, bool used)
	{		
		promoOfferGameObject.SetActive(false);
		scrollViewCamera.SetActive(true);
	}
	
	void OnPromoClickYes()
	{
		if (promoNum != 0)
			Application.OpenURL(linkUrl[promoNum]);
		else
		{
			// The level time is read before OpenURL and again after it, to tell whether opening
			// the page suspended the app.
			float time = Time.timeSinceLevelLoad;
			Application.OpenURL("fb://page/000000000000000");
			
			// If the START OF THIS is too small, the app would be unfocused and therefore must wait for app to return to focus
			// If the START OF THIS is too big, when returning to app, would re-open the browser session
			// basically, pause depends on how fast the app is paused or not
			if(Time.timeSinceLevelLoad - time <= 1.0f)
			{				
				Application.OpenURL("https://www.facebook.com/ExampleStudioGames");
			}
		}
		
		// used is sent as true, but OnCloseOffer ignores both of its arguments.
		Messenger.Broadcast<int, bool>("CloseOffer", promoNum, true);
	}
	
	void OnPromoClickNo()
	{
		// The type arguments are inferred as int and bool, which matches the CloseOffer listener.
		Messenger.Broadcast("CloseOffer", promoNum, false);
	}
}
