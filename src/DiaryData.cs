/*
 * Awake fills four parallel string arrays with the diary's zombie and power-up names and
 * descriptions, one pair of arrays for each kind of entry. A name and its description share an
 * index, which is the entry number. Slot 0 of every array holds an empty string so that entry n
 * sits at index n.
 */
using UnityEngine;

/// <summary>
/// Names and descriptions of the diary's entries. Entries are numbered from 1, so slot 0 of each
/// array is unused: 19 zombies and 14 power-ups.
/// </summary>
public class DiaryData : MonoBehaviour {
	/// <summary>
	/// Indexed by zombie entry, 1 to 19. zombieDescs pairs with it slot for slot, so an entry added
	/// to one must go in the other at the same place.
	/// </summary>
	public string[] zombieNames;
	public string[] zombieDescs;
	/// <summary>
	/// Indexed 1 to 14: healing, double damage, then three levels each of speed, distraction, bomb
	/// and flamethrower, in that order.
	/// </summary>
	public string[] powerUpNames;
	public string[] powerUpDescs;

	void Awake () {
		InitializeZombies();
		InitializePowerUps();
	}

	void InitializeZombies () {
		// The leading empty string fills slot 0, so "Walker" is entry 1 and "Giant" is entry 19.
		zombieNames = new string[] {"",
			"Walker", "Runner", "Zigzagger", "Brute", "Charger", "Host", "Swarmling", "Pop-up",
			"Grenadier", "Diver", "Crawler", "Screamer", "Heavy", "Ape", "Gunner",
			"Psychic", "Ghoul", "Overlord", "Giant"};
		zombieDescs = new string[] {"",
			"Slow and steady. It only wants to catch up.",
			"Fast on its feet. Keep shooting.",
			"Weaves from side to side as it runs.",
			"Tough skin. It takes many bullets.",
			"Rushes straight at you. Get out of its way.",
			"Carries a swarm that bursts out when it falls.",
			"Small and many. They come out of a host.",
			"Jumps out of the ground without warning.",
			"Throws its own grenades at you.",
			"Dives at you from above.",
			"Keeps low and hard to hit.",
			"Its scream calls the others.",
			"Very slow, very strong.",
			"The giant ape of the jungle. Watch its throws.",
			"Carries a minigun. Keep moving.",
			"Its mind blasts hurt from afar.",
			"Hungry and quick.",
			"The leader of the horde.",
			"Huge and angry. It shakes the ground."};
	}

	void InitializePowerUps () {
		powerUpNames = new string[] {"",
			"Healing", "Double Damage",
			"Speed Lv.1", "Speed Lv.2", "Speed Lv.3",
			"Distraction Lv.1", "Distraction Lv.2", "Distraction Lv.3",
			"Bomb Lv.1", "Bomb Lv.2", "Bomb Lv.3",
			"Flamethrower Lv.1", "Flamethrower Lv.2", "Flamethrower Lv.3"};
		// The description order must follow powerUpNames exactly. For example, index 12 is
		// "Flamethrower Lv.1" with its 4-second burn.
		powerUpDescs = new string[] {"",
			"Gives back 20 health.",
			"Your bullets do double damage for 10 seconds.",
			"Run faster for a short while.", "Run faster for longer.", "Run faster for even longer.",
			"A decoy the zombies chase instead of you.", "A stronger decoy.", "The strongest decoy.",
			"Blows up every zombie nearby.", "A bigger blast.", "The biggest blast.",
			"Burns everything ahead for 4 seconds.", "Burns for 5 seconds.", "Burns for 6 seconds."};
	}
}
