using UnityEngine;

/// <summary>
/// The attack an enemy leaves on the player (tag "Enemy Attack"). It hurts the player once, with
/// the attacking enemy's power.
/// </summary>
public class FieldEnemyAttacked : FieldItemController {

	public float attackPower;
	public bool attacked;

	protected override void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "Player Object" && !attacked) {
			attacked = true;
			col.GetComponent<PlayerController>().isAttacked(attackPower);
		}
	}
}
