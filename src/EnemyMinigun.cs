/*
 * Runs a boss minigun that sweeps back and forth while firing bursts, starting when the StartPhase
 * message arrives. ShootGun polls every 0.1 s and fires until ammo runs out, then hands off to
 * ReloadGun. ReloadGun refills and re-enters OnStartPhase, so bursts repeat. BossEnrage raises the
 * clip size and shortens the reload.
 */
using UnityEngine;
using System.Collections;

public class EnemyMinigun : MonoBehaviour
{
	public GameObject root;
	public GameObject sprite;

	public GameObject objPlayer;
	public GameObject objBullet;
	public GameObject muzzle;

	public bool gunIsRotating;
	public float rotateDirection;
	public float rotateSpeed;
	public int rotateMax;
	public int rotateAmt;
	public int rotateCount;

	public bool gunIsActive;
	public int maxAmmo; 
	public int ammo;
	public float shotCooldown;
	public float lastShot;

	public bool gunIsReloading;
	public float reloadTime;
	
	void Awake ()
	{
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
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

	void Start ()
	{
		rotateDirection = 1;
		rotateSpeed = 3.0f;
		rotateMax = 45;
		// (45 * 2) / 3 = 30 ticks per full sweep. Starting the count at 15 makes the first sweep
		// half length, so the gun swings from its start to +45 degrees, then between +45 and -45.
		rotateAmt = ((rotateMax * 2) / (int)rotateSpeed);
		rotateCount = rotateAmt / 2;

		maxAmmo = 5;
		ammo = maxAmmo;
		shotCooldown = 0.25f;
		reloadTime = 3;
	}

	void FixedUpdate()
	{
		if (gunIsRotating == true)
		{
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + (rotateDirection * rotateSpeed), transform.eulerAngles.z);

			// ROTATION COUNTER

			rotateCount++;

			if (rotateCount == rotateAmt)
			{
				rotateCount = 0;
				rotateDirection *= -1;
			}
		}
	}

	void OnBossEnrage()
	{
		// The larger clip takes effect at the next reload, since ammo is only refilled there.
		maxAmmo = 10;
		shotCooldown = 0.3f;
		reloadTime = 2;
	}

	void OnStartPhase()
	{
		// A gun already firing or reloading keeps its one shooting loop.
		if (gunIsActive || gunIsReloading)
			return;

		if (gunIsRotating == false)
		{
			gunIsRotating = true;
		}
	
		gunIsActive = true;

		StartCoroutine(ShootGun());
	}

	IEnumerator ShootGun()
	{
		// Backdating lastShot lets the first poll fire at once; with a 0.25 s cooldown and 0.1 s
		// polls, shots come about every 0.3 s.
		lastShot = Time.time - shotCooldown;

		sprite.GetComponent<tk2dAnimatedSprite>().Play("Boss_Minigun");

		while (gunIsActive == true)
		{
			yield return new WaitForSeconds(0.1f);

			if (Time.time > lastShot + shotCooldown)
			{
				if (ammo > 0)
				{
					lastShot = Time.time;

					Shoot();
				}
				else
				{
					sprite.GetComponent<tk2dAnimatedSprite>().Stop();

					gunIsActive = false;
					gunIsReloading = true;

					StartCoroutine(ReloadGun());
				}
			}
		}
	}

	void Shoot()
	{
		ammo -= 1;

		objBullet.GetComponent<Bullet>().damage = root.GetComponent<Enemy>().power;
		Instantiate(objBullet, muzzle.transform.position, muzzle.transform.rotation);
		
		AudioController.Play("Sound_Weapon_2_shot3");
	}

	IEnumerator ReloadGun()
	{
		yield return new WaitForSeconds(reloadTime);

		ammo = maxAmmo;

		// Clearing the flag before OnStartPhase lets the call pass its guard and start a fresh
		// shooting loop.
		gunIsReloading = false;
		OnStartPhase();
	}
}
