/*
 * Drives one expandable row of the shop list. A click first broadcasts "DeselectAllItems" so every
 * other row collapses, then toggles this row and broadcasts "ToggleItem" so the list controller
 * can move the rows below it. When the row opens it moves the scroll camera if needed and
 * refreshes its purchase slots. On "UpdateItemInfo" it reads the current levels from the
 * controller and redraws its labels and icons. Weapons use itemNum 1 to 4 and index
 * weaponLevels[itemNum-1]; every other itemNum indexes upgradeLevels[itemNum-5].
 */
using UnityEngine;

public class ShopSelectionButton : MonoBehaviour {
	/// <summary>
	/// Found by tag in Start and again on each "UpdateItemInfo"; ShopSelectionController.Start also
	/// assigns it.
	/// </summary>
	public GameObject controller;
	public GameObject camera;
	
	public GameObject expanded;
	public GameObject[] buttonsPurchase;
	public GameObject[] spritesFrame;
	public GameObject[] spritesIcon;
	public GameObject[] spritesPadlock;
	public GameObject[] spritesShine;
	
	public GameObject spriteShopFrame;
	public GameObject spriteShopShine;
	
	public GameObject[] currentLevelsIcon;
	public GameObject[] currentLevelsLevel;
	public GameObject labelLevel;
	public GameObject[] labelNames;
	public GameObject labelDesc;
	
	public int itemNum;
	public int itemType; // 0 = Weapon; 1 = Upgrade; 2 = Premium
	public bool selected;
	/// <summary>
	/// Header rows get a taller collider and different camera thresholds in SelectItem,
	/// DeselectItem, CheckCamera and ShiftCameraUp.
	/// </summary>
	public bool header;
	
	public tk2dSpriteCollectionData spriteCollectionShopFrame;
	
	public tk2dSpriteCollectionData[] spriteCollectionsButton;
	public tk2dSpriteCollectionData[] spriteCollectionsIcon;
	public tk2dSpriteCollectionData[] spriteCollectionsLevel;

	void Awake () {			
	}
	
	void OnEnable() {
		// Subscribing here and unsubscribing in OnDisable means an inactive row gets no
		// broadcasts.
		Messenger.AddListener("UpdateItemInfo", OnUpdateItemInfo);
		Messenger.AddListener<int>("DeselectAllItems", OnDeselectAllItems);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("UpdateItemInfo", OnUpdateItemInfo);
		Messenger.RemoveListener<int>("DeselectAllItems", OnDeselectAllItems);
	}
	
	void Start() {
		controller = GameObject.FindGameObjectWithTag("listSelection");
		
		for(int i = 0; i < buttonsPurchase.Length; i++) {
			// Gives each purchase button a link back to this row, so a purchase can reach this
			// row's OpenConfirmation or OpenWarning.
			buttonsPurchase[i].GetComponent<ButtonPurchase>().selection = gameObject;	
		}
		
		// Every row starts collapsed, with the small collider.
		DeselectItem();
	}
	
	void OnClick() {
		// Sent before the toggle and with this row's own number, so OnDeselectAllItems collapses
		// every other row but leaves this row's selected flag as it was for the check below.
		Messenger.Broadcast<int>("DeselectAllItems", itemNum);
		if(selected)	
			DeselectItem();
		else
			SelectItem();
		
		// Sent after the toggle, so the controller gets the new state and can shift the rows below
		// only when this row is open.
		Messenger.Broadcast<int, bool>("ToggleItem", itemNum, selected);
		
		if(selected == true)
			CheckCamera();
		
		// Does nothing when the row has just closed, because each branch of CheckButtons requires
		// selected.
		CheckButtons();
	}
	
	void OnDeselectAllItems(int except) {
		if(except != itemNum) {
			DeselectItem();
		}
	}
	
	// SELECTION		
	void SelectItem() {
		selected = true;
		
		expanded.SetActive(true);
		// Turning on the parent does not turn on children that were switched off one by one, so
		// each direct child is reactivated here.
		foreach (Transform child in expanded.transform) {
			child.gameObject.SetActive(true);
		}
		
		for(int i = 0; i < spritesShine.Length; i++) {
			spritesShine[i].GetComponent<tk2dAnimatedSprite>().PlayFromFrame(1);
		}
		
		// The top edge of the collider stays at +15 while the bottom moves down over the open
		// panel. A non-header row goes from center 0, height 30 (-15..15) to center -15, height 60
		// (-45..15). A header row goes from -35..15 to -65..15.
		if(header) { 
			GetComponent<BoxCollider>().size = new Vector3(120f, 80f, 30f);
			GetComponent<BoxCollider>().center = new Vector3(0f, -25f, 0f);
		} else {
			GetComponent<BoxCollider>().size = new Vector3(120f, 60f, 30f);
			GetComponent<BoxCollider>().center = new Vector3(0f, -15f, 0f);
		}
	}
	
	void DeselectItem() {
		selected = false;
		
		expanded.SetActive(false);
		
		if(header) { 
			GetComponent<BoxCollider>().size = new Vector3(120f, 50f, 30f);
			GetComponent<BoxCollider>().center = new Vector3(0f, -10f, 0f);
		} else {
			GetComponent<BoxCollider>().size = new Vector3(120f, 30f, 30f);
			GetComponent<BoxCollider>().center = new Vector3(0f, 0f, 0f);
		}
	}
	
	/// <summary>
	/// Asks for confirmation only when the owned level is below the requested one; otherwise it
	/// sends "OpenWarning" with true. Example: weaponLevels[0] = 2 gives a warning for level 2 and
	/// a confirmation for level 3. Types 1 and 2 both read upgradeLevels. Any other type sends
	/// nothing.
	/// </summary>
	public void OpenConfirmation(int level) {
		if(itemType == 0) {
			if(controller.GetComponent<ShopSelectionController>().weaponLevels[itemNum-1] < level)
				Messenger.Broadcast<int, int, int>("OpenConfirmation", itemNum, level, itemType);
			else
				Messenger.Broadcast<bool, int, int>("OpenWarning", true, itemNum, level);
		} else if(itemType == 1 || itemType == 2) {
			if(controller.GetComponent<ShopSelectionController>().upgradeLevels[itemNum-5] < level) 
				Messenger.Broadcast<int, int, int>("OpenConfirmation", itemNum, level, itemType);
			else
				Messenger.Broadcast<bool, int, int>("OpenWarning", true, itemNum, level);
		}
	}
	
	public void OpenWarning(int level) {
		Debug.Log("OpenWarning");
		// The false flag makes ShopWarningController show the locked message with the chapter and
		// level that unlock this slot.
		Messenger.Broadcast<bool, int, int>("OpenWarning", false, itemNum, level);
	}
	
	/// <summary>
	/// Slot i is level i+1. For each slot it sets the icon, hides the padlock if the slot may be
	/// bought, and makes a slot shine if it is not yet owned and has no padlock. Padlocks are only
	/// switched off here, never on.
	/// </summary>
	void CheckButtons() {	
		if(itemType == 0 && selected == true) {
			
			spriteCollectionsButton = new tk2dSpriteCollectionData[4];
			
			for(int i = 0; i < 4; i++) {
				
				spritesShine[i].SetActive(false);
				buttonsPurchase[i].GetComponent<AnimateScale>().isAnimating = false;
				// For example, weapon 3, slot 1 uses the sprite "weapon3_2".
				spritesIcon[i].GetComponent<tk2dSprite>().spriteId = spritesIcon[i].GetComponent<tk2dSprite>().GetSpriteIdByName("weapon"+itemNum+"_"+(i+1));
				
				// This reads row itemNum-1 and column i+1 of the unlock table that
				// ShopSelectionController.CheckItemLevelUnlocked builds.
				if(controller.GetComponent<ShopSelectionController>().itemLevelUnlocked[itemNum-1,i+1]) {	
					if(controller.GetComponent<ShopSelectionController>().weaponLevels[itemNum-1] >= i)
						spritesPadlock[i].SetActive(false);
					else {
						// The last slot loses its padlock once it is unlocked, even when the
						// levels before it are not owned.
						if(i == 3) {
							spritesPadlock[i].SetActive(false);
						}
					}
				} else {
					// Once the weapon reaches the top level 4, every padlock is removed, even on
					// locked slots.
					if(controller.GetComponent<ShopSelectionController>().weaponLevels[itemNum-1] == 4)
						spritesPadlock[i].SetActive(false);
				}
				
				
				// Worked case: with level 1, slot 0 gets no shine (1 > 0), while slots 1 to 3
				// shine if their padlocks are off.
				if(controller.GetComponent<ShopSelectionController>().weaponLevels[itemNum-1] <= i) {
					if(!spritesPadlock[i].activeInHierarchy) {
						spritesShine[i].SetActive(true);
						// The last slot can shine, but its button never pulses.
						if(i != 3) {
							buttonsPurchase[i].GetComponent<AnimateScale>().isAnimating = true;
						}
					}
				}
			}
		} else if(itemType == 1 && selected == true) {
			
			spriteCollectionsButton = new tk2dSpriteCollectionData[3];
			
			for(int i = 0; i < 3; i++) {
				
				spritesShine[i].SetActive(false);
				buttonsPurchase[i].GetComponent<AnimateScale>().isAnimating = false;
				// Upgrade icons are numbered from 1, so itemNum 5 uses "upgrade1_*".
				spritesIcon[i].GetComponent<tk2dSprite>().spriteId = spritesIcon[i].GetComponent<tk2dSprite>().GetSpriteIdByName("upgrade"+(itemNum-4)+"_"+(i+1));
				
				if(controller.GetComponent<ShopSelectionController>().itemLevelUnlocked[itemNum-1,i+1]) {	
					if(controller.GetComponent<ShopSelectionController>().upgradeLevels[itemNum-5] >= i)
						spritesPadlock[i].SetActive(false);
					else {
						if(i == 2) {
							spritesPadlock[i].SetActive(false);
						}
					}
				} else {
					// Upgrades top out at level 3, so at 3 every padlock is removed.
					if(controller.GetComponent<ShopSelectionController>().upgradeLevels[itemNum-5] == 3)
						spritesPadlock[i].SetActive(false);
				}
				
				
				if(controller.GetComponent<ShopSelectionController>().upgradeLevels[itemNum-5] <= i) {
					if(!spritesPadlock[i].activeInHierarchy) {
						spritesShine[i].SetActive(true);
						if(i != 2) {
							buttonsPurchase[i].GetComponent<AnimateScale>().isAnimating = true;
						}
					}
				}
			}
		} else if(itemType == 2 && selected == true) {
			
			// A type-2 item has a single slot, and its padlock is always hidden.
			spritesShine[0].SetActive(false);
			buttonsPurchase[0].GetComponent<AnimateScale>().isAnimating = false;
			
			spriteCollectionsButton = new tk2dSpriteCollectionData[1];
			
			spritesIcon[0].GetComponent<tk2dSprite>().spriteId = spritesIcon[0].GetComponent<tk2dSprite>().GetSpriteIdByName("upgrade"+(itemNum-4)+"_1");
			spritesPadlock[0].SetActive(false);
			
			// The slot shines only while the item is unowned (level 0).
			if(controller.GetComponent<ShopSelectionController>().upgradeLevels[itemNum-5] < 1) {
				if(!spritesPadlock[0].activeInHierarchy) {
					spritesShine[0].SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// It finds the controller again by tag, then writes the name, level frame and icon for the
	/// current level into both entries of each array. Example: itemNum 7 at level 2 reads
	/// upgradeName[2,2] and shows "frame_upgrade_2" and "upgrade3_2".
	/// </summary>
	void OnUpdateItemInfo() {
		controller = GameObject.FindGameObjectWithTag("listSelection");
		
		spriteCollectionsLevel = new tk2dSpriteCollectionData[2];
		spriteCollectionsIcon = new tk2dSpriteCollectionData[2];
		
		if(itemNum < 5) {
			for(int i = 0; i < 2; i++) {
				labelNames[i].GetComponent<tk2dTextMesh>().text = controller.GetComponent<ShopSelectionController>().gameData.GetComponent<NameData>().weaponName[itemNum-1, controller.GetComponent<ShopSelectionController>().weaponLevels[itemNum-1]];
				labelNames[i].GetComponent<tk2dTextMesh>().Commit();
				currentLevelsLevel[i].GetComponent<tk2dSprite>().spriteId = currentLevelsLevel[i].GetComponent<tk2dSprite>().GetSpriteIdByName("frame_upgrade_"+controller.GetComponent<ShopSelectionController>().weaponLevels[itemNum-1]);
				currentLevelsIcon[i].GetComponent<tk2dSprite>().spriteId = currentLevelsIcon[i].GetComponent<tk2dSprite>().GetSpriteIdByName("weapon"+itemNum+"_"+controller.GetComponent<ShopSelectionController>().weaponLevels[itemNum-1]);
			}	
			
			labelDesc.GetComponent<tk2dTextMesh>().text = controller.GetComponent<ShopSelectionController>().gameData.GetComponent<NameData>().weaponDesc[itemNum-1, controller.GetComponent<ShopSelectionController>().weaponLevels[itemNum-1]];
			labelDesc.GetComponent<tk2dTextMesh>().Commit();
		} else {
			for(int i = 0; i < 2; i++) {
				Debug.Log("UPDATE ITEM INFO " + i);
				if(controller == null) {
					Debug.Log("CONTROLLER NULL");
				}				
				else {
					Debug.Log("CONTROLLER EXIST");
				}
				
				labelNames[i].GetComponent<tk2dTextMesh>().text = controller.GetComponent<ShopSelectionController>().gameData.GetComponent<NameData>().upgradeName[itemNum-5, controller.GetComponent<ShopSelectionController>().upgradeLevels[itemNum-5]];
				labelNames[i].GetComponent<tk2dTextMesh>().Commit();
				currentLevelsLevel[i].GetComponent<tk2dSprite>().spriteId = currentLevelsLevel[i].GetComponent<tk2dSprite>().GetSpriteIdByName("frame_upgrade_"+controller.GetComponent<ShopSelectionController>().upgradeLevels[itemNum-5]);
				currentLevelsIcon[i].GetComponent<tk2dSprite>().spriteId = currentLevelsIcon[i].GetComponent<tk2dSprite>().GetSpriteIdByName("upgrade"+(itemNum-4)+"_"+controller.GetComponent<ShopSelectionController>().upgradeLevels[itemNum-5]);

				Debug.Log("upgrade"+(itemNum-4)+"_"+controller.GetComponent<ShopSelectionController>().upgradeLevels[itemNum-5]);
			}
			
			labelDesc.GetComponent<tk2dTextMesh>().text = controller.GetComponent<ShopSelectionController>().gameData.GetComponent<NameData>().upgradeDesc[itemNum-5, controller.GetComponent<ShopSelectionController>().upgradeLevels[itemNum-5]];
			labelDesc.GetComponent<tk2dTextMesh>().Commit();
		}
		
		for(int i = 0; i < spritesShine.Length; i++) {
			// The shine animations restart from frame 1 so every row begins them together after a
			// refresh.
			spritesShine[i].GetComponent<tk2dAnimatedSprite>().PlayFromFrame(1);
		}
		
		// The slots are only redrawn if this row is currently open.
		CheckButtons();
	}
	
	/// <summary>
	/// It compares the camera's world y with the row's world y. For a non-header row at y = -2, a
	/// camera below -2.64 is moved down and a camera above -1.67 is moved up. Between those values
	/// it stays put.
	/// </summary>
	void CheckCamera() {
		if(header) {
			if(camera.transform.position.y < (transform.position.y - 0.64f)) {
				ShiftCameraDown();
			} else {
				if(camera.transform.position.y > (transform.position.y + 0.13f)) {
					ShiftCameraUp();
				}
			}
		} else {
			if(camera.transform.position.y < (transform.position.y - 0.64f)) {
				ShiftCameraDown();
			} else {
				if(camera.transform.position.y > (transform.position.y + 0.33f)) {
					ShiftCameraUp();
				}
			}
		}
	}
	
	void ShiftCameraUp() {
		if(header) {
			// The target is taken from the row's local y, not its world y.
			camera.transform.position = new Vector3(camera.transform.position.x, (transform.localPosition.y + 0.4f), camera.transform.position.z);
		}
		else {
			camera.transform.position = new Vector3(camera.transform.position.x, (transform.localPosition.y + 0.6f), camera.transform.position.z);
		}
	}
	
	void ShiftCameraDown() {
		camera.transform.position = new Vector3(camera.transform.position.x, transform.localPosition.y, camera.transform.position.z);
	}
}
