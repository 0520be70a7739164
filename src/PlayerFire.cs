/*
 * Drives the player's gun, melee and flamethrower. Start reads the weapon's stats from the game
 * data object and applies upgrades. StartFire then launches a FireWeapon loop that polls about
 * every 0.01 s and starts ShootWeapon coroutines, which spend ammo and start ReloadWeapon when the
 * magazine is empty. fireActive is the shared switch: reload, melee and the flamethrower clear it
 * to end the running loop, and call StartFire again when they finish unless the level is
 * completing. Messenger events, registered while the object is enabled, trigger firing, reloading,
 * manual fire, melee and the flamethrower.
 */
using UnityEngine;
using System.Collections;

public class PlayerFire : MonoBehaviour
{
    public const int FIRE_MANUAL = 0;
    public const int FIRE_AUTO = 1;

    public const int WEAPON_HANDGUN = 1;

    public const int BULLET_NORMAL = 0;
    public const int BULLET_PELLET_6 = 1; //Weapon 10
    public const int BULLET_PELLET_8 = 2; //Weapon 14
    public const int BULLET_PELLET_10 = 3; //Weapon 16
    public const int BULLET_EXPLOSION_SMALL = 4;
    public const int BULLET_EXPLOSION_MEDIUM = 5;
    public const int BULLET_EXPLOSION_LARGE = 6;

    /// <summary>
    /// fireMode values come from WeaponData; ShootWeapon treats any value above FIREMODE_NORMAL the
    /// same way, as a pellet blast.
    /// </summary>
    public const int FIREMODE_NORMAL = 0; //Weapon 1-9
    public const int FIREMODE_BUCKSHOT = 1; //Weapon 10-16
    public const int FIREMODE_3ROUNDBURST = 2; //Weapon 17-18
    public const int FIREMODE_DUALWIELD = 3; //Weapon 19-20

    public const float FIREANGLE_ACCURACY_100 = 0f;
    public const float FIREANGLE_ACCURACY_50 = 75f;

    [HideInInspector]
    public GameObject objPlayer;
    [HideInInspector]
    public GameObject gameData;
    [HideInInspector]
    public GameObject levelController;

    public GameObject objBullet;
    public GameObject objGun;
    public GameObject objMuzzleFlash;
    public GameObject objMuzzleLight;
    public GameObject objMelee;

    [HideInInspector]
    public bool canFire = false;
    /// <summary>
    /// Shared on/off switch for the fire loop: FireWeapon keeps running only while it is true, and
    /// reload, melee and the flamethrower clear it before restarting fire with StartFire.
    /// </summary>
    [HideInInspector]
    public bool fireActive = false;
    /// <summary>
    /// Set by the ManualFire event; with control type 2, shots fire only while it is true.
    /// </summary>
    [HideInInspector]
    public bool manualFire = false;
    /// <summary>
    /// True while a reload is waiting; in manual control it also blocks new shots.
    /// </summary>
    [HideInInspector]
    public bool reloadActive = false;

    public int weaponID = 0;
    public int weaponNum = 0;
    public int weaponLvl = 0;
    [HideInInspector]
    public float damage = 0;
    [HideInInspector]
    public float accuracy = 0;
    [HideInInspector]
    public float cooldown = 0;
    [HideInInspector]
    public int bulletType = 0;
    [HideInInspector]
    public bool piercingBullets = false;

    [HideInInspector]
    public int fireMode = FIREMODE_NORMAL;
    [HideInInspector]
    public int ammo = 0;
    [HideInInspector]
    public int maxAmmo = 0;
    [HideInInspector]
    public float reload = 0;

    /// <summary>
    /// Total spread in degrees, derived from accuracy in Start.
    /// </summary>
    [HideInInspector]
    public float shotAngle = 0;

    [HideInInspector]
    public float burstDelay = 0;

    [HideInInspector]
    public float buckshotDelay = 0;
    [HideInInspector]
    public int pelletAmt = 0;
    [HideInInspector]
    public float buckshotAngle = 0;

    /// <summary>
    /// Selects the spawn point in Shoot: 0 is at the gun, 1 is two units left on x, 2 is two units
    /// right; Start sets it to 0.
    /// </summary>
    [HideInInspector]
    public int dualSide = 0;

    /// <summary>
    /// Time of the most recent shot, compared with the cooldown in FireWeapon.
    /// </summary>
    [HideInInspector]
    public float lastShot;

    public GameObject spriteMelee;
    public GameObject labelCooldown;
    public int meleeLevel = 0;
    public bool meleeActive = false;
    public float lastMeleeTime = 0;
    public float meleeCooldown = 0;
    public float meleeFirePause = 0; //Delay between melee and resumption of the shooting action.
    public int meleeTimer = 0;

    public GameObject objFlame;
    public bool flamethrowerActive = false;
    public float flamethrowerStartTime = 0;
    public float [] flamethrowerDurations;

    /// <summary>
    /// Base flame damage cached from the prefab, because ShootFlame overwrites the prefab's damage
    /// with the multiplied value on every flame; reading it back from the prefab would compound the
    /// multiplier.
    /// </summary>
    private float flameDamage = 0;
    
    void Awake()
    {
        // Found in Awake so they exist before Start reads stats and upgrades from them.
        gameData = GameObject.FindGameObjectWithTag("Game Data");
        objPlayer = GameObject.FindGameObjectWithTag("Player Object");
        levelController = GameObject.FindGameObjectWithTag("Level Controller");
    }

    void OnEnable()
    {
        // Listeners are added on enable and removed on disable in matching pairs, so a handler
        // added here needs its removal below or it stays registered.
        Messenger.AddListener("PlayerStartFire", OnPlayerStartFire);
        Messenger.AddListener("ReloadWeapon", OnReloadWeapon);
        Messenger.AddListener<bool>("ManualFire", OnManualFire);
        Messenger.AddListener<int>("StartFlamethrower", OnStartFlamethrower);
        Messenger.AddListener("PerformMelee", OnPerformMelee);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("PlayerStartFire", OnPlayerStartFire);
        Messenger.RemoveListener("ReloadWeapon", OnReloadWeapon);
        Messenger.RemoveListener<bool>("ManualFire", OnManualFire);
        Messenger.RemoveListener<int>("StartFlamethrower", OnStartFlamethrower);
        Messenger.RemoveListener("PerformMelee", OnPerformMelee);
    }

	// Use this for initialization
	void Start ()
    {
        // On chapter 1, level 1, stage 1 the weapon is random: Random.Range with int bounds
        // excludes the upper bound, giving IDs 1 to 16. Elsewhere the saved weapon is used.
        if(levelController.GetComponent<LevelController>().chapter == 1 && levelController.GetComponent<LevelController>().level == 1 && levelController.GetComponent<LevelController>().stage == 1)
        {
            weaponID = Random.Range(1, 17);
        }
        else
        {
            weaponID = gameData.GetComponent<GameData>().weapon;       
        }

        // IDs come in groups of four: weaponNum is the group and weaponLvl the position within it.
        // For weaponID 7, (7 + 3) / 4 = 2 and (10 % 4) + 1 = 3; for 8, 11 / 4 = 2 and (11 % 4) + 1
        // = 4.
        weaponNum = (weaponID + 3) / 4;
        weaponLvl = ((weaponID + 3) % 4) + 1;

        // The fourth ID of each group (4, 8, 12, 16) sets cosmeticHead to that group's number, 1
        // to 4.
        if (weaponID == 4) { gameData.GetComponent<GameData>().cosmeticHead = 1; }
        if (weaponID == 8) { gameData.GetComponent<GameData>().cosmeticHead = 2; }
        if (weaponID == 12) { gameData.GetComponent<GameData>().cosmeticHead = 3; }
        if (weaponID == 16) { gameData.GetComponent<GameData>().cosmeticHead = 4; }

        if(weaponID != 4 && weaponID != 8 && weaponID != 12 && weaponID != 16) { gameData.GetComponent<GameData>().cosmeticHead = 0; } //Resets it when using other weapons not multiples of 4.

        // The prefab path follows the same pair, so weaponID 7 loads projectile/bullet2_3;
        // ShootSound builds its clip name the same way.
        objBullet = (GameObject)Resources.Load("projectile/bullet" + weaponNum + "_" + weaponLvl);
        damage = gameData.GetComponent<WeaponData>().stats[weaponID].weaponDamage;
        accuracy = gameData.GetComponent<WeaponData>().stats[weaponID].weaponAcc;
        cooldown = gameData.GetComponent<WeaponData>().stats[weaponID].weaponCooldown;

        // Upgrade 11 cuts the cooldown by a fifth: 0.5 s becomes 0.4 s.
        if (gameData.GetComponent<GameData>().upgradeLevels[11] > 0)
        {
            cooldown *= 0.8f;
        }

        bulletType = gameData.GetComponent<WeaponData>().stats[weaponID].weaponBulletType;
        fireMode = gameData.GetComponent<WeaponData>().stats[weaponID].weaponMode;

        maxAmmo = gameData.GetComponent<WeaponData>().stats[weaponID].weaponMaxAmmo;

        reload = gameData.GetComponent<WeaponData>().stats[weaponID].weaponReload;

        // Upgrade 10 doubles the magazine; ReloadWeapon applies the same doubling on each refill,
        // while maxAmmo keeps the base size.
        if (gameData.GetComponent<GameData>().upgradeLevels[10] > 0)
        {
            ammo = maxAmmo * 2;
        }
        else
        {
            ammo = maxAmmo;
        }

        Messenger.Broadcast<int>("PlayerReload", ammo);

        // Accuracy 80 gives (100 - 80) * 1.5 = 30 degrees, so normal shots land between -15 and
        // +15; accuracy 100 gives no spread.
        shotAngle = (100 - accuracy) * 1.5f;

        //Variables for Buckshot (shotguns)
        buckshotDelay = 0f;
        // Pellet blasts spread over a fixed 45 degrees, -22.5 to +22.5, whatever the accuracy.
        buckshotAngle = 45f;

        dualSide = 0;

        // Only the three pellet bullet types set pelletAmt; for any other type it keeps its
        // current value, 0 by default.
        if (bulletType == BULLET_PELLET_6)
        {
            pelletAmt = 6;
        }
        if (bulletType == BULLET_PELLET_8)
        {
            pelletAmt = 8;
        }
        if (bulletType == BULLET_PELLET_10)
        {
            pelletAmt = 10;
        }

        // Upgrade 3 is the melee level; its value also picks the melee prefab name and the
        // cooldown.
        if(gameData.GetComponent<GameData>().upgradeLevels[3] < 1)
        {
            spriteMelee.SetActive(false); //Disables melee if upgrade hasn't been unlocked.    
        }
        else
        {
            meleeLevel = gameData.GetComponent<GameData>().upgradeLevels[3];
            meleeCooldown = 12 - (2 * gameData.GetComponent<GameData>().upgradeLevels[3]); //Adjust melee cooldown, per upgrade. (10s, 8s, 6s)
            objMelee = (GameObject)Resources.Load("projectile/melee" + gameData.GetComponent<GameData>().upgradeLevels[3]);
            spriteMelee.SetActive(true);
            lastMeleeTime = Time.time - meleeCooldown; //Can melee immediately.
            labelCooldown.SetActive(false);
        }

        // Upgrade 8 makes bullets penetrate; Shoot writes this onto the prefab before each spawn.
        if(gameData.GetComponent<GameData>().upgradeLevels[8] > 0)
        {
            piercingBullets = true;
        }

        // ShootFlame uses both objFlame and flameDamage, and both are set only here, when upgrade
        // 9 is owned.
        if (gameData.GetComponent<GameData>().upgradeLevels[9] > 0)
        {
            objFlame = (GameObject)Resources.Load("projectile/flame_" + gameData.GetComponent<GameData>().upgradeLevels[9]);
            flameDamage = objFlame.GetComponent<Bullet>().damage;
        }

        // ShootFlamethrower indexes this with level - 1, so level 2 lasts 5 seconds and valid
        // levels are 1 to 3.
        flamethrowerDurations = new float[3]; //Flamethrower durations are dependent on the power-up upgrade level.
        flamethrowerDurations[0] = 4;
        flamethrowerDurations[1] = 5;
        flamethrowerDurations[2] = 6;
	}

    void OnPlayerStartFire()
    {
        StartFire();
    }

    void StartFire()
    {
        fireActive = true;
        // The stats are passed by value when the loop starts, so later changes to damage, cooldown
        // and the rest reach firing only at the next StartFire; ammo is read from the field on
        // each shot.
        StartCoroutine(FireWeapon(damage, shotAngle, cooldown, bulletType, fireMode, maxAmmo, reload));
    }

    void OnManualFire(bool firing)
    {
        manualFire = firing;
    }

    IEnumerator FireWeapon(float dmg, float angleRange, float cd, int bullet, int mode, int capacity, float reload)
    {
        // Backdating lastShot by one cooldown lets the first shot fire on the first check instead
        // of after a full cooldown.
        lastShot = Time.time - cd;

        while(fireActive && weaponID > 0) //If reloading, a ShootWeapon() coroutine will not be called. The weapon can only be reloaded after an empty fire.
        {
            //Just to let the weapon check every frame to see if fire conditions are fulfilled.
            yield return new WaitForSeconds(0.01f);


            // Control types other than 2 fire automatically whenever the cooldown allows; type 2
            // also needs manualFire set and no reload running.
            if (gameData.GetComponent<GameData>().controlType != 2)
            {
                // With cd 0.4, a shot at 10.0 s allows the next at 10.4 s; the check only runs
                // once per poll, so the real gap can be up to one poll longer.
                if (Time.time - cd >= lastShot)
                {
                    lastShot = Time.time;
                    StartCoroutine(ShootWeapon(dmg, angleRange, cd, bullet, mode, capacity, reload)); //ShootWeapon has to be a coroutine because in the BucketShot mode, there has to be a delay before the next bullet is fired.
                }
            }
            else
            {
                if (manualFire)
                {
                    if (!reloadActive)
                    {
                        if (Time.time - cd >= lastShot)
                        {
                            lastShot = Time.time;
                            StartCoroutine(ShootWeapon(dmg, angleRange, cd, bullet, mode, capacity, reload)); //ShootWeapon has to be a coroutine because in the BucketShot mode, there has to be a delay before the next bullet is fired.
                        }
                    }
                }
            }
        }       
    }

    IEnumerator ShootWeapon(float dmg, float angleRange, float cd, int bullet, int mode, int capacity, float reload)
    {
        // With no ammo nothing is fired; the loop is stopped and a reload begins instead.
        if (ammo > 0 && fireActive) //If weapon has to reload, cannot shoot. Instead, initiate reload.
        {
            if (mode == FIREMODE_NORMAL) //Regular firemode used by various weapons.
            {
                // Random.value * angleRange - angleRange / 2 centres the spread on 0: with
                // angleRange 30 it yields -15 to +15 degrees.
                Shoot(Random.value * angleRange - angleRange / 2, objGun.transform, dmg, bullet);
                ShootSound();
                ShowMuzzleFlash();
                ammo--;
                Messenger.Broadcast<int>("PlayerFire", ammo);
            }
            else if (mode > FIREMODE_NORMAL) //Shotgun blasts. Uses the IEnumerator.
            {
                // Every mode above normal, burst and dual-wield values included, runs this loop:
                // pelletAmt bullets, each at a uniform angle within buckshotAngle, then one sound,
                // one flash and one ammo for the whole blast.
                for (int i = 0; i < pelletAmt; i++)
                {
                    Shoot(Random.Range(-buckshotAngle / 2, buckshotAngle / 2), objGun.transform, dmg, bullet);
                    yield return new WaitForSeconds(buckshotDelay);
                }
                ShootSound();
                ShowMuzzleFlash();
                ammo--;
                Messenger.Broadcast<int>("PlayerFire", ammo);
            }
        }
        else //Start reloading sequence.
        {
            // Stopping the loop first keeps it from starting more empty shots while the reload
            // waits; ReloadWeapon restarts it.
            fireActive = false;
            reloadActive = true;
            StartCoroutine(ReloadWeapon(capacity, reload));
        }
    }

    void OnReloadWeapon()
    {
        // Ends the running fire loop, as an empty magazine does; the reload starts it again.
        fireActive = false;
        reloadActive = true;
        StartCoroutine(ReloadWeapon(maxAmmo, reload));
    }

    IEnumerator ReloadWeapon(int cartridge, float time)
    {
        // The body runs once, because reloadActive is cleared inside it.
        while(reloadActive)
        {
            AudioController.Play("Sound_Weapon_" + weaponNum + "_reload");
            // The wait is randomised up to 20 percent above the base: reload 2 gives 2 to 2.4
            // seconds.
            yield return new WaitForSeconds(Random.Range(time, time + (time * 0.2f)));
            // Refills to the given size, doubled with upgrade 10, matching Start.
            if (gameData.GetComponent<GameData>().upgradeLevels[10] > 0)
            {
                ammo = cartridge * 2;
            }
            else
            {
                ammo = cartridge;
            }
            Messenger.Broadcast<int>("PlayerReload", ammo);
            reloadActive = false;

            // Fire resumes unless the level is completing or the flamethrower is running;
            // ShootFlamethrower restarts fire itself when it ends.
            if (!objPlayer.GetComponent<PlayerController>().completingLevel && !flamethrowerActive)
            {
                StartFire();
            }
        }
    }

    void Shoot(float angle, Transform gun, float dmg, int type)
    {
        // The multiplier is read on each shot, so a damage boost applies from the next bullet; dmg
        // is the base damage captured when FireWeapon started.
        dmg *= levelController.GetComponent<PowerUpController>().damageMultiplier; //Check if there is an active damage boost, multiply accordingly.
        // Instantiate copies the prefab's current Bullet values, so damage and penetrate are
        // written to the loaded prefab just before each spawn.
        objBullet.GetComponent<Bullet>().damage = dmg;

        if (piercingBullets)
        {
            objBullet.GetComponent<Bullet>().penetrate = true;
        }

        if (dualSide == 0)
        {
            Instantiate(objBullet, gun.position, Quaternion.Euler(0, angle, 0));
        }
        else if (dualSide == 1)
        {
            Instantiate(objBullet, new Vector3(gun.position.x - 2, gun.position.y, gun.position.z), Quaternion.Euler(0, angle, 0)); //Dual wield alternates between left and right hand shots. Keeping angle 0 so the bullets to travel in parallel.
        }
        else if (dualSide == 2)
        {
            Instantiate(objBullet, new Vector3(gun.position.x + 2, gun.position.y, gun.position.z), Quaternion.Euler(0, angle, 0));
        }
    }

    void ShootSound()
    {
        AudioController.Play("Sound_Weapon_" + weaponNum + "_shot" + weaponLvl);
    }

    void ShowMuzzleFlash()
    {
        // The flash spawns at the gun, the light at this object's own position.
        Instantiate(objMuzzleFlash, objGun.transform.position, Quaternion.Euler(0, 0, 0));
        Instantiate(objMuzzleLight, transform.position, Quaternion.Euler(0, 0, 0));
    }

    void OnPerformMelee()
    {
        // Melee needs the upgrade, an elapsed cooldown, no melee in progress and a player who is
        // not uninterruptible; any other request is ignored.
        if(gameData.GetComponent<GameData>().upgradeLevels[3] > 0 && Time.time >= lastMeleeTime + meleeCooldown && !meleeActive && !objPlayer.GetComponent<PlayerController>().uninterruptible)
        {
            // Stamping the time here starts the cooldown that ShowMeleeCooldown counts down.
            lastMeleeTime = Time.time;
            Messenger.Broadcast("PerformMeleeAnimation");
            StartCoroutine(MeleeAttack());
        }
    }

    /// <summary>
    /// Clearing fireActive ends the fire loop for meleeFirePause seconds. Fire restarts afterward
    /// unless the level is ending or a flamethrower is running.
    /// </summary>
    IEnumerator MeleeAttack()
    {
        meleeActive = true;
        fireActive = false;

        spriteMelee.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.25f); //Dim the icon to indicate that Melee isn't available.

        //Activate Melee. Collisions are calculated on the Melee side.
        Instantiate(objMelee, transform.position, Quaternion.Euler(0, 0, 0));

        // The countdown runs as its own coroutine so it can outlast meleeFirePause.
        StartCoroutine(ShowMeleeCooldown());

        yield return new WaitForSeconds(meleeFirePause);

        meleeActive = false;

        //Resuming normal actions. A running flamethrower restarts fire itself when it ends.
        if (!objPlayer.GetComponent<PlayerController>().completingLevel && !flamethrowerActive)
        {
            StartFire();
        }
    }

    IEnumerator ShowMeleeCooldown()
    {
        labelCooldown.SetActive(true);

        // The label counts whole seconds: a 10 s cooldown shows 10, then 9 after a second, and so
        // on; at 0 it hides and the icon returns to full opacity.
        meleeTimer = (int)meleeCooldown;
        labelCooldown.GetComponent<tk2dTextMesh>().text = meleeTimer.ToString();
        labelCooldown.GetComponent<tk2dTextMesh>().Commit();

        // The loop ends on elapsed time rather than on the counter, once lastMeleeTime +
        // meleeCooldown has passed.
        while(Time.time < lastMeleeTime + meleeCooldown)
        {
            yield return new WaitForSeconds(1f);
            meleeTimer--;

            if(meleeTimer > 0)
            {
                labelCooldown.GetComponent<tk2dTextMesh>().text = meleeTimer.ToString();
                labelCooldown.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                labelCooldown.SetActive(false);
                spriteMelee.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1); //Melee is available again.
            }
        }
    }

    void OnStartFlamethrower(int lvl)
    {
        StartCoroutine(ShootFlamethrower(lvl));
    }

    IEnumerator ShootFlamethrower(int lvl)
    {
        // Clearing fireActive ends the gun loop so bullets and flames don't fire together.
        fireActive = false;
        flamethrowerActive = true;
        flamethrowerStartTime = Time.time;

        while (flamethrowerActive)
        {
            // One flame every 0.1 s: a level 1 flamethrower lasting 4 s spawns about 40 flames.
            yield return new WaitForSeconds(0.1f);
            ShootFlame();
            if(Time.time >= flamethrowerStartTime + flamethrowerDurations[lvl-1]) //If flamethrower's duration is over:
            {
                flamethrowerActive = false;
                // Restarts the gun unless the level is completing.
                if (!objPlayer.GetComponent<PlayerController>().completingLevel)
                {
                    StartFire();
                }
            }
        }
    }

    void ShootFlame()
    {
        AudioController.Play("Sound_Flamethrower");
        // Damage is set from the cached base each time, so the multiplier is applied once and not
        // compounded.
        objFlame.GetComponent<Bullet>().damage = flameDamage * levelController.GetComponent<PowerUpController>().damageMultiplier; //Check if there is active damage multiplier.
        // Each flame gets a random yaw of up to 15 degrees either side.
        Instantiate(objFlame, objGun.transform.position, Quaternion.Euler(0, Random.Range(-15f, 15f), 0));
    }
}
