/*
 * Alternates a boss between two six-second attack phases once StartPhase arrives: phase 0 fires
 * spread bullets, and phase 1 fires beams that follow this object. Each phase coroutine polls
 * every 0.1 s. When its time is up, it calls ChangePhase to start the other coroutine before
 * ending its own loop. BossEnrage shortens both cooldowns.
 */
using UnityEngine;
using System.Collections;

public class EnemyPsychic : MonoBehaviour
{
	public GameObject root;

	public GameObject objPlayer;
	public GameObject objBullet;
	public GameObject objBeam;
	public GameObject muzzle;

	public int attackPhase;
	public float[] phaseDurations;
	public float phaseChange;

	public bool gunIsActive;
	public float shotCooldown;
	public float lastShot;

	public bool beamIsActive;
	public float beamCooldown;
	public float lastBeam;
	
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
		shotCooldown = 1.0f;
		beamCooldown = 3.0f;

		phaseDurations = new float[2];
		phaseDurations[0] = 6;
		phaseDurations[1] = 6;
	}
	
	void OnBossEnrage()
	{
		shotCooldown = 0.5f;
		beamCooldown = 2.0f;
	}

	void OnStartPhase()
	{
		ChangePhase(0);
	}

	void ChangePhase(int num)
	{
		attackPhase = num;
		
		switch (num)
		{
		case 0:
			StartCoroutine(ShootGun());
			break;
		case 1:
			StartCoroutine(ShootBeam());
			break;
		}
	}

	IEnumerator ShootGun()
	{
		phaseChange = Time.time;

		gunIsActive = true;

		while (gunIsActive == true)
		{
			yield return new WaitForSeconds(0.1f);

			if ((Time.time >= lastShot + shotCooldown) && gunIsActive == true)
			{
				lastShot = Time.time;

				Shoot();
			}
		
			if (Time.time >= phaseChange + phaseDurations[0])
			{
				// ChangePhase runs ShootBeam up to its first yield at once, so the beam phase is
				// already active when this loop clears its flag and exits.
				ChangePhase(1);
				gunIsActive = false;
			}
		}
	}

	IEnumerator ShootBeam()
	{
		phaseChange = Time.time;

		beamIsActive = true;
		
		while (beamIsActive == true)
		{
			yield return new WaitForSeconds(0.1f);
			
			if ((Time.time >= lastBeam + beamCooldown) && beamIsActive == true)
			{
				lastBeam = Time.time;
				
				Beam();
			}
			
			if (Time.time >= phaseChange + phaseDurations[1])
			{
				ChangePhase(0);
				beamIsActive = false;
			}
		}
	}

	void Shoot()
	{
		AudioController.Play("Sound_Weapon_1_shot4");

		objBullet.GetComponent<Bullet>().damage = root.GetComponent<Enemy>().power;
		// Spread is a random yaw within 30 degrees either side.
		Instantiate(objBullet, muzzle.transform.position, Quaternion.Euler(0,Random.Range(-30f,30f),0));
	}

	void Beam()
	{
		// Set on the template before Instantiate, so the spawned beam carries followObject
		// pointing at this boss.
		objBeam.GetComponent<FloatingObject>().followObject = gameObject;
		Instantiate(objBeam, muzzle.transform.position, Quaternion.Euler(0,0,0));
	}
}
