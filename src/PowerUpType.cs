/// <summary>
/// Power-up types, numbered as PowerUpController's slots: 0 is an empty slot.
/// </summary>
public enum PowerUpType {
	NONE = 0,
	SPEED = 1,
	DISTRACTION = 2,
	BOMB = 3,
	HEALTH = 4,
	DOUBLE_DAMAGE = 5,
	FLAMETHROWER = 6
}
