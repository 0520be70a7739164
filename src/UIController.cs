/*
 * Drives the gameplay HUD through Messenger events: ammo and score labels, a short screen flash on
 * damage, a status portrait, the pause screen, the stage label, and hiding all UI at EndDream. It
 * reads PlayerFire and PlayerController from the object tagged "Player Object", ScoreCalculator
 * from the "Level Controller" object, and LevelController from this same object. Listeners are
 * active from OnEnable to OnDisable. The portrait coroutines share isTempPortrait and
 * portraitChangeTime.
 */
using UnityEngine;
using System.Collections;

public class UIController : MonoBehaviour {
	
	public GameObject objPlayer;
	
	public GameObject allUI;
	public GameObject ammo;
	public GameObject currency;
	public GameObject objLevel;
	public GameObject screenBlink;
	public GameObject statusPortrait;
	
	public GameObject stageIndicator;
	
	public GameObject pauseButton;
	public GameObject pauseScreen;
	
	public bool isTempPortrait;
	public float portraitChangeTime;
	
	public GameObject labelStage;
	
	public bool gamePaused;
	
	public tk2dSpriteCollectionData spriteCollectionPortrait;
	public int spriteID;
	
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		Debug.Log("UI Controller");
		
		// Both lookups happen in Start, so handlers that read objPlayer or objLevel depend on
		// Start having run first.
		objPlayer=GameObject.FindGameObjectWithTag("Player Object");	
		objLevel=GameObject.FindGameObjectWithTag("Level Controller");	
		
		CheckStage(GetComponent<LevelController>().chapter,GetComponent<LevelController>().level,
					GetComponent<LevelController>().stage);
		
		// Both overlays start hidden. The pause screen comes back only through OnPauseGame with
		// show set to true.
		pauseScreen.SetActive(false);
		screenBlink.SetActive(false);
		Debug.Log("UI Controller 2");
	}
	
	void OnEnable() {
		Messenger.AddListener("PlayerLoseHealth", OnPlayerLoseHealth);	
		Messenger.AddListener("PlayerGainHealth", OnPlayerGainHealth);	
		
		Messenger.AddListener<int>("PlayerFire", OnAmmoUpdate);	
		Messenger.AddListener<int>("PlayerReload", OnAmmoUpdate);	
		
		Messenger.AddListener<int>("CurrencyUpdate", OnCurrencyUpdate);	
		
		Messenger.AddListener<int, float>("ChangeStatusPortrait", OnChangeStatusPortrait);	
		
		Messenger.AddListener("PlayerStartFire", OnPlayerStartFire);	
		
		Messenger.AddListener<bool>("PauseGame", OnPauseGame);	
		Messenger.AddListener("ResumeGame", OnResumeGame);	
		
		Messenger.AddListener("EndDream", OnEndDream);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("PlayerLoseHealth", OnPlayerLoseHealth);	
		Messenger.RemoveListener("PlayerGainHealth", OnPlayerGainHealth);
		
		Messenger.RemoveListener<int>("PlayerFire", OnAmmoUpdate);
		Messenger.RemoveListener<int>("PlayerReload", OnAmmoUpdate);
		
		Messenger.RemoveListener<int>("CurrencyUpdate", OnCurrencyUpdate);	
		
		Messenger.RemoveListener<int, float>("ChangeStatusPortrait", OnChangeStatusPortrait);
		Messenger.RemoveListener("PlayerStartFire", OnPlayerStartFire);
		
		Messenger.RemoveListener<bool>("PauseGame", OnPauseGame);	
		Messenger.RemoveListener("ResumeGame", OnResumeGame);	
		
		Messenger.RemoveListener("EndDream", OnEndDream);
	}
	
	void OnPlayerLoseHealth() {
		Debug.Log("LOSE HEALTH UI UPDATE");
		StartCoroutine(ScreenBlink(0.1f));
	}
	
	void OnPlayerGainHealth() {
		CheckStatusPortrait();
	}
	
	/// <summary>
	/// The int argument is ignored and the label always shows PlayerFire.ammo, so fire and reload
	/// messages can share this handler.
	/// </summary>
	void OnAmmoUpdate(int amt) {
		ammo.GetComponent<tk2dTextMesh>().text=objPlayer.GetComponent<PlayerFire>().ammo.ToString();
		ammo.GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// This handler also ignores its argument and shows ScoreCalculator.playerScore.
	/// </summary>
	void OnCurrencyUpdate(int amt) {
		currency.GetComponent<tk2dTextMesh>().text=objLevel.GetComponent<ScoreCalculator>().playerScore.ToString();
		currency.GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// Shows the flash object for duration seconds (0.1 when called from OnPlayerLoseHealth). Hits
	/// that overlap start separate coroutines, and the first one to finish hides the flash.
	/// </summary>
	IEnumerator ScreenBlink(float duration) {
		screenBlink.SetActive(true);
		
		yield return new WaitForSeconds(duration);
		
		screenBlink.SetActive(false);
	}
	
	void OnChangeStatusPortrait(int status, float duration) {
		StartCoroutine(StatusPortrait(status, duration));
	}
	
	/// <summary>
	/// Sets the portrait at once and stamps portraitChangeTime. A status that matches no branch
	/// leaves spriteID at its last value. If duration is above 0 and no temporary portrait is
	/// running, it polls every 0.1 s and then reverts through CheckStatusPortrait.
	/// </summary>
	IEnumerator StatusPortrait(int status, float duration) {		
		if (status==(int)PlayerController.STATUS.HEALTHY) {
			spriteID=statusPortrait.GetComponent<tk2dSprite>().GetSpriteIdByName("portrait_healthy");
		} else if (status==(int)PlayerController.STATUS.CRITICAL) {
			spriteID=statusPortrait.GetComponent<tk2dSprite>().GetSpriteIdByName("portrait_critical");
		} else if (status==(int)PlayerController.STATUS.WOUNDED) {
			spriteID=statusPortrait.GetComponent<tk2dSprite>().GetSpriteIdByName("portrait_hit");
		} else if (status==(int)PlayerController.STATUS.SMILE) {
			spriteID=statusPortrait.GetComponent<tk2dSprite>().GetSpriteIdByName("portrait_smile");
		}
		
		statusPortrait.GetComponent<tk2dSprite>().spriteId=spriteID;
		
		portraitChangeTime=Time.time;
		
		// A second timed change while one is running starts no new loop but moves
		// portraitChangeTime. The running loop then waits from the new time with its own duration:
		// 2 s at t=0, then 5 s at t=1, reverts at about t=3.
		if (duration>0 && !isTempPortrait) {
			isTempPortrait=true;
			
			while(isTempPortrait) {
				yield return new WaitForSeconds(0.1f);
				
				if (Time.time>=portraitChangeTime+duration) {
					isTempPortrait=false;
					CheckStatusPortrait();
				}
			}
		}
	}
	/// <summary>
	/// Health above 20 gives the healthy portrait, and 20 or less gives critical. Duration 0 keeps
	/// the portrait until the next message.
	/// </summary>
	void CheckStatusPortrait() {
		if (objPlayer.GetComponent<PlayerController>().playerHealth>20) {
			StartCoroutine(StatusPortrait((int)PlayerController.STATUS.HEALTHY,0));
		} else {
			StartCoroutine(StatusPortrait((int)PlayerController.STATUS.CRITICAL,0));
		}
	}
		
	/// <summary>
	/// gamePaused turns repeated pause messages into no-ops. With show false, the pause button is
	/// hidden but the pause screen is not shown.
	/// </summary>
	void OnPauseGame(bool show) {
		if (!gamePaused) {
			gamePaused=true;
			
			pauseButton.SetActive(false);
			if (show) {
				pauseScreen.SetActive(true);
			}
		}
	}
	
	void OnResumeGame() {
		if (gamePaused) {
			gamePaused=false;
			pauseButton.SetActive(true);
			pauseScreen.SetActive(false);
		}
	}
	
	void CheckStage(int chapter, int level, int stage) {
		if (GetComponent<LevelController>().isEndless) {
			labelStage.GetComponent<tk2dTextMesh>().text="FREE RUN";
		} else {
			// Stages count five per level, e.g. chapter 1, level 2, stage 3 shows 1-8.
			labelStage.GetComponent<tk2dTextMesh>().text=chapter+"-"+((level-1)*5+stage);
		}
		
		labelStage.GetComponent<tk2dTextMesh>().Commit();
	}
	
	void OnPlayerStartFire() {
		// Spawns a new stageIndicator at a fixed position each time the player starts firing.
		Instantiate(stageIndicator, new Vector3(0, -120, 120), Quaternion.Euler(0, 0, 0));
	}
	
	void OnEndDream() {
		// Hides the whole HUD root. This class never turns it back on.
		allUI.SetActive(false);
	}
}
