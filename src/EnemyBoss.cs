/*
 * Runs the boss as its own three-state machine. Start registers Intro, Run and Die for EnemyBoss
 * and enters Intro, and movement and death reuse the Enemy helpers. Intro moves the boss in until
 * its z reaches rangeMiddle. Run keeps it swaying in a small box around that mark. UpdateHealth
 * broadcasts BossEnrage at enrageHealth and enters Die at zero, and Die and EnemyDead send
 * BossKilled and BossDied.
 */
using UnityEngine;
using System;
using System.Collections;

public class EnemyBoss : Enemy, ITFSMClient {

	public GameObject objGun;
	
	public int enrageHealth;
	
	public tk2dSpriteCollectionData spriteCollection;
	
	private TFSMState currentState = null;
	private TFSMState previousState = null;
	
	/// <summary>
	/// Does not call base.Start, so the sprite flip and the melee-effect load are skipped.
	/// rangeMiddle sits 100 behind the player, so it is -100 with the player at z 0.
	/// </summary>
	public override void Start () 
	{
		
		playerPosition = objPlayer.transform.position.z;
		health = maxHealth;
		rangeFar = this.transform.position.z;
		distracted = false;
		
		stopSpeed = objPlayer.GetComponent<PlayerController>().playerSpeed * 0.75f;
		
		closeEnoughRange = 0.0f;
		
		rangeFar = this.transform.position.z;
		rangeMiddle = playerPosition - 100.0f;
		rangeClose = playerPosition - 5.0f;
		
		deathTime = 0.1f;
		
		TFSM.Instance.RegisterState<Intro>(typeof(EnemyBoss));
		TFSM.Instance.RegisterState<Run>(typeof(EnemyBoss));
		TFSM.Instance.RegisterState<Die>(typeof(EnemyBoss));
		
		TFSM.Instance.SetState(this, typeof(Intro)) ;
	}
	
	/// <summary>
	/// Reacts to neither tag, so triggers never push the boss apart or pull it toward a
	/// distraction.
	/// </summary>
	public override void OnTriggerStay(Collider col) 
	{
		
		if (col.gameObject.tag == "Enemy Object")
		{
		}
		
		if (col.gameObject.tag == "Distraction")
		{	
		}
	}
	
	
	
	/// <summary>
	/// Leaves out the blood spatter the base spawns.
	/// </summary>
	public override void OnBulletHit(float change) 
	{
		
		UpdateHealth(change);
		
	}
	
	/// <summary>
	/// Crossing enrageHealth only broadcasts BossEnrage once, guarded by enraged. The Enrage stat
	/// boost is not applied here.
	/// </summary>
	public override void UpdateHealth(float change)
	{
		health += change;
		
		if (health <= enrageHealth && !enraged)
		{
			Debug.Log("ENRAGE");
			enraged = true;
			Messenger.Broadcast("BossEnrage");
		}
		
		if (health <= 0.0f) 
		{ 
			health = 0;
			TFSM.Instance.SetState(this, typeof(Die)) ;
		}
	}
	
	/// <summary>
	/// Places the gun for frames boss_1 to boss_8. Any other frame leaves the gun where it is.
	/// </summary>
	void MinigunAnimation()
	{
		if (zombieSprite.GetComponent<tk2dAnimatedSprite>().spriteId == zombieSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("boss_1"))
		{
			objGun.transform.localPosition = new Vector3(12, 10.0f, 25);
		}
		else if (zombieSprite.GetComponent<tk2dAnimatedSprite>().spriteId == zombieSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("boss_2"))
		{
			objGun.transform.localPosition = new Vector3(12, 10.0f, 25);
		}
		else if (zombieSprite.GetComponent<tk2dAnimatedSprite>().spriteId == zombieSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("boss_3"))
		{
			objGun.transform.localPosition = new Vector3(12, 10.0f, 25);
		}
		else if (zombieSprite.GetComponent<tk2dAnimatedSprite>().spriteId == zombieSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("boss_4"))
		{
			objGun.transform.localPosition = new Vector3(12, 10.0f, 23);
		}
		else if (zombieSprite.GetComponent<tk2dAnimatedSprite>().spriteId == zombieSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("boss_5"))
		{
			objGun.transform.localPosition = new Vector3(11, 10.0f, 25);
		}
		else if (zombieSprite.GetComponent<tk2dAnimatedSprite>().spriteId == zombieSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("boss_6"))
		{
			objGun.transform.localPosition = new Vector3(11, 10.0f, 29);
		}
		else if (zombieSprite.GetComponent<tk2dAnimatedSprite>().spriteId == zombieSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("boss_7"))
		{
			objGun.transform.localPosition = new Vector3(11, 10.0f, 25);
		}
		else if (zombieSprite.GetComponent<tk2dAnimatedSprite>().spriteId == zombieSprite.GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("boss_8"))
		{
			objGun.transform.localPosition = new Vector3(12, 10.0f, 25);
		}
		
	}
	
	/// <summary>
	/// Keeps only the x push from the base rule, without the z-based nudge.
	/// </summary>
	public override void EnemyCollision(Collider col) 
	{
		
		if (col.transform.position.x < transform.position.x)
		{
			transform.position = new Vector3(transform.position.x + 1.0f,transform.position.y, transform.position.z);
		}
		else
		{
			transform.position = new Vector3(transform.position.x - 1.0f,transform.position.y, transform.position.z);
		}
	}
	
	public override void EnemyDistracted(Collider col) 
	{
		
		transform.position = Vector3.MoveTowards(transform.position, col.transform.position, Time.deltaTime * 50.0f);
		distracted = true;
	}
	
	/// <summary>
	/// This method is not an iterator, so BossDied goes out when EnemyDead is called, before the
	/// base coroutine spawns the death effect.
	/// </summary>
	public override IEnumerator EnemyDead(float after) 
	{ 
		Messenger.Broadcast("BossDied");
		return base.EnemyDead(after);
	}
	
	
	//sstate classes
	#region
	public class Intro : TFSMState
	{
		/// <summary>
		/// Moves like a normal enemy, then clamps to x [-50, 50], y [50, 120] and z [-120, -50].
		/// Reaching rangeMiddle switches the state to Run.
		/// </summary>
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			Enemy t = obj as Enemy;

			t.CalcTranslation();
			t.MoveVertical(t.translation);
			
			t.transform.position = new Vector3(Mathf.Clamp(t.transform.localPosition.x, -50.0f, 50.0f),Mathf.Clamp(t.transform.localPosition.y, 50.0f, 120.0f),Mathf.Clamp(t.transform.localPosition.z, -120.0f, -50.0f));
			
			if (t.transform.position.z >= t.rangeMiddle)
			{
				
				return typeof(Run);
			}

			return null;
		}
	}
	
	public class Run : TFSMState
	{
		public override void PrepareToExecute (ITFSMClient obj)
		{
			
			Messenger.Broadcast("StartPhase");
		}
		
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			Enemy t = obj as Enemy;
			
			// Sways on x by cos(time / 2) and on z by sin(2 * time). It then clamps x to [-15, 15]
			// and z to rangeMiddle ± 5.
			t.transform.Translate(new Vector3( Mathf.Cos(Time.time * 0.5f) * 0.5f,  0,  Mathf.Sin(Time.time * 2) * 0.25f));
			t.transform.position = new Vector3(Mathf.Clamp(t.transform.localPosition.x, -15.0f, 15.0f),-t.transform.position.z,Mathf.Clamp(t.transform.localPosition.z, t.rangeMiddle - 5.0f, t.rangeMiddle + 5.0f));
			
			return null;
		}
	}
	
	public class Die : TFSMState
	{
		public override void PrepareToExecute (ITFSMClient obj)
		{
			Enemy t = obj as Enemy;
			
			// The collider goes off so no more bullets reach a dying boss. The boss sends
			// BossKilled instead of EnemyKilled.
			t.collider.enabled = false;
			Messenger.Broadcast("BossKilled");
			
			
			t.levelController.GetComponent<ScoreCalculator>().killAmt += 1;
			t.levelController.GetComponent<ScoreCalculator>().totalKillAmt += 1;
			
				
						
			Messenger.Broadcast<int, float, float>("GainCurrency", t.currency, t.transform.position.x, t.transform.position.z);
			
			
			t.StartCoroutine(t.EnemyDead(t.deathTime));
		}
		
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			
			return null;
		}
		
		public override void ExecutionDone (ITFSMClient obj)
		{
			
		}
	}
	#endregion	
	
	
}
