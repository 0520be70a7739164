/*
 * Drives a host enemy through a per-class state machine: it runs toward the player, closes in,
 * then rides alongside, and on contact either attacks or dies. Each state's ExecuteStateLogic
 * returns the next state type, or null to stay, and reads fields on the host such as the ranges
 * set in Start. Death by damage, melee or distraction goes through Die. Die's EnemyDead coroutine
 * leaves a death effect, a corpse and one or two swarm spawns before destroying the host.
 */
using UnityEngine;
using System.Collections;

public class EnemyHost : Enemy, ITFSMClient
{
	public GameObject objSwarm;

	private TFSMState currentState;
	private TFSMState previousState;
	
	public override void Start ()
	{
		playerPosition = objPlayer.transform.position.z;

		health = maxHealth;

		rangeFar = transform.position.z;

		distracted = false;

		// Distracted drifts at three quarters of the player's speed as read at spawn time.
		stopSpeed = objPlayer.GetComponent<PlayerController>().playerSpeed * 0.75f;
		closeEnoughRange = 0.0f;
		rangeFar = transform.position.z;
		// With the player at z 0, RunNormal hands over to RunNearPlayer once the host's z is from
		// -100 up to but not including -5.
		rangeMiddle = playerPosition - 100;
		rangeClose = playerPosition - 5;

		// State registration

		TFSM.Instance.RegisterState<RunNormal>(typeof(EnemyHost));
		TFSM.Instance.RegisterState<RunNearPlayer>(typeof(EnemyHost));
		TFSM.Instance.RegisterState<RunSidePlayer>(typeof(EnemyHost));
		TFSM.Instance.RegisterState<AttackPlayer>(typeof(EnemyHost));
		TFSM.Instance.RegisterState<Die>(typeof(EnemyHost));
		TFSM.Instance.RegisterState<Distracted>(typeof(EnemyHost));

		// Initial state and run method

		TFSM.Instance.SetState(this, typeof(RunNormal));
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

	override protected void OnTriggerEnter(Collider col)
	{
		// The two tag checks are separate rather than else-if, so each tag is tested on every
		// contact.
		if (col.gameObject.tag == "Player Object")
		{
			TFSM.Instance.SetState(this, typeof(AttackPlayer));
		}

		if (col.gameObject.tag == "Melee")
		{
			Instantiate(objMeleeHit, transform.position, transform.rotation);

			TFSM.Instance.SetState(this, typeof(Die));
		}
	}

	public override IEnumerator EnemyDead(float after)
	{
		if (objDeath != null)
		{
			Debug.Log("Explode");

			objDeath.GetComponent<FieldItemController>().isMiniGame = isMiniGame;
			Instantiate(objDeath, new Vector3(transform.position.x,transform.position.y,transform.position.z), transform.rotation);
		}

		// The death effect appears at once, but the corpse and swarm appear only after the delay,
		// so Die's deathTime spaces them apart.
		yield return new WaitForSeconds(after);

		if (objCorpse != null)
		{
			objCorpse.GetComponent<FieldItemController>().isMiniGame = isMiniGame;
			Instantiate(objCorpse, new Vector3(transform.position.x,transform.position.y,transform.position.z), transform.rotation);
		}

		// Random.Range with ints excludes the upper bound, so this spawns one or two swarms.
		CreateSpawns(Random.Range(1,3));

		Destroy(gameObject);
	}

	public override void PerformAttack()
	{
		if (objAttack != null)
		{
			objAttack.GetComponent<FieldEnemyAttacked>().attackPower = power;
			Instantiate(objAttack, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}

	private void CreateSpawns(int amt)
	{
		for (int i = 0; i < amt; i++)
		{
			// Each swarm appears 5 units above the host and 5 behind it along z.
			Instantiate(objSwarm, new Vector3(transform.position.x,transform.position.y+5,transform.position.z-5), transform.rotation);
		}
	}

	public class RunNormal : TFSMState
	{
		override public System.Type ExecuteStateLogic(ITFSMClient obj)
		{
			EnemyHost that = obj as EnemyHost;

			if (that.distracted == true)
			{
				return typeof(Distracted);
			}
			else if ((that.transform.localPosition.z >= that.rangeMiddle) && (that.transform.localPosition.z < that.rangeClose))
			{
				return typeof(RunNearPlayer);
			}
			else
			{
				// Outside the near range, refresh the player's z and move through the shared
				// sequence: compute, slow if needed, clamp, then move.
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
	}

	public class RunNearPlayer : TFSMState
	{
		override public void PrepareToExecute(ITFSMClient obj)
		{
			Debug.Log("RUN NEAR PLAYER");
		}
		
		override public System.Type ExecuteStateLogic(ITFSMClient obj)
		{
			EnemyHost that = obj as EnemyHost;

			if (that.distracted == true)
			{
				return typeof(Distracted);
			}

			else if ((that.transform.position.z >= that.objPlayer.transform.position.z - 10) && (that.objPlayer.GetComponent<PlayerController>().playerSpeed <= 100))
			{	
				// Within 10 units behind a player going 100 or slower, snap to 10 behind and 10 up
				// before switching to side-riding.
				that.transform.position = new Vector3(that.transform.position.x, that.transform.position.y + 10, that.objPlayer.transform.position.z - 10);
				return typeof(RunSidePlayer);
			}
			
			else
			{
				that.CalcTranslation();

				if (that.slowed)
					that.SlowedSpeed();

				that.ClampTranslation();
				that.ClampPosition();

				that.MoveToPlayer(that.translation);

				return null;
			}
		}
	}

	public class RunSidePlayer : TFSMState
	{
		override public void PrepareToExecute(ITFSMClient obj)
		{
			Debug.Log("RUN SIDE PLAYER");
		}
		
		override public System.Type ExecuteStateLogic(ITFSMClient obj)
		{
			EnemyHost that = obj as EnemyHost;
			
			if (that.distracted == true)
			{
				return typeof(Distracted);
			}
			else if ((that.objPlayer.GetComponent<PlayerController>().playerSpeed > 100))
			{	
				// Once the player speeds past 100, the host falls back to chasing.
				return typeof(RunNearPlayer);
			}
			else
			{
				that.CalcTranslation();

				if (that.slowed)
					that.SlowedSpeed();

				that.ClampTranslation();
				that.ClampPosition();

				// Steps toward the player's x: a player left of the host means MoveLeft.
				if (that.objPlayer.transform.position.x < that.transform.position.x)
				{
					that.MoveLeft(that.translation);
				}
				else
				{
					that.MoveRight(that.translation);
				}

				return null;
			}
		}
	}

	public class AttackPlayer : TFSMState
	{
		override public void PrepareToExecute(ITFSMClient obj)
		{
			Debug.Log("STATE ATTACK PLAYER");

			EnemyHost that = obj as EnemyHost;

			// Entry snaps the host 5 above and 5 behind the player and turns off its collider, so
			// this contact cannot trigger again.
			that.transform.position = new Vector3(that.objPlayer.transform.position.x,that.objPlayer.transform.position.y + 5,that.objPlayer.transform.position.z - 5);
			that.collider.enabled = false;

			// In a minigame the host dies through its normal death sequence with swarm spawns.
			// Otherwise PerformAttack spawns the attack carrying the host's power.
			if (that.isMiniGame)
			{
				that.StartCoroutine(that.EnemyDead(that.deathTime));
			}
			else
			{
				that.PerformAttack();
			}

			// COMBO BREAK
			Messenger.Broadcast("ComboBreak");
		}
		
		override public System.Type ExecuteStateLogic(ITFSMClient obj)
		{
			// DO NOTHING UNTIL KILLED

			return null;
		}
	}

	public class Die : TFSMState
	{
		override public void PrepareToExecute(ITFSMClient obj)
		{
			EnemyHost that = obj as EnemyHost;

			// Disabling the collider first keeps later contacts from switching states during the
			// death delay.
			that.collider.enabled = false;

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

	public class Distracted : TFSMState
	{
		override public System.Type ExecuteStateLogic(ITFSMClient obj)
		{
			Debug.Log("DISTRACTED");

			EnemyHost that = obj as EnemyHost;

			// Translate works in local axes, so the host drifts along its own y and back along its
			// own z.
			that.transform.Translate(new Vector3(0, Time.deltaTime * that.stopSpeed, -Time.deltaTime * that.stopSpeed));

			// Drifting past z -120 counts as a kill through Die, with score and currency.
			if (that.transform.position.z < -120)
			{
				return typeof(Die);
			}
			else
			{
				return null;
			}
		}
	}
}
