/*
 * Manages power-ups. From the upgrade levels in game data it builds the list of types that can
 * drop, picks one at random when asked to generate a pickup, and shows its floating model. On
 * receipt it either applies the power-up at once (healing when hurt, double damage) or stores it
 * in the first free slot with a button icon, turning overflow into score. Using a slot runs its
 * effect and empties it. It also holds damageMultiplier, which PlayerFire reads for each bullet
 * and flame, and a score multiplier, each reset to 1 by a timed coroutine.
 */
using UnityEngine;
using System.Collections;

public class PowerUpController : MonoBehaviour
{
    public GameObject gameData;
    public GameObject objPlayer;

    public GameObject[] powerUpSlots;
    public GameObject[] powerUpButtons;
    public GameObject[] powerUpSprites;
    public GameObject[] floatingPowerUp;

    public GameObject melee;

    public GameObject effectItemGain;

    public GameObject healing;

    public GameObject distraction;

    public GameObject explosion;

    public GameObject textDoubleDamage;

    public float healingAmt = 0;

    /// <summary>
    /// Damage boost state: DamageBoost sets damageMultiplier and puts it back to 1 once
    /// damageDuration seconds have passed since damageGainTime.
    /// </summary>
    public float damageGainTime = 0;
    public bool isDamageBoosted = false;
    public float damageMultiplier = 1;
    public float damageMultiplierBonus = 2;
    public float damageDuration = 0;

    public float scoreMultiplier = 1;
    public float scoreMultiplierDuration = 0;

    public int gainedPowerUpAmt = 0;

    /// <summary>
    /// slotSize comes from upgrade 2; slots holds one power-up type per slot, and a value below 1
    /// marks the slot empty.
    /// </summary>
    public int slotSize = 0;
    public int[] slots;
    /// <summary>
    /// possiblePowerUps flags by type which power-ups can drop; availablePowerUps is the compacted
    /// list of those types that OnGeneratePowerUp draws from.
    /// </summary>
    public bool[] possiblePowerUps;
    public int possiblePowerUpAmt = 0;
    public int[] availablePowerUps;

    /// <summary>
    /// The last generated or pre-stage power-up; OnReceivePowerUp stores this value in a slot.
    /// </summary>
    public int gainedPowerUp = 0;
    public int conversionValue = 0;

    public int flamethrowerActive = 0;

    public int chapter = 0;
    public int level = 0;
    public int stage = 0;
    public int progression = 0;

    public tk2dSpriteCollectionData spriteCollection;
    public int spriteID = 0;

    void Awake()
    {
        gameData = GameObject.FindGameObjectWithTag("Game Data");
        objPlayer = GameObject.FindGameObjectWithTag("Player Object");
    }

    void OnEnable()
    {
        Messenger.AddListener<float, float>("GeneratePowerUp", OnGeneratePowerUp);
        Messenger.AddListener<int>("ReceivePowerUp", OnReceivePowerUp);
        Messenger.AddListener<int>("UsePowerUp", OnUsePowerUp);
        Messenger.AddListener<float>("ActivateDamageBoost", OnActivateDamageBoost);
        Messenger.AddListener<float>("ActivateScoreMultiplier", OnActivateScoreMultiplier);
        Messenger.AddListener("PlayerStartFire", OnPlayerStartFire);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<float, float>("GeneratePowerUp", OnGeneratePowerUp);
        Messenger.RemoveListener<int>("ReceivePowerUp", OnReceivePowerUp);
        Messenger.RemoveListener<int>("UsePowerUp", OnUsePowerUp);
        Messenger.RemoveListener<float>("ActivateDamageBoost", OnActivateDamageBoost);
        Messenger.RemoveListener<float>("ActivateScoreMultiplier", OnActivateScoreMultiplier);
        Messenger.RemoveListener("PlayerStartFire", OnPlayerStartFire);
    }

	// Use this for initialization
	void Start ()
    {
        gameData = GameObject.FindGameObjectWithTag("Game Data");
        objPlayer = GameObject.FindGameObjectWithTag("Player Object");

        chapter = gameData.GetComponent<GameData>().chapter;
        level = gameData.GetComponent<GameData>().level;
        stage = gameData.GetComponent<GameData>().stage;
        progression = gameData.GetComponent<GameData>().progression;

        slotSize = gameData.GetComponent<GameData>().upgradeLevels[2];
        slots = new int[slotSize];

        // All three slot objects are hidden first and then the first slotSize are shown, so
        // slotSize must not exceed the three UI slots.
        for (int i = 0; i < 3; i++)
        {
            powerUpSlots[i].SetActive(false);
        }

        for (int i = 0; i < slotSize; i++)
        {
            powerUpSlots[i].SetActive(true);
            slots[i] = 0;
            // Buttons stay hidden until ShowIcon fills the slot.
            powerUpButtons[i].SetActive(false);
        }

        if(gameData.GetComponent<GameData>().upgradeLevels[3] > 0)
        {
            melee.SetActive(true);
        }
        else
        {
            melee.SetActive(false);
        }

        gainedPowerUpAmt = 0;

        healingAmt = 20;

        damageMultiplier = 1;
        damageMultiplierBonus = 2;
        damageDuration = 10;

        scoreMultiplier = 1;
        scoreMultiplierDuration = 10;

        conversionValue = 200; //Power-up overflow converted to score.

        // Order matters: the count sizes availablePowerUps, which the last call then fills from
        // the flags.
        AssignPossiblePowerUp();
        CountPossiblePowerUp();
        AssignAvailablePowerUp();
	}

    void OnPlayerStartFire()
    {
        // boost holds a power-up granted before the stage. It is delivered on PlayerStartFire and
        // reset to 0, so later events don't grant it again; values below 5 pass through unchanged
        // and 5 becomes 6.
        if(gameData.GetComponent<GameData>().boost > 0) //Power-up awarded before the stage.
        {
            if(gameData.GetComponent<GameData>().boost < 5)
            {
                gainedPowerUp = gameData.GetComponent<GameData>().boost;
                OnReceivePowerUp(gameData.GetComponent<GameData>().boost);
            }
            else
            {
                //For some reason, the Healthboost index is set at 5; but HealthBoost power-up appears at 4. This is to normalize the number.
                gainedPowerUp = gameData.GetComponent<GameData>().boost + 1;
                OnReceivePowerUp(gameData.GetComponent<GameData>().boost + 1);
            }
            gameData.GetComponent<GameData>().boost = 0;
        }
    }

    void AssignPossiblePowerUp()
    {
        // Index 0 is never set, which keeps 0 free to mean an empty slot.
        possiblePowerUps = new bool[7];

        for (int i = 0; i < possiblePowerUps.Length; i++)
        {
            possiblePowerUps[i] = false;
        }

        // Each flag is switched on by an upgrade level above 0; for example, index 6 follows
        // upgrade 9.
        if (gameData.GetComponent<GameData>().upgradeLevels[4] > 0)
        {
            possiblePowerUps[1] = true;
        }
        if (gameData.GetComponent<GameData>().upgradeLevels[5] > 0)
        {
            possiblePowerUps[2] = true;
        }
        if (gameData.GetComponent<GameData>().upgradeLevels[6] > 0)
        {
            possiblePowerUps[3] = true;
        }
        if (gameData.GetComponent<GameData>().upgradeLevels[4] > 0)
        {
            possiblePowerUps[4] = true;
        }
        if (gameData.GetComponent<GameData>().upgradeLevels[4] > 0)
        {
            possiblePowerUps[5] = true;
        }
        if (gameData.GetComponent<GameData>().upgradeLevels[9] > 0)
        {
            possiblePowerUps[6] = true;
        }
    }

    void CountPossiblePowerUp()
    {
        possiblePowerUpAmt = 0;

        for(int i = 0; i < possiblePowerUps.Length; i++)
        {
            if(possiblePowerUps[i] == true)
            {
                possiblePowerUpAmt++;
            }
        }
    }

    void AssignAvailablePowerUp()
    {
        // Compacts the flags into a list of types: flags true at 1, 3 and 6 give [1, 3, 6] with a
        // count of 3.
        availablePowerUps = new int[possiblePowerUpAmt];
        int a = 0;

        for (int i = 0; i < possiblePowerUps.Length; i++)
        {
            if (possiblePowerUps[i] == true)
            {
                availablePowerUps[a] = i;
                a++;
            }
        }
    }

    void OnGeneratePowerUp(float posX, float posZ)
    {
        // Random.Range with int bounds excludes the maximum, so each available type is equally
        // likely.
        gainedPowerUp = availablePowerUps[Random.Range(0, possiblePowerUpAmt)];
        print("Generated: " + gainedPowerUp);
        ShowFloatingPowerUp(gainedPowerUp, posX, posZ);
    }

    void ShowFloatingPowerUp(int type, float posX, float posZ)
    {
        //Unlike other power-ups, healing and double damage does not have a "level". However, to make flash it properly, I use this "level" as a skip determination.
        if(type == (int)PowerUpType.HEALTH || type == (int)PowerUpType.DOUBLE_DAMAGE)
        {
            Instantiate(Resources.Load("floating/floating_" + type + "_1"), new Vector3(posX, 120, posZ), Quaternion.Euler(0, 0, 0));
        }
        else
        {
            // The floating model's level comes from upgradeLevels[type + 3]; type 2, for example,
            // reads upgradeLevels[5]. All pickups spawn at height 120.
            Instantiate(Resources.Load("floating/floating_" + type + "_" + gameData.GetComponent<GameData>().upgradeLevels[type + 3]), new Vector3(posX, 120, posZ), Quaternion.Euler(0, 0, 0));
        }
    }

    //Power-up buttons, to use saved ones.
    void OnUsePowerUp(int num)
    {
        // num is a 1-based slot number, so slot 1 reads slots[0]. A value matching none of the
        // types runs nothing, and the slot is emptied either way.
        if(slots[num - 1] == (int)PowerUpType.SPEED) //Speed Boost
        {
            SpeedBoost(gameData.GetComponent<GameData>().upgradeLevels[4]);
        }
        else if(slots[num - 1] == (int)PowerUpType.DISTRACTION) //Distraction
        {
            Distraction(gameData.GetComponent<GameData>().upgradeLevels[5]);
        }
        else if(slots[num - 1] == (int)PowerUpType.BOMB) //Bomb
        {
            Bomb(gameData.GetComponent<GameData>().upgradeLevels[6]);
        }
        else if(slots[num - 1] == (int)PowerUpType.HEALTH)
        {
            Healing();
        }
        else if(slots[num - 1] == (int)PowerUpType.FLAMETHROWER)
        {
            Flamethrower(gameData.GetComponent<GameData>().upgradeLevels[9]);
        }

        slots[num - 1] = 0;
    }

    void Healing()
    {
        Instantiate(Resources.Load("powerups/healing"), objPlayer.transform.position, Quaternion.Euler(0, 0 , 0));
        print("Healing!");
        // Adds healingAmt, 20 after Start, through the player controller, along with spawning the
        // healing prefab at the player.
        objPlayer.GetComponent<PlayerController>().UpdateHealth(healingAmt);
    }

    void SpeedBoost(int level)
    {
        // The second value grows by 0.5 per level: level 1 sends 1.5 and level 2 sends 2.
        Messenger.Broadcast<float, float>("ChangePlayerSpeed", -5f, 1f + (level * 0.5f));
        // Prefab paths carry the upgrade level, for example powerups/speed_2.
        Instantiate(Resources.Load("powerups/speed_" + level), objPlayer.transform.position, Quaternion.Euler(0, 0, 0));
    }

    void Distraction(int level)
    {
        Instantiate(Resources.Load("powerups/distraction_" + level), objPlayer.transform.position, Quaternion.Euler(0, 0, 0));
    }

    void Bomb(int level)
    {
        // The bomb spawns at the player's x but at a fixed y of 0 and z of 50.
        Instantiate(Resources.Load("powerups/bomb_" + level), new Vector3(objPlayer.transform.position.x, 0, 50), Quaternion.Euler(0, 0, 0));
    }

    void Flamethrower(int level)
    {
        // The flamethrower itself runs in PlayerFire, which listens for StartFlamethrower with
        // this level.
        Messenger.Broadcast<int>("StartFlamethrower", level);
    }

    void OnActivateDamageBoost(float boost)
    {
        StartCoroutine(DamageBoost(boost));
    }

    /// <summary>
    /// Polls every 0.1 s until damageDuration seconds, 10 after Start, have passed. A second boost
    /// resets damageGainTime, so both running loops end at the later deadline.
    /// </summary>
    IEnumerator DamageBoost(float boost)
    {
        textDoubleDamage.SetActive(true);
        textDoubleDamage.GetComponent<AnimateScale>().isAnimating = true;
		damageGainTime = Time.time;

        isDamageBoosted = true;
        damageMultiplier = boost;

        while (isDamageBoosted)
        {
            yield return new WaitForSeconds(0.1f);
            if (Time.time >= damageGainTime + damageDuration)
            {
                textDoubleDamage.GetComponent<AnimateScale>().isAnimating = false;
                textDoubleDamage.SetActive(false);
                isDamageBoosted = false;
                damageMultiplier = 1;
            }
        }
    }

    void OnActivateScoreMultiplier(float multiplier)
    {
        StartCoroutine(ScoreMultiplier(multiplier));
    }

    /// <summary>
    /// Holds the multiplier for scoreMultiplierDuration seconds, 10 after Start, then resets it to
    /// 1.
    /// </summary>
    IEnumerator ScoreMultiplier(float multiplier)
    {
        scoreMultiplier = multiplier;

        yield return new WaitForSeconds(scoreMultiplierDuration);
        scoreMultiplier = 1;
    }

    void OnReceivePowerUp(int type)
    {
        print("Gained power up number " + type);
        AudioController.Play("Sound_Effect_Powerup");
        Instantiate(effectItemGain, objPlayer.transform.position, Quaternion.Euler(0, 0, 0));
        // Counts every power-up received, including ones turned into score.
        gainedPowerUpAmt++;
        if(type == (int)PowerUpType.HEALTH) //Healing: Auto-Use
        {
            // Healing is used at once only when the player is hurt but alive; at full health, or
            // at 0, it is stored like other power-ups.
            if(objPlayer.GetComponent<PlayerController>().playerHealth < objPlayer.GetComponent<PlayerController>().playerMaxHealth && objPlayer.GetComponent<PlayerController>().playerHealth > 0)
            {
                Healing();
            }
            else
            {
                // The first free slot wins; a slot is free while its value is below 1.
                for (int i = 0; i < slotSize; i++)
                {
                    if (slots[i] < 1)
                    {
                        slots[i] = gainedPowerUp;
                        ShowIcon(type, i);
                        // Returning here skips the overflow conversion below.
                        return;
                    }
                }
                //Power Overflow
                ConvertToScore(conversionValue, objPlayer.transform.position.x, objPlayer.transform.position.z);
            }
        }
        else if (type == (int)PowerUpType.DOUBLE_DAMAGE) //Double damage: Auto-use
        {
            // Double damage is never stored; it starts a boost of damageMultiplierBonus, 2 after
            // Start.
            StartCoroutine(DamageBoost(damageMultiplierBonus));
        }
        else //Others
        {
            // Other types fill the first free slot; with every slot full they become
            // conversionValue points, 200, at the player's position.
            for (int i = 0; i < slotSize; i++)
            {
                if (slots[i] < 1)
                {
                    slots[i] = gainedPowerUp;
                    ShowIcon(type, i);
                    return;
                }
            }
            //Power Overflow
            ConvertToScore(conversionValue, objPlayer.transform.position.x, objPlayer.transform.position.z);
        }

    }

    void ShowIcon(int type, int slot)
    {
        // The button is shown and its sprite switched to the type's icon; a type matching no
        // branch keeps the previous spriteID.
        powerUpButtons[slot].SetActive(true);

        if (type == (int)PowerUpType.SPEED)
        {
            spriteID = powerUpSprites[slot].GetComponent<tk2dSprite>().GetSpriteIdByName("button_speed");
        }
        else if (type == (int)PowerUpType.DISTRACTION)
        {
            spriteID = powerUpSprites[slot].GetComponent<tk2dSprite>().GetSpriteIdByName("button_distraction");
        }
        else if (type == (int)PowerUpType.BOMB)
        {
            spriteID = powerUpSprites[slot].GetComponent<tk2dSprite>().GetSpriteIdByName("button_bomb");
        }
        else if (type == (int)PowerUpType.HEALTH)
        {
            spriteID = powerUpSprites[slot].GetComponent<tk2dSprite>().GetSpriteIdByName("button_healing");
        }
        else if(type == (int)PowerUpType.FLAMETHROWER)
        {
            spriteID = powerUpSprites[slot].GetComponent<tk2dSprite>().GetSpriteIdByName("button_flamethrower");
        }

        powerUpSprites[slot].GetComponent<tk2dSprite>().spriteId = spriteID;
    }

    void ConvertToScore(int amt, float posX, float posZ)
    {
        // Needs a ScoreCalculator on this same GameObject.
        GetComponent<ScoreCalculator>().AddScore(amt, posX, posZ);
    }
}
