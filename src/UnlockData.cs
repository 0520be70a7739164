using UnityEngine;

/// <summary>
/// The progression (stage index, (chapter-1)*15+(level-1)*5+stage) at which each level of each shop
/// item unlocks: progressionUnlocks[item-1, level]. Items 1 to 4 are the weapons, 5 to 16 the
/// upgrades. Level 0 is always open.
/// </summary>
public class UnlockData : MonoBehaviour {
	public int[,] progressionUnlocks;

	void Awake () {
		InitializeUnlocks();
	}

	void InitializeUnlocks () {
		int[][] unlocks = {
			new int[] {0, 0, 3, 8, 15},		// weapon 1
			new int[] {0, 5, 10, 15, 20},	// weapon 2
			new int[] {0, 15, 20, 25, 30},	// weapon 3
			new int[] {0, 30, 35, 40, 45},	// weapon 4
			new int[] {0, 0, 4, 12, 12},	// max health
			new int[] {0, 0, 6, 14, 14},	// strafe
			new int[] {0, 2, 9, 18, 18},	// power-up slots
			new int[] {0, 1, 7, 16, 16},	// melee
			new int[] {0, 2, 11, 21, 21},	// speed power-up
			new int[] {0, 10, 17, 26, 26},	// distraction power-up
			new int[] {0, 20, 27, 36, 36},	// bomb power-up
			new int[] {0, 13, 13, 13, 13},	// power-up spawn time
			new int[] {0, 22, 22, 22, 22},	// piercing bullets
			new int[] {0, 45, 48, 52, 52},	// flamethrower power-up
			new int[] {0, 24, 24, 24, 24},	// double ammo
			new int[] {0, 33, 33, 33, 33},	// fire cooldown
		};
		progressionUnlocks = new int[unlocks.Length, 5];
		for (int i = 0; i < unlocks.Length; i++) {
			for (int j = 0; j < 5; j++) {
				progressionUnlocks[i, j] = unlocks[i][j];
			}
		}
	}
}
