/*
 * Shows four weapon slots, choosing each slot's sprites from its GameData weapon level, and
 * restores the highlight of the weapon already stored. It then handles SelectWeapon broadcasts.
 * GameData.weapon packs slot and level into one number. Selecting a slot at level 0 broadcasts
 * OpenLoadoutWarning instead of changing the weapon.
 */
using UnityEngine;

public class LoadoutController : MonoBehaviour {
	public GameObject gameData;
	public GameObject loadoutMenu;
	
	public GameObject[] weapons;
	public GameObject[] weaponSprites;
	public GameObject[] weaponLevel;
	
	public GameObject[] weaponHighlights;
	
	public GameObject notification;
	
	public tk2dSpriteCollectionData[] spriteCollectionWeapons;
	public tk2dSpriteCollectionData[] spriteCollectionFrames;
	
	void Awake() {
		gameData=GameObject.FindGameObjectWithTag("Game Data");
	}
	
	/// <summary>
	/// Listening follows the enable state, so a disabled loadout menu ignores SelectWeapon.
	/// </summary>
	void OnEnable() {
		Messenger.AddListener<int>("SelectWeapon", OnSelectWeapon);
	}
	
	void OnDisable() {
		Messenger.RemoveListener<int>("SelectWeapon", OnSelectWeapon);
	}
	
	void Start () {		
		spriteCollectionWeapons=new tk2dSpriteCollectionData[4];
		spriteCollectionFrames=new tk2dSpriteCollectionData[4];
		
		for (int i=0; i<4; i++) {
			
		}
		
		AudioController.Play("Sound_UI_Weapon");
		
		CheckLoadout();
		SelectLastWeapon();
	}
		
	void CheckLoadout() {
		for (int i=0; i<4; i++) {
			if (gameData.GetComponent<GameData>().weaponLevels[i]>0) {
				// Sprite names are built as weapon{slot}_{level} and frame_upgrade_{level}, e.g.
				// slot 2 at level 3 gives weapon2_3. Level 0 uses the _0 sprites.
				weaponSprites[i].GetComponent<tk2dSprite>().spriteId=weaponSprites[i].GetComponent<tk2dSprite>().GetSpriteIdByName("weapon"+(i+1)+"_"+gameData.GetComponent<GameData>().weaponLevels[i]);
				weaponLevel[i].GetComponent<tk2dSprite>().spriteId=weaponLevel[i].GetComponent<tk2dSprite>().GetSpriteIdByName("frame_upgrade_"+gameData.GetComponent<GameData>().weaponLevels[i]);
			} else {
				weaponSprites[i].GetComponent<tk2dSprite>().spriteId=weaponSprites[i].GetComponent<tk2dSprite>().GetSpriteIdByName("weapon"+(i+1)+"_0");
				weaponLevel[i].GetComponent<tk2dSprite>().spriteId=weaponLevel[i].GetComponent<tk2dSprite>().GetSpriteIdByName("frame_upgrade_0");
			}
		}
	}
	
	/// <summary>
	/// Reverses the packing done in OnSelectWeapon: values 1-4 give slot 1, 5-8 slot 2, 9-12 slot
	/// 3, and above 12 slot 4. For example, 10 gives slot 3.
	/// </summary>
	void SelectLastWeapon() {
		if (gameData.GetComponent<GameData>().weapon>12) {
			OnSelectWeapon(4);
		} else if (gameData.GetComponent<GameData>().weapon>8) {
			OnSelectWeapon(3);
		} else if (gameData.GetComponent<GameData>().weapon>4) {
			OnSelectWeapon(2);
		} else {
			OnSelectWeapon(1);
		}
	}
	
	void OnSelectWeapon(int num) {
		if (gameData.GetComponent<GameData>().weaponLevels[num-1]>0) {
			AudioController.Play("Sound_UI_Weapon");
			
			// Packed as (slot-1)*4+level, e.g. slot 3 at level 2 stores 10.
			gameData.GetComponent<GameData>().weapon=(num-1)*4+gameData.GetComponent<GameData>().weaponLevels[num-1];
			
			for (int i=0; i<weaponHighlights.Length; i++) {
				weaponHighlights[i].SetActive(false);
			}
			
			weaponHighlights[num-1].SetActive(true);
		} else {
			Debug.Log("Warning");
			// LoadoutWarningController listens for this message and opens its panel for the same
			// slot.
			Messenger.Broadcast<int>("OpenLoadoutWarning", num);
		}
	}
}
