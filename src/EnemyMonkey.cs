/*
 * Fires single shots on a cooldown once StartPhase arrives, playing a throw animation half a
 * second before each bullet; BossEnrage shortens the cooldown.
 */
using UnityEngine;
using System.Collections;

public class EnemyMonkey : MonoBehaviour
{
	public GameObject root;
	public GameObject sprite;

	public GameObject objPlayer;
	public GameObject objBullet;
	public GameObject muzzle;

	public bool gunIsActive;
	public float shotCooldown;
	public float lastShot;
	
	void Awake ()
	{
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
	}

	void Start ()
	{
		shotCooldown = 1.5f;
	}

	void OnEnable()
	{
		Messenger.AddListener("StartPhase", OnStartPhase);
		Messenger.AddListener("BossEnrage", OnBossEnrage);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("StartPhase", OnStartPhase);
		Messenger.RemoveListener("BossEnrage", OnBossEnrage);
	}

	void OnBossEnrage()
	{
		shotCooldown = 1.0f;
	}

	void OnStartPhase()
	{
		gunIsActive = true;

		StartCoroutine(ShootGun());
	}

	IEnumerator ShootGun()
	{
		lastShot = Time.time - shotCooldown;

		while (gunIsActive == true)
		{
			yield return new WaitForSeconds(0.1f);

			if (Time.time > lastShot + shotCooldown)
			{
				// lastShot is stamped before the 0.5 s wait, so the wait counts toward the
				// cooldown: shots come about every 1.5 s, or every 1 s when enraged.
				lastShot = Time.time;

				// SHOOT ANIMATION

				sprite.GetComponent<tk2dAnimatedSprite>().Play("KingKong_Monkey");
				yield return new WaitForSeconds(0.5f);

				// SHOOT GUN

				Shoot();
			}
		}
	}

	void Shoot()
	{
		objBullet.GetComponent<Bullet>().damage = root.GetComponent<Enemy>().power;
		// Each bullet is yawed randomly within 30 degrees either side.
		Instantiate(objBullet, muzzle.transform.position, Quaternion.Euler(0,Random.Range(-30f,30f),0));
	}
}
