/*
 * Plays a sound, removes itself after deathTime, and on removal spawns objEnemy at x -50, -25, 0
 * or 25.
 */
using UnityEngine;

public class EnemyPopUp : MonoBehaviour
{
	public GameObject objEnemy;
	public float deathTime;

	void Start ()
	{
		AudioController.Play("Sound_Zombie_1");

		Destroy(gameObject, deathTime);
	}

	void OnDestroy ()
	{
		Instantiate(objEnemy, new Vector3(Random.Range(-2,2) * 25, -100, 100), Quaternion.Euler(0,0,0));
	}
}
