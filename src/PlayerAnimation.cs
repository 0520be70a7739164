/*
 * Keeps the player's weapon and cosmetic headgear overlays in step with the animated player
 * sprite. Start picks the weapon sprite from PlayerFire's weapon number and level, and the
 * headgear from the saved cosmetic ID. Every FixedUpdate then reads the player's current frame and
 * moves, swaps or hides the overlays to match it. Run clips are chosen from
 * PlayerController.playerSpeed when a speed change is broadcast, and again when a melee clip
 * reaches its seventh frame. A melee broadcast starts the clip for PlayerFire's melee level.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour {
	public GameObject playerSprite;
	/// <summary>
	/// The Obj fields are the objects that get moved and shown or hidden; the Sprite fields hold
	/// the tk2d sprites whose frame is swapped.
	/// </summary>
	public GameObject weaponObj;
	public GameObject weaponSprite;
	public GameObject cosmeticHeadgearObj;
	public GameObject cosmeticHeadgearSprite;
	
	public tk2dSpriteCollectionData spriteCollectionPlayer;
	public tk2dSpriteCollectionData spriteCollectionWeapon;
	public tk2dSpriteCollectionData spriteCollectionHead;
	
	/// <summary>
	/// Zero means no headgear: the head object is hidden and the per-step head placement is
	/// skipped. Any positive value selects sprites named cosm_head_&lt;ID&gt;_&lt;frame&gt;.
	/// </summary>
	public int cosmeticHeadgearID;
	
	/// <summary>
	/// Both subscriptions are removed in OnDisable, so a disabled player ignores speed and melee
	/// broadcasts.
	/// </summary>
	void OnEnable() {
		Messenger.AddListener<float, float>("ChangePlayerSpeed", OnChangePlayerSpeed);
		Messenger.AddListener("PerformMeleeAnimation", OnPerformMeleeAnimation);
		
	}
	
	void OnDisable() {
		Messenger.RemoveListener<float, float>("ChangePlayerSpeed", OnChangePlayerSpeed);
		Messenger.RemoveListener("PerformMeleeAnimation", OnPerformMeleeAnimation);
	}
	
	void Start () {
		// Relies on PlayerController.Awake having already found the Game Data object; Awake runs
		// before any Start, so gameData is set by now.
		cosmeticHeadgearID = GetComponent<PlayerController>().gameData.GetComponent<GameData>().cosmeticHead;
		
		// The weapon sprite is only chosen here, so a weapon change later in the run does not
		// alter it.
		CheckWeaponSprite();
		CheckHeadSprite();
	}
	
	void FixedUpdate () {
		// Runs every physics step rather than once per clip, because the overlays must follow each
		// frame of the player animation.
		CheckWeaponPosition();
		
		if (cosmeticHeadgearID > 0) {
			CheckHeadPosition();
		}
		
		// Checked after the overlays are placed, so the last melee frame still gets its weapon
		// offset before the run clip is restarted.
		CheckMeleeFinish();
	}
	
	/// <summary>
	/// The penalty and duration are ignored. The clip comes from playerSpeed as it stands when this
	/// listener runs, which depends on whether PlayerController's own ChangePlayerSpeed handler has
	/// already scaled it.
	/// </summary>
	void OnChangePlayerSpeed (float penalty, float duration) {
		CheckPlayerSpriteSpeed();
	}
	
	void CheckWeaponSprite () {
		// Looks up the frame by name, e.g. weaponNum 2 and weaponLvl 3 give "weapon2_3".
		weaponSprite.GetComponent<tk2dSprite>().spriteId = weaponSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("weapon" + GetComponent<PlayerFire>().weaponNum + "_" + GetComponent<PlayerFire>().weaponLvl);
	}
	
	void CheckHeadSprite () {
		if (cosmeticHeadgearID > 0) {
			cosmeticHeadgearObj.SetActive(true);
			// Frame 1 of the headgear set, e.g. ID 4 gives "cosm_head_4_1"; CheckHeadPosition
			// later switches to frames 2 and 3 during melee.
			cosmeticHeadgearSprite.GetComponent<tk2dSprite>().spriteId = cosmeticHeadgearSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("cosm_head_" + cosmeticHeadgearID + "_" + 1);
		} else {
			cosmeticHeadgearObj.SetActive(false);
		}
	}
	
	void CheckPlayerSpriteSpeed () {
		// Compared against the default speed of 100 set in PlayerController.Start. A penalty of 2
		// gives 100 × 0.8 = 80 and the slow clip, a penalty of -3 gives 130 and the fast clip, and
		// only exactly 100 plays the normal clip.
		if (GetComponent<PlayerController>().playerSpeed > 100) {
			playerSprite.GetComponent<tk2dAnimatedSprite>().Play("PlayerRunFast");
		} else if (GetComponent<PlayerController>().playerSpeed < 100) {
			playerSprite.GetComponent<tk2dAnimatedSprite>().Play("PlayerRunSlow");
		} else {
			playerSprite.GetComponent<tk2dAnimatedSprite>().Play("PlayerRunNormal");
		}
	}
	
	void CheckWeaponPosition () {
		// Shown first and hidden again in the final else, so any frame not listed below leaves the
		// weapon hidden for that step.
		weaponObj.SetActive(true);
	
		// Each branch matches one named frame to a local offset; only x and z change, with y fixed
		// at 1. The eight run frames come first, then the sixth and seventh frames of the three
		// melee clips.
		if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run1")) {
			weaponObj.transform.localPosition = new Vector3(0.7f, 1f, 3.7f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run2")) {
			weaponObj.transform.localPosition = new Vector3(1f, 1f, 2.7f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run3")) {
			weaponObj.transform.localPosition = new Vector3(1f, 1f, 2.2f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run4")) {
			weaponObj.transform.localPosition = new Vector3(1f, 1f, 1.7f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run5")) {
			weaponObj.transform.localPosition = new Vector3(1f, 1f, 2f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run6")) {
			weaponObj.transform.localPosition = new Vector3(1f, 1f, 3.2f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run7")) {
			weaponObj.transform.localPosition = new Vector3(0.8f, 1f, 4.2f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run8")) {
			weaponObj.transform.localPosition = new Vector3(0.8f, 1f, 3.8f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee1_6")) {
			weaponObj.transform.localPosition = new Vector3(0f, 1f, 3.5f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee2_6")) {
			weaponObj.transform.localPosition = new Vector3(0f, 1f, 3.5f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee3_6")) {
			weaponObj.transform.localPosition = new Vector3(0f, 1f, 3.5f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee1_7")) {
			weaponObj.transform.localPosition = new Vector3(0f, 1f, 2.7f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee2_7")) {
			weaponObj.transform.localPosition = new Vector3(0f, 1f, 2.7f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee3_7")) {
			weaponObj.transform.localPosition = new Vector3(0f, 1f, 2.7f);
		} else {
			weaponObj.SetActive(false);
		}
	}
	
	void CheckHeadPosition () {
		// Reset to the default frame and made visible every step. The melee branches below
		// override the frame and the else hides it, so the head never keeps a stale melee frame.
		cosmeticHeadgearObj.SetActive(true);
		cosmeticHeadgearSprite.GetComponent<tk2dSprite>().spriteId = cosmeticHeadgearSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("cosm_head_" + cosmeticHeadgearID + "_" + 1);

		if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run1")) {
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.6f, 1f, 8.9f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run2")) {
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.78f, 1f, 7.7f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run3")) {
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.78f, 1f, 7.1f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run4")) {
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.54f, 1f, 6.2f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run5")) {
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.47f, 1f, 6.6f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run6")) {
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.71f, 1f, 7.9f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run7")) {
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.63f, 1f, 9.1f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("player_run8")) {
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.58f, 1f, 8.9f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee1_1")) {
			cosmeticHeadgearSprite.GetComponent<tk2dSprite>().spriteId = cosmeticHeadgearSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("cosm_head_" + cosmeticHeadgearID + "_" + 2);
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.46f, 1f, 5.2f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee2_1")) {
			cosmeticHeadgearSprite.GetComponent<tk2dSprite>().spriteId = cosmeticHeadgearSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("cosm_head_" + cosmeticHeadgearID + "_" + 2);
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.46f, 1f, 5.2f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee3_1")) {
			cosmeticHeadgearSprite.GetComponent<tk2dSprite>().spriteId = cosmeticHeadgearSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("cosm_head_" + cosmeticHeadgearID + "_" + 2);
			cosmeticHeadgearObj.transform.localPosition = new Vector3(0.46f, 1f, 5.2f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee1_5")) {
			cosmeticHeadgearSprite.GetComponent<tk2dSprite>().spriteId = cosmeticHeadgearSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("cosm_head_" + cosmeticHeadgearID + "_" + 3);
			cosmeticHeadgearObj.transform.localPosition = new Vector3(-0.1f, 1f, 5.07f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee2_5")) {
			cosmeticHeadgearSprite.GetComponent<tk2dSprite>().spriteId = cosmeticHeadgearSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("cosm_head_" + cosmeticHeadgearID + "_" + 3);
			cosmeticHeadgearObj.transform.localPosition = new Vector3(-0.1f, 1f, 5.07f);
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee3_5")) {
			cosmeticHeadgearSprite.GetComponent<tk2dSprite>().spriteId = cosmeticHeadgearSprite.GetComponent<tk2dSprite>().GetSpriteIdByName("cosm_head_" + cosmeticHeadgearID + "_" + 3);
			cosmeticHeadgearObj.transform.localPosition = new Vector3(-0.1f, 1f, 5.07f);
		} else {
			// Frames with no entry, such as melee frames other than 1 and 5, hide the headgear for
			// that step.
			cosmeticHeadgearObj.SetActive(false);
		}
	}
	
	void OnPerformMeleeAnimation () {
		// The clip name is built from PlayerFire.meleeLevel, e.g. level 2 plays "PlayerMelee2".
		// Nothing here limits the level to the 1 to 3 that CheckMeleeFinish watches for.
		playerSprite.GetComponent<tk2dAnimatedSprite>().Play("PlayerMelee" + GetComponent<PlayerFire>().meleeLevel);
	}
	
	void CheckMeleeFinish () {
		// Reaching a seventh melee frame is treated as the end of the attack and hands back to the
		// run clip matching the current speed. A clip that never shows one of these three frames
		// keeps playing.
		if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee1_7")) {
			CheckPlayerSpriteSpeed();
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee2_7")) {
			CheckPlayerSpriteSpeed();
		} else if (playerSprite.GetComponent<tk2dAnimatedSprite>().spriteId == playerSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("melee3_7")) {
			CheckPlayerSpriteSpeed();
		}
	}
}
