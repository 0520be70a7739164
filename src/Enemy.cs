/*
 * Drives a standard enemy through a state machine kept by TFSM. Start registers the states and
 * enters RunNormal, and FixedUpdate passes the enemy to TFSM.Instance.Execute on each physics
 * step. The nested states read the shared fields that Start sets up, such as the range marks,
 * translation, distracted and slowed, and they call the movement helpers. Each state returns
 * another state type when its switch condition holds. Triggers feed in from outside: player
 * contact leads to AttackPlayer, and melee hits and lethal damage lead to Die. Die and
 * AttackPlayer end in EnemyDead or PerformAttack, which destroy the object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class Enemy : MonoBehaviour, ITFSMClient
{
	
	public const float SPEED_MIN = -15;
	public const float SPEED_MAX = 25;
	public const float SPEED_SLOW_MIN = -15;
	
	/// <summary>
	/// Filled by tag lookup in Awake. Start and the states read these, so the tagged scene objects
	/// must exist before Start runs.
	/// </summary>
	[HideInInspector] public GameObject objPlayer;
	[HideInInspector] public GameObject levelController;
	[HideInInspector] public GameObject gameData;
	
	public GameObject floatingScore;
	public GameObject zombieSprite;
	public GameObject objDeath;
	public GameObject objCorpse;
	public GameObject objAttack;
	public GameObject objBloodSpatter;
	public GameObject objMeleeHit;
	
	public float speed;
	public float minSpeed;
	public float maxSpeed;
	public float slowMinSpeed;
	public float tempMinSpeed;
	public bool speedIsChanged;
	
	public bool isZigZag;
	
	public bool isDead;
	public float playerPosition;
	public float rangeFar;
	public float rangeMiddle;
	public float rangeClose;
	public float stopSpeed;
	public bool closeEnough;
	public float closeEnoughRange;
	
	/// <summary>
	/// Per-step movement rate handed to the Move helpers. CalcTranslation rebuilds it on each
	/// run-state step, and SlowedSpeed or KnockBack can then lower it.
	/// </summary>
	public float translation;
	
	public float health;
	public float maxHealth;
	
	public float power;
	public int slowPower;
	
	public float deathTime;
	
	public int currency;
	
	public float spawnTime;
	
	public bool isMiniGame;
	
	public bool enraged;
	
	public bool distracted;
	
	/// <summary>
	/// slowHit is the Time.time of the latest slow, which lasts slowDuration seconds from then.
	/// slowedSpeed scales the cut that SlowedSpeed applies.
	/// </summary>
	public bool slowed;
	public float slowHit;
	public float slowDuration;
	public float slowedSpeed;
	public float slowResistance;
	
	public bool poisoned;
	public float poisonHit;
	public float poisonDuration;
	public float poisonDamage;
	
	private TFSMState currentState = null;
	private TFSMState previousState = null;
	public TFSMState CurrentState {
		get {
			return currentState;
		}
		set {
			currentState = value;
		}
	}
	public TFSMState PreviousState {
		get {
			return previousState;
		}
		set {
			previousState = value;
		}
	}
	
	/// <summary>
	/// A melee hit goes straight to Die and bypasses UpdateHealth.
	/// </summary>
	protected virtual void OnTriggerEnter(Collider col) 
	{
		if (col.gameObject.tag == "Player Object")
		{
			TFSM.Instance.SetState(this, typeof(AttackPlayer)) ;
		}
		
		if (col.gameObject.tag == "Melee")
		{
			Instantiate(objMeleeHit, transform.position, transform.rotation);
			TFSM.Instance.SetState(this, typeof(Die)) ;
		}
	}
	
	
	/// <summary>
	/// Done in Awake so the references are set before any Start runs, including the subclass Start
	/// overrides that read objPlayer.
	/// </summary>
	public void Awake () 
	{
		
		levelController = GameObject.FindGameObjectWithTag("Level Controller");
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
		gameData = GameObject.FindGameObjectWithTag("Game Data");
		
	}
	
	public virtual void Start () 
	{
		objMeleeHit = (GameObject) Resources.Load("projectile/effectMeleeHit");
		
		// The range marks are measured from the player's z at spawn. With the player at z 0,
		// rangeMiddle is -40 and rangeClose is -10, and RunNormal hands over while the enemy's z
		// lies in [-40, -10).
		playerPosition = objPlayer.transform.position.z;
		health = maxHealth;
		rangeFar = this.transform.position.z;
		
		distracted = false;
		
		// In the mini game, stopSpeed keeps its inspector value. Otherwise it is three quarters of
		// the player speed, so 80 gives 60.
		if (!isMiniGame) stopSpeed = objPlayer.GetComponent<PlayerController>().playerSpeed * 0.75f;
		
		closeEnoughRange = 0.0f;
		
		rangeFar = this.transform.position.z;
		rangeMiddle = playerPosition - 40.0f;
		rangeClose = playerPosition - 10.0f;
		
		deathTime = 0.1f;
		
		isDead = false;
		
		
		speedIsChanged = false;
	
		
			if(UnityEngine.Random.value<0.5f)
			{
				zombieSprite.transform.localScale = new Vector3(-zombieSprite.transform.localScale.x,zombieSprite.transform.localScale.y,zombieSprite.transform.localScale.z);
			}
			

		
		TFSM.Instance.RegisterState<RunNormal>(typeof(Enemy));
		TFSM.Instance.RegisterState<RunNearPlayer>(typeof(Enemy));
		TFSM.Instance.RegisterState<RunSidePlayer>(typeof(Enemy));
		TFSM.Instance.RegisterState<AttackPlayer>(typeof(Enemy));
		TFSM.Instance.RegisterState<Die>(typeof(Enemy));
		TFSM.Instance.RegisterState<Distracted>(typeof(Enemy));
		
		TFSM.Instance.SetState(this, typeof(RunNormal)) ;
		
		
	}
	
	/// <summary>
	/// Time.deltaTime read by the move helpers during this call is the fixed step.
	/// </summary>
	public void FixedUpdate()
	{
	
		TFSM.Instance.Execute(this);
	}
	
	
	/// <summary>
	/// The rate rises with this enemy's speed and falls with the player's speed. Speed 10 and
	/// player speed 80 give 100 + 30 - 80 = 50. In the mini game it is a fixed -10, which makes
	/// MoveVertical run the other way.
	/// </summary>
	public virtual void CalcTranslation() 
	{
		if (isMiniGame)
		{
			translation = -10;
			return;
		}
		translation = 100 + (3 * speed) - objPlayer.GetComponent<PlayerController>().playerSpeed;
	}
	
	public virtual void ClampPosition() 
	{
	
		transform.position = new Vector3(Mathf.Clamp(transform.localPosition.x, -40.0f, 40.0f),Mathf.Clamp(transform.localPosition.y, -120.0f, 120.0f),Mathf.Clamp(transform.localPosition.z, -120.0f, 120.0f));
	}
	
	public virtual void OnBulletHit(float change) 
	{
		
		if (objBloodSpatter != null) Instantiate(objBloodSpatter, transform.position, Quaternion.Euler(0,0,0));
		
		UpdateHealth(change);
		
	}
	
	/// <summary>
	/// Damage arrives as a negative change. At zero or below, health is pinned at 0, and isDead
	/// lets Die be entered only once.
	/// </summary>
	public virtual void UpdateHealth(float change)
	{
		health += change;
		if (health <= 0.0f) 
		{ 
			health = 0;
			if (!isDead)
			{
				isDead = true;
				
				TFSM.Instance.SetState(this, typeof(Die)) ;
			}
		}
	}
	
	/// <summary>
	/// Knock 5 moves (x, y, z) to (x, y + 5, z - 5). The stagger lasts only until the next
	/// run-state step recomputes translation.
	/// </summary>
	public virtual void KnockBack(float knock, float stagger)
	{
		transform.position = new Vector3(transform.position.x, transform.position.y + knock, transform.position.z - knock);
		translation -= stagger;
		
		ClampTranslation();
	}
	
	/// <summary>
	/// tempMinSpeed must hold the normal value before this swap, because NormalizeMinSpeed restores
	/// it.
	/// </summary>
	protected void OnBuffSpeed()
	{
		minSpeed = slowMinSpeed;
		
	}
	protected void NormalizeMinSpeed()
	{
		minSpeed = tempMinSpeed;
	}
	
	public void ClampTranslation()
	{
		
		
	}
	
	protected virtual void StopMoving()
	{
		this.transform.Translate(new Vector3(0,  (Time.deltaTime * stopSpeed),  -Time.deltaTime * stopSpeed));
	}
	
	/// <summary>
	/// A step of 50 over a 0.02 s tick gives 1 unit down on y and 1 unit forward on z. Zigzag adds
	/// an x offset of sin(2 * time), in [-1, 1], to each call, and that offset is not scaled by the
	/// time step.
	/// </summary>
	public virtual void MoveVertical( float step ) 
	{
		if (!isZigZag) transform.Translate(new Vector3(0,  - Time.deltaTime * step,  Time.deltaTime * step));
		else transform.Translate(new Vector3(Mathf.Sin(Time.time * 2),  - Time.deltaTime * step,  Time.deltaTime * step));
		
	}
	protected virtual void MoveLeft( float step ) 
	{
		transform.Translate(new Vector3(-Time.deltaTime * step * 0.5f, 0,  0));
	}
	protected virtual void MoveRight( float step ) 
	{
		transform.Translate(new Vector3(Time.deltaTime * step * 0.5f, 0, 0));
	}
	
	/// <summary>
	/// Moves 0.5 on x toward the player on each call, which is not time-scaled, and moves forward
	/// on z at 1.5 times the step rate.
	/// </summary>
	protected virtual void MoveToPlayer( float step )
	{
	
		
		if (transform.position.x < objPlayer.transform.position.x)
		{
			transform.Translate(new Vector3(0.5f, - Time.deltaTime * step, Time.deltaTime * step * 1.5f));
		}
		else
		{
			transform.Translate(new Vector3(-0.5f, -Time.deltaTime * step, Time.deltaTime * step * 1.5f));
		}
		
		
	}
	
	protected virtual void JumpToPlayer()
	{
	
		
		if (transform.position.x < objPlayer.transform.position.x)
		{
			transform.Translate(new Vector3(1, 0, 0));
		}
		else
		{
			transform.Translate(new Vector3(-1, 0, 0));
		}
	}
	
	
	public virtual void OnTriggerStay(Collider col) 
	{
		
		if (col.gameObject.tag == "Enemy Object")
		{
			EnemyCollision(col);
		}
		
		if (col.gameObject.tag == "Enemy Attack")
		{
			if (col.GetComponent<FieldEnemyAttacked>().attacked)
			{
			}
		}
		
		if (col.gameObject.tag == "Distraction")
		{	
			EnemyDistracted(col);	
		}
	}
	
	protected virtual IEnumerator AttackThePlayer() 
	{
		collider.enabled = false;
		yield return new WaitForSeconds(1.0f);
		
		StartCoroutine(EnemyDead(deathTime));		
	}
	
	/// <summary>
	/// The second nudge is also on x but is chosen by z order, so the two nudges can add up to 2 or
	/// cancel out.
	/// </summary>
	public virtual void EnemyCollision(Collider col) 
	{
		
		if (col.transform.position.x < transform.position.x)
		{
			transform.position = new Vector3(transform.position.x + 1.0f,transform.position.y, transform.position.z);
		}
		else
		{
			transform.position = new Vector3(transform.position.x - 1.0f,transform.position.y, transform.position.z);
		}
		
		
		if (col.transform.position.z < transform.position.z)
		{
			transform.position = new Vector3(transform.position.x + 1.0f,transform.position.y, transform.position.z);
		}
		else
		{
			transform.position = new Vector3(transform.position.x - 1.0f,transform.position.y, transform.position.z);
		}
	}
	
	public virtual void EnemyDistracted(Collider col) 
	{
		
		transform.position = Vector3.MoveTowards(transform.position, col.transform.position, Time.deltaTime * 50.0f);
		distracted = true;
	}
	
	/// <summary>
	/// The enraged flag allows only one boost.
	/// </summary>
	protected virtual void Enrage() 
	{
		
		
		if (!enraged)
		{
			enraged = true;
			speed += 1.0f;
			maxSpeed += 5.0f;
			minSpeed += 5.0f;
			power += 10.0f;
			
		}
	}
	
	/// <summary>
	/// A slow applies only if slowAmt exceeds slowResistance. Each applied hit restarts the timer
	/// and takes the newest amount, but the polling coroutine starts only when the enemy is not
	/// already slowed.
	/// </summary>
	public virtual void ApplySlow(float slowAmt, float slowDur) 
	{
		
		if (slowAmt > slowResistance)
		{
			slowHit = Time.time;
			slowedSpeed = slowAmt;
			slowDuration = slowDur;
			
			if (!slowed)
			{
				slowed = true;
				
				if (this != null)
				{
					StartCoroutine(SlowEffect());
				}
				
			}
		}
		
		
	}
	
	/// <summary>
	/// slowedSpeed 0.5 takes 10 off translation.
	/// </summary>
	protected virtual void SlowedSpeed() 
	{

		translation -= (20.0f * slowedSpeed);
	}
	
	/// <summary>
	/// Checks every 0.1 s, so a slow can end up to 0.1 s late. On expiry it recomputes translation
	/// without the cut.
	/// </summary>
	IEnumerator SlowEffect()
	{
		while (slowed)
		{
			yield return new WaitForSeconds(0.1f);
			if (Time.time > slowHit + slowDuration)
			{
				//end the slow
				slowed = false;
				CalcTranslation();
			}
			
		}
		
	}
	
	
	/// <summary>
	/// isMiniGame is written to the prefab before Instantiate so the spawned copy carries it. The
	/// corpse appears and the enemy is destroyed only after the delay.
	/// </summary>
	public virtual IEnumerator EnemyDead(float after) 
	{ 
		
		
		if (objDeath != null)
		{
			objDeath.GetComponent<FieldItemController>().isMiniGame = isMiniGame;
			Instantiate(objDeath, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
		}
			
		yield return new WaitForSeconds(after);
		
		
		
		if (objCorpse != null)
		{
			objCorpse.GetComponent<FieldItemController>().isMiniGame = isMiniGame;
			Instantiate(objCorpse, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
		}
		
	
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// With no attack prefab, nothing happens and the enemy stays.
	/// </summary>
	public virtual void PerformAttack() 
	{
		if (objAttack != null)
		{
			objAttack.GetComponent<FieldEnemyAttacked>().attackPower = power;
			Instantiate(objAttack, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Picks the tier i whose range [killComboAmt[i], killComboAmt[i + 1]) holds the kill count.
	/// With thresholds 0, 5, 10 and 7 kills, tier 1 applies and the text shows currency times
	/// killComboMultiplier[1].
	/// </summary>
	public virtual void ShowFloatingScore() 
	{
		
			
			for (int i = 0; i < 6 && floatingScore != null; i++)
			{
				if (levelController.GetComponent<ScoreCalculator>().killAmt >= levelController.GetComponent<ScoreCalculator>().killComboAmt[i] && levelController.GetComponent<ScoreCalculator>().killAmt < levelController.GetComponent<ScoreCalculator>().killComboAmt[i + 1])
				{
					
					floatingScore.GetComponent<tk2dTextMesh>().text = (currency * levelController.GetComponent<ScoreCalculator>().killComboMultiplier[i]).ToString();
				
				}
			}
			
			if (floatingScore != null)Instantiate(floatingScore, new Vector3(transform.position.x, 120f, transform.position.z), Quaternion.Euler(90,0 , 0));
	
	}
	
	
	
	//sstate classes
	#region
	public class RunNormal : TFSMState
	{
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			
			
			Enemy t = obj as Enemy;

			// Distraction is checked before everything else in every run state.
			if (t.distracted)
			{
				return typeof(Distracted);	
			}
			
			if (t.transform.localPosition.z >= t.rangeMiddle && t.transform.localPosition.z < t.rangeClose)
			{
				return typeof(RunNearPlayer);
			}
			
			t.playerPosition = t.objPlayer.transform.position.z;
			
			t.CalcTranslation();
			
			if (t.slowed) t.SlowedSpeed();
			t.ClampTranslation();
			t.ClampPosition();
			t.MoveVertical(t.translation);
			
			return null;
		}
	}
	public class RunNearPlayer : TFSMState
	{
		public override void PrepareToExecute (ITFSMClient obj)
		{
			Debug.Log("RUN NEAR PLAYER");
		}
		
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			
			
			Enemy t = obj as Enemy;

			if (t.distracted)
			{
				return typeof(Distracted);	
			}
			
			// When the player is at 100 or below, the enemy snaps 10 up and 10 behind the player
			// and runs alongside. Above that speed it keeps homing in.
			if (t.transform.position.z >= t.objPlayer.GetComponent<PlayerController>().playerPosition - 10.0f && t.objPlayer.GetComponent<PlayerController>().playerSpeed <= 100.0f)
			{
				t.transform.position = new Vector3(t.transform.position.x,t.transform.position.y + 10.0f, t.objPlayer.transform.position.z - 10.0f);
				return typeof(RunSidePlayer);
			}
			
			t.CalcTranslation();
			if (t.slowed) t.SlowedSpeed();
			
			t.ClampTranslation();
			t.ClampPosition();
			t.MoveToPlayer(t.translation);
			
			return null;
		}
	}
	
	public class RunSidePlayer : TFSMState
	{
		public override void PrepareToExecute (ITFSMClient obj)
		{
			Debug.Log("RUN SIDE PLAYER");
		}
		
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			
			
			Enemy t = obj as Enemy;

			if (t.distracted)
			{
				return typeof(Distracted);	
			}
			
			// Sideways movement toward the player's x uses half of the possibly slowed
			// translation.
			if (t.objPlayer.GetComponent<PlayerController>().playerSpeed > 100.0f)
			{
				return typeof(RunNearPlayer); 
				
			}
			
			
			t.CalcTranslation();
			if (t.slowed) t.SlowedSpeed();
			
			
			
			t.ClampTranslation();
			t.ClampPosition();
			
			if (t.objPlayer.transform.position.x < t.transform.position.x)
			{
				t.MoveLeft(t.translation);
			}
			else
			{
				t.MoveRight(t.translation);
			}
			
			return null;
		}
	}
	
	public class AttackPlayer : TFSMState
	{
		/// <summary>
		/// All the work happens on entry. The collider goes off so the trigger cannot fire again,
		/// and the enemy either dies in the mini game or is replaced by its attack object.
		/// </summary>
		public override void PrepareToExecute (ITFSMClient obj)
		{
			Debug.Log("STATE ATTACK PLAYER");
			Enemy t = obj as Enemy;
			
			t.transform.position = new Vector3(t.objPlayer.transform.position.x,t.objPlayer.transform.position.y + 5.0f, t.objPlayer.transform.position.z - 5.0f);
			
			
			t.collider.enabled = false;
			
			if (t.isMiniGame)
			{
				t.StartCoroutine(t.EnemyDead(t.deathTime));
			}
			else
			{
				t.PerformAttack();
			}
			Messenger.Broadcast("ComboBreak");
		}
		
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			
			return null;
		}
	}
	
	public class Die : TFSMState
	{
		/// <summary>
		/// Counts the kill on ScoreCalculator and sends the currency with the death x and z before
		/// starting EnemyDead.
		/// </summary>
		public override void PrepareToExecute (ITFSMClient obj)
		{
			Enemy t = obj as Enemy;
			
			t.collider.enabled = false;
			
			
			Messenger.Broadcast("EnemyKilled");
			
			t.levelController.GetComponent<ScoreCalculator>().killAmt += 1;
			t.levelController.GetComponent<ScoreCalculator>().totalKillAmt += 1;
			
				
						
			Messenger.Broadcast<int, float, float>("GainCurrency", t.currency, t.transform.position.x, t.transform.position.z);
			
			
			t.StartCoroutine(t.EnemyDead(t.deathTime));
		}
		
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			
			return null;
		}
	}
	
	
	public class Distracted : TFSMState
	{
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			
			
			Enemy t = obj as Enemy;
			Debug.Log("DISTRACTED");
			
			// This drift is not clamped, so z can pass -120, which ends in Die.
			t.transform.Translate(new Vector3(0,  (Time.deltaTime * t.stopSpeed),  -Time.deltaTime * t.stopSpeed));
			
			if (t.transform.position.z < -120.0f)
			{
				return typeof(Die);	
			}
			
			return null;
		}
	}
	#endregion	
	
	
}
