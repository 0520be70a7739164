/*
 * Awake builds a table of 17 WeaponStats records, indexed by weapon ID. Each record gives that
 * ID's damage, accuracy, fire cooldown, bullet type, fire mode, magazine size, reload time and its
 * gold or diamond price. The ID is the same one that GameData.weapon holds, so slot 2 level 3
 * reads stats[(2-1)*4+3] = stats[7]. Bullet type and fire mode are PlayerFire constants stored as
 * ints.
 */
using UnityEngine;

/// <summary>
/// Stats and prices of the 16 weapon IDs, stats[id] with id = (slot-1)*4+level. Levels 1 to 3 cost
/// gold and level 4 costs diamonds; weapon 1 level 1 is owned from the start.
/// </summary>
public class WeaponData : MonoBehaviour {

	/// <summary>
	/// The attribute lets Unity serialize the stats array of this nested class.
	/// </summary>
	[System.Serializable]
	public class WeaponStats {
		public float weaponDamage;
		public float weaponAcc;
		public float weaponCooldown;
		public int weaponBulletType;
		public int weaponMode;
		public int weaponMaxAmmo;
		public float weaponReload;
		/// <summary>
		/// Exactly one of weaponPrice and weaponPremPrice is nonzero for each level that is bought.
		/// Both are 0 for IDs 0 and 1.
		/// </summary>
		public int weaponPrice;
		public int weaponPremPrice;

		/// <summary>
		/// The arguments follow the field order, so each row below reads damage, accuracy,
		/// cooldown, bullet type, mode, ammo, reload, gold, diamonds.
		/// </summary>
		public WeaponStats (float damage, float acc, float cooldown, int bulletType, int mode, int maxAmmo, float reload, int price, int premPrice) {
			weaponDamage = damage;
			weaponAcc = acc;
			weaponCooldown = cooldown;
			weaponBulletType = bulletType;
			weaponMode = mode;
			weaponMaxAmmo = maxAmmo;
			weaponReload = reload;
			weaponPrice = price;
			weaponPremPrice = premPrice;
		}
	}

	public WeaponStats[] stats;

	void Awake () {
		InitializeStats();
	}

	void InitializeStats () {
		// Slot 0 is unused. IDs 1 to 9 fire single bullets; 10 to 16 fire pellets.
		stats = new WeaponStats[17];
		// With zero damage, ammo and price, a lookup of ID 0 still finds a record instead of null.
		stats[0] = new WeaponStats(0, 0, 1f, PlayerFire.BULLET_NORMAL, PlayerFire.FIREMODE_NORMAL, 0, 1f, 0, 0);
		// Handgun
		stats[1] = new WeaponStats(10, 90, 0.5f, PlayerFire.BULLET_NORMAL, PlayerFire.FIREMODE_NORMAL, 12, 1.5f, 0, 0);
		stats[2] = new WeaponStats(12, 90, 0.45f, PlayerFire.BULLET_NORMAL, PlayerFire.FIREMODE_NORMAL, 12, 1.4f, 2000, 0);
		stats[3] = new WeaponStats(14, 92, 0.4f, PlayerFire.BULLET_NORMAL, PlayerFire.FIREMODE_NORMAL, 15, 1.3f, 5000, 0);
		stats[4] = new WeaponStats(18, 95, 0.35f, PlayerFire.BULLET_NORMAL, PlayerFire.FIREMODE_NORMAL, 15, 1.2f, 0, 10);
		// Rifle
		stats[5] = new WeaponStats(8, 80, 0.15f, PlayerFire.BULLET_NORMAL, PlayerFire.FIREMODE_NORMAL, 30, 2f, 8000, 0);
		// Slot 2 covers IDs 5 to 8; for example, level 2 is (2-1)*4+2 = 6.
		stats[6] = new WeaponStats(9, 82, 0.14f, PlayerFire.BULLET_NORMAL, PlayerFire.FIREMODE_NORMAL, 30, 1.9f, 12000, 0);
		stats[7] = new WeaponStats(10, 84, 0.13f, PlayerFire.BULLET_NORMAL, PlayerFire.FIREMODE_NORMAL, 35, 1.8f, 18000, 0);
		stats[8] = new WeaponStats(12, 88, 0.12f, PlayerFire.BULLET_NORMAL, PlayerFire.FIREMODE_NORMAL, 40, 1.6f, 0, 15);
		// Cannon
		stats[9] = new WeaponStats(40, 95, 1f, PlayerFire.BULLET_EXPLOSION_SMALL, PlayerFire.FIREMODE_NORMAL, 6, 2.5f, 25000, 0);
		// IDs 10 to 12 complete slot 3 with six-pellet buckshot, while ID 9 fires a small
		// explosive shot.
		stats[10] = new WeaponStats(12, 70, 0.9f, PlayerFire.BULLET_PELLET_6, PlayerFire.FIREMODE_BUCKSHOT, 6, 2.4f, 35000, 0);
		stats[11] = new WeaponStats(14, 70, 0.85f, PlayerFire.BULLET_PELLET_6, PlayerFire.FIREMODE_BUCKSHOT, 7, 2.3f, 45000, 0);
		stats[12] = new WeaponStats(16, 72, 0.8f, PlayerFire.BULLET_PELLET_6, PlayerFire.FIREMODE_BUCKSHOT, 8, 2.2f, 0, 20);
		// Shotgun
		stats[13] = new WeaponStats(15, 65, 0.8f, PlayerFire.BULLET_PELLET_6, PlayerFire.FIREMODE_BUCKSHOT, 8, 2.2f, 60000, 0);
		// Slot 4 goes from 6 pellets to 8 at level 2, and to 10 at ID 16.
		stats[14] = new WeaponStats(15, 65, 0.75f, PlayerFire.BULLET_PELLET_8, PlayerFire.FIREMODE_BUCKSHOT, 8, 2.1f, 80000, 0);
		stats[15] = new WeaponStats(17, 68, 0.7f, PlayerFire.BULLET_PELLET_8, PlayerFire.FIREMODE_BUCKSHOT, 10, 2f, 100000, 0);
		stats[16] = new WeaponStats(20, 70, 0.65f, PlayerFire.BULLET_PELLET_10, PlayerFire.FIREMODE_BUCKSHOT, 10, 1.8f, 0, 25);
	}
}
