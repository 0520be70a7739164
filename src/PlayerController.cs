/*
 * Drives the player through a run as a state machine with five states registered on the shared
 * TFSM instance. Intro walks the player into place, Normal handles steering, knockback and death,
 * Win walks the player off and asks for the score, Die reports the outcome, and Attacked hands
 * straight back to Normal. Update executes the current state each frame. Each state has
 * PrepareToExecute, ExecuteStateLogic and ExecutionDone hooks, and ExecuteStateLogic returns
 * either a state type or null. Health, speed changes, slow motion and movement permission arrive
 * through Messenger broadcasts, and a coroutine started from Intro's ExecutionDone accumulates
 * distance until the level's goal ends the run.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour, ITFSMClient {
	// The status portraits UIController shows.
	public enum STATUS { HEALTHY = 0, CRITICAL = 1, WOUNDED = 2, SMILE = 3 }

	// Gets and Sets
	TFSMState currentState;
	public TFSMState CurrentState	{
		get { return currentState; }
		set { currentState = value; }
	}

	TFSMState previousState;
	public TFSMState PreviousState	{
		get { return previousState; }
		set { previousState = value; }
	}
	/// <summary>
	/// Ignored while uninterruptible, which Intro, Win and Die set and Normal clears. Otherwise the
	/// portrait shows WOUNDED for 0.5, health drops by enemyPower, and the Attacked state is set,
	/// whose logic returns Normal at once.
	/// </summary>
	public void isAttacked(float enemyPower){
		if(uninterruptible == false){
			Debug.Log("IS ATTACKED");
			Messenger.Broadcast<int, float>("ChangeStatusPortrait", (int)STATUS.WOUNDED, 0.5f);
			UpdateHealth(-enemyPower);
			TFSM.Instance.SetState(this, typeof(Attacked));
		}
	}
	
	// Public Variables
	[HideInInspector]
	public GameObject gameData;
	[HideInInspector]
	public GameObject levelController;
	[HideInInspector]
	public GameObject theCamera;
	[HideInInspector]
	public GameObject uiRoot;
	
	public bool scoreScreenShown;
	
	public int chapter;
	public int level;
	public int stage;
	public bool isEndless;
	public int wave;
	public bool isDream;
	
	[HideInInspector]
	public int playerHealthLevel;
	public float playerHealth;
	public float playerMaxHealth;
	public float healthLevelMultiplier;
	
	/// <summary>
	/// The horizontal step applied this frame. Intro uses whatever value it holds as a sideways
	/// offset on entry and as per-frame drift.
	/// </summary>
	public float translation;
	public float runDistance;
	[HideInInspector]
	public bool startingLevel;
	[HideInInspector]
	public bool completingLevel;
	/// <summary>
	/// Run distance at which the level ends, read from LevelController in Intro's PrepareToExecute;
	/// 0 disables the distance goal.
	/// </summary>
	public float completionDist;
	/// <summary>
	/// Target z, and negated y, of the player's resting spot. Intro walks toward it and Normal
	/// pulls the player back to it after a knockback.
	/// </summary>
	public float playerPosition;
	public float minEnvSpeed;
	public float defaultSpeed;
	public float strafeSpeed;
	public float playerSpeed;
	
	public bool speedIsChanged;
	public float speedChangeValue;
	public float speedChangeTime;
	
	public bool isSlowMotion;
	public float slowMotionDuration;
	
	public const float TAP_THRESHOLD = 10f;
	
	/// <summary>
	/// Set by a positive speed penalty and cleared when the speed is restored; while set, Normal
	/// pushes the player back.
	/// </summary>
	public bool isHit;
	public bool dead;
	/// <summary>
	/// While true, attacks and speed changes are ignored.
	/// </summary>
	public bool uninterruptible;
	public bool allowMovement;
	public bool buffInvincible;
	
	void Awake () {
		gameData = GameObject.FindGameObjectWithTag("Game Data");
		levelController = GameObject.FindGameObjectWithTag("Level Controller");
		theCamera = GameObject.FindGameObjectWithTag("MainCamera");
		uiRoot = GameObject.FindGameObjectWithTag("UI Root");
	}
	
	void OnEnable() {
		Messenger.AddListener<float, float>("ChangePlayerSpeed", OnChangePlayerSpeed);
		Messenger.AddListener("SlowMotion", OnSlowMotion);
		Messenger.AddListener("BossKilled", OnBossKilled);
		Messenger.AddListener<bool>("SwitchAllowMovement", OnSwitchAllowMovement);
	}
	
	void OnDisable() {
		Messenger.RemoveListener<float, float>("ChangePlayerSpeed", OnChangePlayerSpeed);
		Messenger.RemoveListener("SlowMotion", OnSlowMotion);
		Messenger.RemoveListener("BossKilled", OnBossKilled);
		Messenger.RemoveListener<bool>("SwitchAllowMovement", OnSwitchAllowMovement);
		AudioController.Stop("Sound_Effect_Run_Dirt");
	}
	
	void Start () {
		chapter = gameData.GetComponent<GameData>().chapter;
		level = gameData.GetComponent<GameData>().level;
		stage = gameData.GetComponent<GameData>().stage;
		
		healthLevelMultiplier = 20f;
		// Each health upgrade adds 20 to a base of 40, e.g. upgrade level 2 gives 80. The
		// broadcast lets health listeners show the full bar.
		playerMaxHealth = 40f + 20f * gameData.GetComponent<GameData>().upgradeLevels[0];
		playerHealth = playerMaxHealth;
		Messenger.Broadcast("PlayerGainHealth");
		// Each strafe upgrade adds 0.75 to a base of 1, e.g. level 2 gives 2.5.
		strafeSpeed = 1.0f + 0.75f * gameData.GetComponent<GameData>().upgradeLevels[1];
		
		// 100 is also the dividing line for the run clip chosen in PlayerAnimation.
		defaultSpeed = 100f;
		playerSpeed = defaultSpeed;
		minEnvSpeed = 5.0f;
		speedIsChanged = false;

		dead = false;

		allowMovement = false;
		
		// All five states are registered before the first SetState, and Update relies on Intro
		// being set here.
		TFSM.Instance.RegisterState<Intro>(typeof(PlayerController));
		TFSM.Instance.RegisterState<Normal>(typeof(PlayerController));
		TFSM.Instance.RegisterState<Win>(typeof(PlayerController));
		TFSM.Instance.RegisterState<Die>(typeof(PlayerController));
		TFSM.Instance.RegisterState<Attacked>(typeof(PlayerController));
		TFSM.Instance.SetState(this, typeof(Intro));
	}
	
	void Update () {
		TFSM.Instance.Execute(this);
	}
	
	public void UpdateHealth (float change) {
		playerHealth += change;
		
		if (playerHealth >= playerMaxHealth) {
			playerHealth = playerMaxHealth;
		}
		
		// A zero change is broadcast as a gain.
		if (change < 0) {
			Messenger.Broadcast("PlayerLoseHealth");
		} else {
			Messenger.Broadcast("PlayerGainHealth");
		}
		
		// Reaching zero only raises dead. The switch to Die happens in Normal or UpdateDistance
		// when they next see the flag.
		if (playerHealth <= 0) {
			playerHealth = 0;
			dead = true;
		}
		

	}
	
	void OnChangePlayerSpeed (float penalty, float duration) {
		if (!uninterruptible) {
			ChangeSpeed(penalty, duration);
		}
	}
	
	void ChangeSpeed (float penalty, float duration) {
		speedIsChanged = true;

		if (penalty > 0) {
			isHit = true;
		}
		
		// The penalty scales the current speed, not the default: two penalties of 3 in a row give
		// 100 × 0.7 = 70, then 70 × 0.7 = 49. A negative penalty speeds the player up.
		playerSpeed = playerSpeed * (1-0.1f*penalty);

		// Each call starts its own timer. The first timer to expire resets playerSpeed to
		// defaultSpeed and clears isHit, so overlapping changes end at the earliest duration.
		StartCoroutine(RestoreSpeed(duration));
	}

	IEnumerator RestoreSpeed (float duration)
	{
		if (speedIsChanged) {
			yield return new WaitForSeconds(duration);
			speedIsChanged = false;
			if (isHit) {
				isHit = false;
			}
			playerSpeed = defaultSpeed;
		}
	}
	
	void OnSlowMotion () {
		// Ten is passed as the duration; ActivateSlowMotion waits half of it in scaled time.
		slowMotionDuration = TAP_THRESHOLD;
		StartCoroutine(ActivateSlowMotion(slowMotionDuration));
	}
	
	/// <summary>
	/// Every 0.1 scaled seconds adds playerSpeed/250, e.g. 0.4 at speed 100, which is 4 per second.
	/// With completionDist 0 the run never ends by distance and this loop skips the death check,
	/// which is left to Normal. A death ends the loop, so a dead player never reaches the goal.
	/// </summary>
	IEnumerator UpdateDistance () {
		while(true) {
			yield return new WaitForSeconds(0.1f);
			runDistance += playerSpeed/250;
			if (completionDist != 0) {
				if (runDistance >= completionDist) {
					runDistance = completionDist;
					// In chapter 1, level 1, stage 1 the first arrival ends the dream instead of
					// winning. isDream then stays true, which Die reads as a survived level, and
					// the break stops distance tracking.
					if (levelController.GetComponent<LevelController>().chapter == 1 && levelController.GetComponent<LevelController>().level == 1 && levelController.GetComponent<LevelController>().stage == 1 && isDream == false) {
						Messenger.Broadcast("EndDream");
						isDream = true;
					} else {
						TFSM.Instance.SetState(this, typeof(Win));
					}
					break;
				} else {
					if (dead) {
						TFSM.Instance.SetState(this, typeof(Die));
						break;
					}
				}
			}
		}
	}
	
	IEnumerator ActivateSlowMotion (float dur) {
		Time.timeScale = 0.5f;
		strafeSpeed *= 2;
		
		isSlowMotion = true;
		// WaitForSeconds counts scaled time, so 5 scaled seconds at time scale 0.5 last 10 real
		// seconds. A second call while this one waits doubles strafeSpeed again, and the first to
		// finish puts time scale back to 1 while the other is still waiting.
		yield return new WaitForSeconds(dur * 0.5f);
		Time.timeScale = 1;
		strafeSpeed *= 0.5f;
		isSlowMotion = false;
	}
	
	void OnBossKilled () {
		Debug.Log ("complete");
		// Moves to Win from whatever state is current, regardless of distance.
		TFSM.Instance.SetState(this, typeof(Win));	
	}
	
	void OnSwitchAllowMovement(bool allowed) {
		Debug.Log("Movement is allowed? " + allowed);
		allowMovement = allowed;
	}
	
	public class Intro : TFSMState {
		public override void PrepareToExecute(ITFSMClient obj)  {	
			PlayerController candidate = obj as PlayerController;
			
			candidate.uninterruptible = true;

			candidate.transform.Translate(candidate.translation, 0, 0);
			candidate.runDistance = 0;
			// Stage columns are laid out five per level: chapter 2, level 2, stage 3 reads
			// completionDistance[2, 8].
			candidate.completionDist = candidate.levelController.GetComponent<LevelController>().completionDistance[candidate.chapter, (candidate.level-1)*5+candidate.stage];
			
			AudioController.Play("Sound_Effect_Run_Dirt");
		}
	 
		public override System.Type ExecuteStateLogic(ITFSMClient obj) {
			PlayerController candidate = obj as PlayerController;	
			
			// Moves a fixed step per rendered frame, not per second, until the z target is
			// reached; the player is then snapped onto the resting spot.
			candidate.transform.Translate(candidate.translation, -2, 2);
			
			if (candidate.transform.localPosition.z >= candidate.playerPosition) {
				candidate.transform.localPosition = new Vector3(candidate.transform.position.x, - candidate.playerPosition, candidate.playerPosition);
				return typeof(Normal);
			}
			
			return null;
		}
		
		public override void ExecutionDone(ITFSMClient obj) {
			PlayerController candidate = obj as PlayerController;
			
			// Distance only starts counting once Intro is done, and firing and both spawners start
			// at the same moment.
			candidate.StartCoroutine(candidate.UpdateDistance());
			
			AudioController.Stop("Sound_Effect_Run_Dirt");
			
			Messenger.Broadcast("PlayerStartFire");
			Messenger.Broadcast("StartEnemySpawner");
			Messenger.Broadcast("StartObstacleSpawner");
		}
	}	
	
	public class Normal : TFSMState {
		public override void PrepareToExecute(ITFSMClient obj)  {		
			PlayerController candidate = obj as PlayerController;
			
			candidate.uninterruptible = false;
			
			candidate.allowMovement = true;
		}
	 
		public override System.Type ExecuteStateLogic(ITFSMClient obj) {
			PlayerController candidate = obj as PlayerController;
		
			// When the game is paused (time scale 0) or movement is switched off, nothing in this
			// state runs, including the death check below.
			if (Time.timeScale != 0 && candidate.allowMovement == true) {
				// controlType 0 and 2 both steer by tilt, or by the horizontal axis in the editor.
				// Type 1 moves a full strafeSpeed step while the pointer is held, to the left when
				// it is on the left half of the screen.
				if (candidate.gameData.GetComponent<GameData>().controlType == 0) {
					if (Application.isEditor) {
						candidate.translation = Input.GetAxis("Horizontal") * candidate.strafeSpeed;
						candidate.transform.Translate(new Vector3(candidate.translation, 0, 0));
					} else {
						candidate.translation = Input.acceleration.x * candidate.strafeSpeed * candidate.gameData.GetComponent<GameData>().sensitivity;
						candidate.transform.Translate(new Vector3(candidate.translation, 0, 0));
					}
				} else if (candidate.gameData.GetComponent<GameData>().controlType == 1) {
					if (Input.GetButton("Fire1")) {
						if (Input.mousePosition.x < Screen.width/2f) {
							candidate.translation = -candidate.strafeSpeed;
						} else {
							candidate.translation = candidate.strafeSpeed;
						}
						candidate.transform.Translate(new Vector3(candidate.translation, 0, 0));
					}
				} else if (candidate.gameData.GetComponent<GameData>().controlType == 2) {
					if (Application.isEditor) {
						candidate.translation = Input.GetAxis("Horizontal") * candidate.strafeSpeed;
						candidate.transform.Translate(new Vector3(candidate.translation, 0, 0));
					} else {
						candidate.translation = Input.acceleration.x * candidate.strafeSpeed * candidate.gameData.GetComponent<GameData>().sensitivity;
						candidate.transform.Translate(new Vector3(candidate.translation, 0, 0));
					}
				}
				
	            // Keeps the player within x ±50 and y, z ±120.
	            candidate.transform.position = new Vector3(Mathf.Clamp(candidate.transform.localPosition.x, -50, 50),
												  Mathf.Clamp(candidate.transform.localPosition.y, -120, 120),
	                                              Mathf.Clamp(candidate.transform.localPosition.z, -120, 120));
				
				// cameraType 0 keeps the camera fixed above the centre; type 1 follows the
				// player's x, limited to ±30, at height 300.
				if (candidate.gameData.GetComponent<GameData>().cameraType == 0) {
					candidate.theCamera.transform.position = new Vector3 (0, 300, 0);
				} else if (candidate.gameData.GetComponent<GameData>().cameraType == 1) {
					candidate.theCamera.transform.position = candidate.transform.position;
					candidate.theCamera.transform.position = new Vector3(Mathf.Clamp(candidate.theCamera.transform.localPosition.x, -30, 30), 300, 0.0f);
				}
				
				// A hit moves the player back 0.25 and up 0.5 per frame until 20 behind the
				// resting z. Otherwise, or once past that limit, the player moves forward 0.5 per
				// frame until back at it.
				if (candidate.isHit && candidate.transform.position.z > candidate.playerPosition - 20) {
					candidate.transform.Translate(new Vector3(0, 0.5f, -0.25f));
				} else if (candidate.transform.position.z < candidate.playerPosition) {
					candidate.transform.Translate(new Vector3(0, -0.5f, 0.5f));
				}
				
				if (candidate.dead) {
					return typeof(Die);
				}
				
				return null;
			}
			
			return null;
		}
		
		public override void ExecutionDone(ITFSMClient obj) {
			PlayerController candidate = obj as PlayerController;
			
			candidate.allowMovement = false;
		}
	}	
	
	public class Win : TFSMState {
		public override void PrepareToExecute(ITFSMClient obj)  {	
			PlayerController candidate = obj as PlayerController;
			
			candidate.uninterruptible = true;
			candidate.GetComponent<PlayerFire>().fireActive = false;
			
			AudioController.Play("Sound_Effect_Run_Dirt");
		}
	 
		public override System.Type ExecuteStateLogic(ITFSMClient obj) {
			PlayerController candidate = obj as PlayerController;
			
			candidate.transform.Translate(0, -1, 1);			
			
			// Once past z 120 the level is marked survived and CountScore is broadcast. The state
			// never returns another type, so this repeats on every later frame.
			if (candidate.transform.localPosition.z > 120) {
				candidate.gameData.GetComponent<GameData>().levelSurvive = true;
				Messenger.Broadcast("CountScore");
				return null;
			}
			
			return null;
		}
		
		public override void ExecutionDone(ITFSMClient obj) {
		}
	}	
	
	public class Die : TFSMState {
		public override void PrepareToExecute(ITFSMClient obj)  {	
			PlayerController candidate = obj as PlayerController;

			candidate.uninterruptible = true;
		}
	 
		public override System.Type ExecuteStateLogic(ITFSMClient obj) {
			PlayerController candidate = obj as PlayerController;
			
			// A death after the dream has ended still counts as a survived level. As in Win,
			// CountScore is broadcast on every frame spent in this state.
			if (candidate.isDream){
				candidate.gameData.GetComponent<GameData>().levelSurvive = true;
			} else {
				candidate.gameData.GetComponent<GameData>().levelSurvive = false;
			}
			Messenger.Broadcast("CountScore");
			
			return null;
		}
		
		public override void ExecutionDone(ITFSMClient obj) {
		}
	}	
	
	public class Attacked: TFSMState {
		public override void PrepareToExecute(ITFSMClient obj)  {		
			Debug.Log("Player Attacked");
		}
	 
		public override System.Type ExecuteStateLogic(ITFSMClient obj) {
			// Attacked lasts one execution and hands back to Normal, whose PrepareToExecute clears
			// uninterruptible and re-enables movement.
			return typeof(Normal);
		}
		
		public override void ExecutionDone(ITFSMClient obj) {
		}
	}	
}
