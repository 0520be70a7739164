/// <summary>
/// Effects a field item applies on contact. FieldObstacle uses 1 to 3 on the player, FieldPowerUp
/// the buffs.
/// </summary>
public enum SpecialEffects {
	NONE = 0,
	STUN = 1,
	WOUND = 2,
	BURN = 3,
	SPEED = 4,
	INVINCIBLE = 5
}
