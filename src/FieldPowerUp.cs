/*
 * Pickup that reacts to trigger contact. On touching the player it broadcasts its buff, if any,
 * and leaves through DestroyThis with deathTime, as it also does on enemy or boss contact.
 * Obstacles and chargers remove it at once with Destroy.
 */
using UnityEngine;

public class FieldPowerUp : FieldItemController {

	public float healthValue;
	public float staminaValue;
	public int powerUpType;

	public int specialEffect;

	protected override void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag == "Player Object")
		{
			if(powerUpType == (int)PowerUpType.HEALTH)
			{
			}

			if(specialEffect > 0) ApplyEffect(specialEffect);
			DestroyThis(deathTime);
		}
		//COLLIDES WITH ENEMY
		if(col.gameObject.tag == "Enemy Object")
		{
			DestroyThis(deathTime);
		}

		if(col.gameObject.tag == "Boss Object")
		{
			DestroyThis(deathTime);
		}

		if(col.gameObject.tag == "Obstacle")
		{
			Destroy (gameObject);
		}

		if(col.gameObject.tag == "Charger")
		{
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Only SPEED and INVINCIBLE map to broadcasts; any other value is ignored.
	/// </summary>
	void ApplyEffect(int status)
	{
		if(status == (int)SpecialEffects.SPEED)
		{
			Messenger.Broadcast("BuffSpeed");
		}

		if(status == (int)SpecialEffects.INVINCIBLE)
		{
			Messenger.Broadcast("BuffInvincible");
		}
	}
}
