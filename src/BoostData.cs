using UnityEngine;

/// <summary>
/// Gold price of each pre-run boost, indexed boost - 1: speed, distraction, bomb, healing and
/// flamethrower.
/// </summary>
public class BoostData : MonoBehaviour {
	public int[] boostPrices;

	void Awake () {
		boostPrices = new int[] {500, 750, 1000, 500, 1500};
	}
}
