/*
 * Enemy variant adding a grenade prefab and throw-cooldown timing fields.
 */
using UnityEngine;

public class EnemyGrenadier : Enemy {


	
	public GameObject objGrenade;
	
	[HideInInspector] public float lastThrow;
	
	public float throwCooldown;
	
}
