/*
 * Holds the player's currency, weapon and upgrade levels, story progress, star counts and option
 * settings, and writes or reads them through the ES2 key-value store. Start sizes the three arrays
 * to match the GameData component on the same GameObject and then calls LoadGame unless
 * overrideSave is set. Saving is split into SaveInventory, SaveProgress and SaveOptions, each of
 * which writes its own fixed group of keys. LoadGame reads every key only when it exists, so a
 * field whose key is absent keeps its default or current value. Loading the music and sound flags
 * also sets the matching audio category volume.
 */
using UnityEngine;

public class SaveController : MonoBehaviour
{
    public int gold;
    public int cash;
    public float debt;
    public int[] weaponLevels;
    public int[] upgradeLevels;
    public int cosmeticHead;
    public int weapon;

    public int chapter;
    public int level;
    public int stage;
    public int progression;
    public int[] starSystem;
    public float sensitivity = 2.0f;
    public int controlType;
    public int cameraType;
    public bool musicIsOn = true;
    public bool soundIsOn = true;
    /// <summary>
    /// When true, Start skips LoadGame and the fields keep their Inspector or default values.
    /// </summary>
    public bool overrideSave;

    void Start()
    {
        // These arrays take their lengths from GameData, which has to be on the same GameObject.
        weaponLevels = new int[GetComponent<GameData>().weaponLevels.Length];
        upgradeLevels = new int[GetComponent<GameData>().upgradeLevels.Length];
        starSystem = new int[GetComponent<GameData>().starSystem.Length];

        if (!overrideSave)
        {
            Debug.Log("Loading Game");
            LoadGame();
        }
    }

    public void SaveInventory()
    {
        // Only ES2Exception is caught; if one save fails, the saves after it in this block are
        // skipped, while the ones before it stay written.
        try
        {
            Debug.Log("Saving Inventory");
            ES2.Save(gold, "goldOwned");
            ES2.Save(cash, "cashOwned");
            ES2.Save(weaponLevels, "weaponLevels");
            ES2.Save(upgradeLevels, "upgradeLevels");
            ES2.Save(cosmeticHead, "equippedCosmeticHead");
            ES2.Save(weapon, "equippedWeapon");
        }
        catch (ES2Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void SaveProgress()
    {
        try
        {
            Debug.Log("Saving Progress");
            ES2.Save(chapter, "chapter");
            ES2.Save(level, "level");
            ES2.Save(stage, "stage");
            ES2.Save(progression, "progression");
            // The star array is stored under "starsCollected", not under the field's name.
            ES2.Save(starSystem, "starsCollected");
        }
        catch (ES2Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void SaveOptions()
    {
        try
        {
            Debug.Log("Saving Options");
            ES2.Save(sensitivity, "sensitivity");
            ES2.Save(controlType, "controlType");
            ES2.Save(cameraType, "cameraType");
            ES2.Save(musicIsOn, "music");
            ES2.Save(soundIsOn, "sound");
        }
        catch (ES2Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    /// <summary>
    /// Every key is loaded only when it exists in the store. With an empty store, every field keeps
    /// its current value and no volume is changed.
    /// </summary>
    public void LoadGame()
    {
        try
        {
            if (ES2.Exists("goldOwned")) {
                gold = ES2.Load<int>("goldOwned");
            }

            if (ES2.Exists("cashOwned"))
            {
                cash = ES2.Load<int>("cashOwned");
            }

            if (ES2.Exists("weaponLevels"))
            {
                // The loaded array replaces the one made in Start, so its length is whatever was
                // saved, not the length of the matching GameData array.
                weaponLevels = ES2.LoadArray<int>("weaponLevels");
            }

            if (ES2.Exists("upgradeLevels"))
            {
                upgradeLevels = ES2.LoadArray<int>("upgradeLevels");
            }

            if (ES2.Exists("equippedCosmeticHead"))
            {
                cosmeticHead = ES2.Load<int>("equippedCosmeticHead");
            }

            if (ES2.Exists("equippedWeapon"))
            {
                weapon = ES2.Load<int>("equippedWeapon");
            }

            if (ES2.Exists("chapter"))
            {
                chapter = ES2.Load<int>("chapter");
            }

            if (ES2.Exists("level"))
            {
                level = ES2.Load<int>("level");
            }

            if (ES2.Exists("stage"))
            {
                stage = ES2.Load<int>("stage");
            }

            if (ES2.Exists("progression"))
            {
                progression = ES2.Load<int>("progression");
            }

            if (ES2.Exists("starsCollected"))
            {
                starSystem = ES2.LoadArray<int>("starsCollected");
            }

            if (ES2.Exists("sensitivity"))
            {
                sensitivity = ES2.Load<float>("sensitivity");
            }

            if (ES2.Exists("controlType"))
            {
                controlType = ES2.Load<int>("controlType");
            }

            if (ES2.Exists("cameraType"))
            {
                cameraType = ES2.Load<int>("cameraType");
            }

            if (ES2.Exists("music"))
            {
                musicIsOn = ES2.Load<bool>("music");
                // Volume is set to 100 or 0 for the "Music" category; this happens only when the
                // key exists.
                if (musicIsOn) AudioController.SetCategoryVolume("Music", 100f);
                else AudioController.SetCategoryVolume("Music", 0f);
            }

            if (ES2.Exists("sound"))
            {
                soundIsOn = ES2.Load<bool>("sound");
                if (soundIsOn) AudioController.SetCategoryVolume("Sound", 100f);
                else AudioController.SetCategoryVolume("Sound", 0f);
            }
        }
        catch (ES2Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}
