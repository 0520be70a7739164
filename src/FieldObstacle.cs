using UnityEngine;

public class FieldObstacle : FieldItemController
{
	// the amount of damage the obstacle deals to the player
	public float damageValue;
	public float staminaDamageValue;

	// how much speed decrese change obstacle deals to the player
	public float speedPenaltyRank;

	// how long the SpeedPenaltyRank lasted for the player
	public float durationValue;

	public bool destroyOnBulletContact;

	public bool ignorePlayer;
	public bool ignoreEnemies;
	public bool persistent;
	public bool destroyBullet;

	public int specialEffect;

	public bool plasma;

	/// <summary>
	/// Every tag check below is independent, so one contact can match several branches. Hit effects
	/// spawn for player and enemy contacts even when ignorePlayer or ignoreEnemies is set.
	/// </summary>
	protected override void OnTriggerEnter (Collider col)
	{
		//COLLIDES WITH PLAYER
		if(col.gameObject.tag == "Player Object" || col.gameObject.tag == "Enemy Object")
		{
			if(objHit != null)
			{
				Instantiate(objHit, col.transform.position, Quaternion.Euler(0,0,0));
			}
		}

		// The contact effect spawns at the obstacle's own position on any trigger contact,
		// whatever the tag.
		if(objContact != null) Instantiate(objContact, transform.position, Quaternion.Euler(0,0,0));

		if(col.gameObject.tag == "Player Object" && !ignorePlayer)
		{

			Messenger.Broadcast("ComboBreak");
			col.GetComponent<PlayerController>().UpdateHealth(-damageValue);
			// durationValue times both the wounded portrait and the speed penalty.
			Messenger.Broadcast<int, float>("ChangeStatusPortrait", (int)PlayerController.STATUS.WOUNDED, durationValue);
			Messenger.Broadcast<float, float>("ChangePlayerSpeed", speedPenaltyRank, durationValue);
			if(specialEffect > 0) ApplyEffect(specialEffect);
			DestroyThis(deathTime);
		}
		//COLLIDE WITH ENEMY
		if(col.gameObject.tag == "Enemy Object" && !ignoreEnemies)
		{
			col.GetComponent<Enemy>().UpdateHealth(-damageValue);
			col.GetComponent<Enemy>().ApplySlow(speedPenaltyRank, durationValue);

			// KEEP ON DESTROYING ENEMIES
			if(!persistent) DestroyThis(deathTime);
		}
		// Chargers remove non-persistent obstacles without taking damage.
		if(col.gameObject.tag == "Charger" && !ignoreEnemies && !persistent)
		{
			DestroyThis(deathTime);
		}
		//COLLIDES WITH EXPLOSION
		if(col.gameObject.tag == "Explosion")
		{
			DestroyThis(deathTime);
		}
		//COLLIDES WITH BULLET
		if(col.gameObject.tag == "Player Bullet" && destroyOnBulletContact)
		{
			DestroyThis(deathTime);
		}

		if(col.gameObject.tag == "Boss Object")
		{
			if(plasma)
			{
				Debug.Log("Plasma Hit!");
				// Plasma deals double damage to bosses, so damageValue 10 removes 20 health.
				// Non-plasma obstacles never damage bosses.
				col.GetComponent<Enemy>().UpdateHealth(-damageValue * 2);
				Messenger.Broadcast("PlasmaHit");
			}
			if(!persistent) DestroyThis(deathTime);
		}
	}

	// SPECIAL EFFECTS APPLIED TO THE PLAYER
	protected void ApplyEffect(int status)
	{
		// Other effects do nothing here.
		if(status == (int)SpecialEffects.STUN)
		{
			Messenger.Broadcast("DebuffStun");
		}

		if(status == (int)SpecialEffects.WOUND)
		{
			Messenger.Broadcast("DebuffWound");
		}

		if(status == (int)SpecialEffects.BURN)
		{
			Messenger.Broadcast("DebuffBurn");
		}
	}
}
