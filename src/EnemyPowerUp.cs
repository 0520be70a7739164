/*
 * Runs a power-up carrier enemy that only advances toward the player and dies to melee or damage.
 * Its Die state scores the kill and starts EnemyDead, which asks once for a power-up at the death
 * spot, then leaves an effect and a corpse. Trigger-stay contacts nudge it sideways off the player
 * and other enemies, or pull it toward a distraction.
 */
using UnityEngine;
using System.Collections;

public class EnemyPowerUp : Enemy, ITFSMClient
{
	private TFSMState currentState;
	private TFSMState previousState;
	
	public override void Start ()
	{
		playerPosition = objPlayer.transform.position.z;

		health = maxHealth;

		rangeFar = transform.position.z;

		distracted = false;

		stopSpeed = 1f;
		closeEnoughRange = 0.0f;
		rangeFar = transform.position.z;
		rangeMiddle = playerPosition - 50;
		rangeClose = playerPosition - 5;

		// Set here, so any inspector value of deathTime is replaced and the corpse follows 0.1 s
		// after the effect.
		deathTime = 0.1f;
		
		// State registration

		TFSM.Instance.RegisterState<RunNormal>(typeof(EnemyPowerUp));
		TFSM.Instance.RegisterState<Die>(typeof(EnemyPowerUp));
		
		// Initial state and run method
		
		TFSM.Instance.SetState(this, typeof(RunNormal));
	}

	override protected void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Melee")
		{	
			TFSM.Instance.SetState(this, typeof(Die));
		}
	}
	
	override public void OnTriggerStay(Collider col)
	{
		if (col.gameObject.tag == "Player Object")
		{
			PlayerCollision(col);			
		}
		
		if (col.gameObject.tag == "Enemy Object")
		{			
			EnemyCollision(col);
		}

		if (col.gameObject.tag == "Distraction")
		{
			EnemyDistracted(col);
		}
	}

	/// <summary>
	/// Health rises by change, so damage arrives as a negative value.
	/// </summary>
	public override void OnBulletHit(float change)
	{
		UpdateHealth(change);
	}

	public override void UpdateHealth(float change)
	{
		health += change;
		
		if (health <= 0)
		{
			health = 0;
			
			TFSM.Instance.SetState(this, typeof(Die));
		}
	}

	public override void EnemyCollision(Collider col)
	{
		// This runs on every stay step, so the enemy slides 1 unit per step away from the other
		// object's x until they stop overlapping.
		if (col.transform.position.x < transform.position.x)
		{
			transform.position = new Vector3(transform.position.x + 1, transform.position.y, transform.position.z);
		}
		else
		{
			transform.position = new Vector3(transform.position.x - 1, transform.position.y, transform.position.z);
		}
	}
	
	public void PlayerCollision(Collider col)
	{
		if (col.transform.position.x < transform.position.x)
		{
			transform.position = new Vector3(transform.position.x + 1, transform.position.y, transform.position.z);
		}
		else
		{
			transform.position = new Vector3(transform.position.x - 1, transform.position.y, transform.position.z);
		}
	}
	
	public override void EnemyDistracted(Collider col)
	{
		// Pulls toward the distraction at 50 units per second.
		transform.position = Vector3.MoveTowards(transform.position, col.transform.position, Time.deltaTime * 50);
		distracted = true;
	}

	public override IEnumerator EnemyDead(float after)
	{
		// isDead limits GeneratePowerUp to one broadcast even if EnemyDead is started more than
		// once.
		if (isDead == false)
		{
			isDead = true;

			// CONTROLLER REQUEST GENERATION

			Messenger.Broadcast<float, float>("GeneratePowerUp", transform.position.x, transform.position.z);
		}

		if (objDeath != null)
		{
			Instantiate(objDeath, new Vector3(transform.position.x,transform.position.y,transform.position.z), transform.rotation);
		}

		yield return new WaitForSeconds(after);

		if (objCorpse != null)
		{
			Instantiate(objCorpse, new Vector3(transform.position.x,transform.position.y,transform.position.z), transform.rotation);
		}
		
		Destroy(gameObject);
	}

	public class RunNormal : TFSMState
	{
		override public System.Type ExecuteStateLogic(ITFSMClient obj)
		{
			EnemyPowerUp that = obj as EnemyPowerUp;

			// Refreshes the player's z each step before the compute, slow, clamp and move
			// sequence.
			that.playerPosition = that.objPlayer.transform.position.z;

			that.CalcTranslation();

			if (that.slowed)
				that.SlowedSpeed();

			that.ClampTranslation();
			that.ClampPosition();

			that.MoveVertical(that.translation);

			return null;
		}
	}

	public class Die : TFSMState
	{
		override public void PrepareToExecute(ITFSMClient obj)
		{
			EnemyPowerUp that = obj as EnemyPowerUp;

			// The collider goes off first, so no further trigger contacts reach this enemy during
			// the death delay.
			that.collider.enabled = false;

			// COMBO FILL

			Messenger.Broadcast("EnemyKilled");
			
			that.levelController.GetComponent<ScoreCalculator>().killAmt += 1;
			that.levelController.GetComponent<ScoreCalculator>().totalKillAmt += 1;

			// CURRENCY CTRL
			Messenger.Broadcast<int, float, float>("GainCurrency", that.currency, that.transform.position.x, that.transform.position.z);

			that.StartCoroutine(that.EnemyDead(that.deathTime));
		}

		override public System.Type ExecuteStateLogic(ITFSMClient obj)
		{
			return null;
		}
	}
}
