/*
 * Drives an enemy that runs in, stops to warn, then charges through. RunNormal moves it until its
 * z reaches rangeMiddle. Blinking shows an exclamation mark and counts steps up to chargeTime.
 * Charge drives it forward fast until it passes z 120 and is destroyed. Touching the player deals
 * power as damage without removing the enemy, and enemy and distraction triggers are ignored.
 */
using UnityEngine;
using System;

public class EnemyCharger : Enemy, ITFSMClient {

	public tk2dSprite spriteEnemy;
	
	public GameObject spriteExclamation;
	
	public bool exclamation;
	
	/// <summary>
	/// Counted in Blinking steps. At Unity's default fixed step of 0.02 s, 90 steps take about 1.8
	/// s.
	/// </summary>
	public int chargeTime = 90;
	public int chargeCounter;
	
	private TFSMState currentState = null;
	private TFSMState previousState = null;
	
	/// <summary>
	/// rangeMiddle sits 100 behind the player rather than 40, so the charger stops much farther out
	/// than a normal enemy.
	/// </summary>
	public override void Start () 
	{
		
		playerPosition = objPlayer.transform.position.z;
		health = maxHealth;
		rangeFar = this.transform.position.z;
		distracted = false;
		
		stopSpeed = 1;
		
		closeEnoughRange = 0.0f;
		
		rangeFar = this.transform.position.z;
		rangeMiddle = playerPosition - 100.0f;
		rangeClose = playerPosition - 5.0f;
		
		deathTime = 0.1f;
		
		TFSM.Instance.RegisterState<RunNormal>(typeof(EnemyCharger));
		TFSM.Instance.RegisterState<Blinking>(typeof(EnemyCharger));
		TFSM.Instance.RegisterState<Charge>(typeof(EnemyCharger));
		TFSM.Instance.RegisterState<Die>(typeof(EnemyCharger));
		
		TFSM.Instance.SetState(this, typeof(RunNormal)) ;
		
		
	}
	
	/// <summary>
	/// Unlike the base, this leaves the state alone, so a charging enemy keeps going after the hit.
	/// </summary>
	protected override void OnTriggerEnter(Collider col) 
	{
		if (col.gameObject.tag == "Player Object")
		{
			Messenger.Broadcast("ComboBreak");
			col.GetComponent<PlayerController>().UpdateHealth(-power);
		}
		
		
	}
	
	public override void OnTriggerStay(Collider col) 
	{
		
		if (col.gameObject.tag == "Enemy Object")
		{
		}
		
		if (col.gameObject.tag == "Distraction")
		{	
		}
	}
	
	
	
	public override void OnBulletHit(float change) 
	{
		
		UpdateHealth(change);
		
	}
	
	public override void UpdateHealth(float change)
	{
		health += change;
		if (health <= 0.0f) 
		{ 
			health = 0;
			// As in Enemy, isDead lets Die be entered once however many hits land.
			if (!isDead)
			{
				isDead = true;
				TFSM.Instance.SetState(this, typeof(Die)) ;
			}
		}
	}
	
	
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
	
	//sstate classes
	#region
	public class RunNormal : TFSMState
	{
		public override void PrepareToExecute (ITFSMClient obj)
		{
			
			
		}
		
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			
			
			EnemyCharger t = obj as EnemyCharger;

			t.playerPosition = t.objPlayer.transform.position.z;
			
			// Ignores distraction and switches on the middle mark alone.
			if (t.transform.localPosition.z >= t.rangeMiddle)
			{
				return typeof(Blinking);
			}
			
			
			t.CalcTranslation();
			
			if (t.slowed) t.SlowedSpeed();
			
			
			t.ClampTranslation();
			t.ClampPosition();
			t.MoveVertical(t.translation);
			
			

			return null;
		}
		
		public override void ExecutionDone (ITFSMClient obj)
		{
			
		}
	}
	
	
	public class Blinking : TFSMState
	{
		public override void PrepareToExecute (ITFSMClient obj)
		{
			EnemyCharger t = obj as EnemyCharger;
			
			
			// The flag keeps the warning to a single spawn, even if Blinking is entered again.
			if (!t.exclamation)
			{
				Instantiate(t.spriteExclamation, new Vector3(t.transform.position.x, t.transform.position.y, t.transform.position.z), Quaternion.Euler(0,0 , 0));
				t.exclamation = true;
			}
			
			
		}
		
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			
			
			EnemyCharger t = obj as EnemyCharger;
			
			
			t.playerPosition = t.objPlayer.transform.position.z;
			
			
			if (t.chargeCounter >= t.chargeTime)
			{
				return typeof(Charge);
			}
			else
			{
				t.chargeCounter += 1;
			}
					
			return null;
		}
		
		public override void ExecutionDone (ITFSMClient obj)
		{
			
		}
	}
	
	
	public class Charge : TFSMState
	{
		public override Type ExecuteStateLogic (ITFSMClient obj)
		{
			
			
			EnemyCharger t = obj as EnemyCharger;

			
			// The clamp runs before the move, so the move can take z past 120. At step 500 and a
			// 0.02 s tick, z grows by 10, for example from 120 to 130, and the enemy is destroyed.
			t.ClampPosition();
			t.MoveVertical(500.0f);
			
			if (t.transform.localPosition.z > 120.0f)
			{
				UnityEngine.Object.Destroy(t.gameObject);
			}
					
			return null;
		}
	}
	
	
	public class Die : TFSMState
	{
		public override void PrepareToExecute (ITFSMClient obj)
		{
			EnemyCharger t = obj as EnemyCharger;
			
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
	#endregion

}
