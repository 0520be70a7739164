/*
 * Runs one level. Start reads chapter, level and stage from GameData, resets score flags and
 * counters, places the player, builds completion-distance and combo-reward tables, and starts a
 * one-second stopwatch. Both tables use the same indexing as GroundSpawner, [chapter, (level - 1)
 * * 5 + stage]. Messenger events drive kill counting, the perfect-run flag, pause and resume, and
 * the end of the opening dream sequence, which after a delay marks the level survived and
 * broadcasts CountScore. In endless mode FixedUpdate derives a wave number from the player's run
 * distance.
 */
using UnityEngine;
using System.Collections;

public class LevelController : MonoBehaviour 
{
    public GameObject objPlayer;
    public GameObject gameData;
    public GameObject dreamLayer;
    public GameObject dreamBlack;

    public int chapter;
    public int level;
    public int stage;

    public bool isEndless;
    public int wave;

    public bool gamePaused;

    /// <summary>
    /// Distance needed to finish each level slot, indexed [chapter, (level - 1) * 5 + stage];
    /// zeroed for the current slot in endless mode.
    /// </summary>
    [HideInInspector]
    public float [,] completionDistance;

    /// <summary>
    /// Combo reward per slot, with the same indexing as completionDistance.
    /// </summary>
    [HideInInspector]
    public int [,] comboRewardAmt;

    public int closeEnemiesAmt;
    public int enemiesKilled;

    /// <summary>
    /// While true, the StopWatch coroutine keeps counting; OnLevelComplete clears it.
    /// </summary>
    public bool stopWatch;
    public int timeSeconds;

    void Awake ()
    {

    }
    
    void Start ()
    {
        // Clears coroutines held by CoroutineManager before this level starts its own; the sleep
        // timeout keeps the screen on during play.
        CoroutineManager.DestroyAllCoroutines();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Debug.Log("level control");

        objPlayer = GameObject.FindGameObjectWithTag("Player Object");
        gameData = GameObject.FindGameObjectWithTag("Game Data");

        chapter = gameData.GetComponent<GameData>().chapter;
        level   = gameData.GetComponent<GameData>().level;
        stage   = gameData.GetComponent<GameData>().stage;


        dreamBlack.SetActive(false);

        // Only stage 1-1-1 plays the dream intro: music stops and the dream layer shows, while
        // every other stage hides it.
        if (chapter == 1 && level == 1 && stage == 1)
        {
            AudioController.StopMusic();
            dreamLayer.SetActive(true);
        }
        else
        {
            dreamLayer.SetActive(false);
        }

        // The tables are built before the endless check below, so its zeroing is not overwritten.
        InitializeDistance();
        InitializeComboReward();

        isEndless   = gameData.GetComponent<GameData>().isEndless;

        if (isEndless == true)
        {
            wave = 0;
            // Example: endless on chapter 1, level 1, stage 1 zeroes entry [1, 1], which otherwise
            // holds distance 100 and reward 8.
            completionDistance[chapter, ((level -1) * 5) + stage] = 0;
            comboRewardAmt[chapter, ((level -1) * 5) + stage] = 0;
        }

        // Each run starts perfect; OnPlayerLoseHealth clears the flag.
        gameData.GetComponent<GameData>().perfectRun = true;
        enemiesKilled = 0;
        closeEnemiesAmt = 0;
        
        // The player starts at y 100, z -100 with startingLevel set and completingLevel cleared.
        objPlayer.transform.position = new Vector3(0, 100, -100);
        objPlayer.GetComponent<PlayerController>().startingLevel  = true;
        objPlayer.GetComponent<PlayerController>().completingLevel = false;

        stopWatch = true;
        // stopWatch is set true before the coroutine starts, because its loop exits at once when
        // the flag is false.
        StartCoroutine(StopWatch());

        Debug.Log("level control 2");
    }

    void OnEnable ()
    {
        Messenger.AddListener("EnemyKilled", OnEnemyKilled);
        Messenger.AddListener("PlayerLoseHealth", OnPlayerLoseHealth);

        Messenger.AddListener<bool>("PauseGame", OnPauseGame);
        Messenger.AddListener("ResumeGame", OnResumeGame);

        Messenger.AddListener("EndDream", OnEndDream);
    }

    void OnDisable ()
    {
        Messenger.RemoveListener("EnemyKilled", OnEnemyKilled);
        Messenger.RemoveListener("PlayerLoseHealth", OnPlayerLoseHealth);

        Messenger.RemoveListener<bool>("PauseGame", OnPauseGame);
        Messenger.RemoveListener("ResumeGame", OnResumeGame);

        Messenger.RemoveListener("EndDream", OnEndDream);

    }

    void FixedUpdate ()
    {
        if (isEndless == true)
        {
            // Waves advance every 50 units of run distance, starting at 1: runDistance 120 gives
            // (int)(120 / 50) + 1 = 3.
            wave = (int)(objPlayer.GetComponent<PlayerController>().runDistance / 50) + 1;
        }
    }
    
    void OnEndDream ()
    {
        StartCoroutine(EndDream());
    }

    /// <summary>
    /// Waits 5 seconds, shows dreamBlack and starts its alpha animation, waits 5 more, then marks
    /// the level survived and broadcasts CountScore. WaitForSeconds uses scaled time, so a pause
    /// with timeScale 0 stretches these waits.
    /// </summary>
    IEnumerator EndDream ()
    {
        yield return new WaitForSeconds (5f);
        dreamBlack.SetActive(true);
        dreamBlack.GetComponent<AnimateAlpha>().isAnimating = true;
        yield return new WaitForSeconds (5f);
        gameData.GetComponent<GameData>().levelSurvive = true;
        Messenger.Broadcast("CountScore");
    }

    /// <summary>
    /// The StopWatch loop only checks its flag after each one-second wait, so one more second can
    /// still be added after this call.
    /// </summary>
    public void OnLevelComplete ()
    {
        stopWatch = false;
        Debug.Log("LEVEL IS COMPLETE YOLOOOO");
        objPlayer.GetComponent<PlayerFire>().fireActive = false;
        objPlayer.GetComponent<PlayerController>().completingLevel = true;
    } 

    void OnEnemyKilled ()
    {
        enemiesKilled += 1;
    }

    /// <summary>
    /// Counts seconds of scaled time, so it stops advancing while Time.timeScale is 0.
    /// </summary>
    IEnumerator StopWatch ()
    {
        while(stopWatch == true)
        {
            yield return new WaitForSeconds (1f);
            timeSeconds += 1;
            Debug.LogWarning(timeSeconds);
        }
    }

    /// <summary>
    /// The gamePaused guard makes repeated PauseGame messages harmless: only the first pauses the
    /// managed coroutines and sets timeScale to 0, which also halts FixedUpdate and scaled waits.
    /// </summary>
    void OnPauseGame (bool show)
    {
        Debug.Log ("Game is paused");
        
        if (gamePaused == false)
        {
            gamePaused = true;
            CoroutineManager.PauseAllCoroutines();
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Mirror of OnPauseGame: acts only when paused, resuming the managed coroutines and restoring
    /// timeScale 1.
    /// </summary>
    void OnResumeGame ()
    {
        if (gamePaused == true)
        {
            gamePaused = false;
            CoroutineManager.ResumeAllCoroutines();
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Health lost while the player is in dream mode does not break the perfect run.
    /// </summary>
    void OnPlayerLoseHealth ()
    {
        if (objPlayer.GetComponent<PlayerController>().isDream == false)
        {
            gameData.GetComponent<GameData>().perfectRun = false;
        }
    }

    /// <summary>
    /// Chapter 1 ramps from 100 through 200 to 250, chapter 2 uses 300, chapter 3 uses 400, and
    /// chapter 4 uses 300 for level 1 and 400 after; column 15 of chapters 2 to 4 is set to 0.
    /// </summary>
    void InitializeDistance ()
    {
        Debug.Log("init distance");
        completionDistance = new float [5, 16];

        completionDistance[ 1,  1] = 100;
        completionDistance[ 1,  2] = 200;
        completionDistance[ 1,  3] = 250;
        completionDistance[ 1,  4] = 250;
        completionDistance[ 1,  5] = 250;
        completionDistance[ 1,  6] = 250;
        completionDistance[ 1,  7] = 250;
        completionDistance[ 1,  8] = 250;
        completionDistance[ 1,  9] = 250;
        completionDistance[ 1, 10] = 250;
        completionDistance[ 1, 11] = 250;
        completionDistance[ 1, 12] = 250;
        completionDistance[ 1, 13] = 250;
        completionDistance[ 1, 14] = 250;
        completionDistance[ 1, 15] = 250;
        
        completionDistance[ 2,  1] = 300;
        completionDistance[ 2,  2] = 300;
        completionDistance[ 2,  3] = 300;
        completionDistance[ 2,  4] = 300;
        completionDistance[ 2,  5] = 300;
        completionDistance[ 2,  6] = 300;
        completionDistance[ 2,  7] = 300;
        completionDistance[ 2,  8] = 300;
        completionDistance[ 2,  9] = 300;
        completionDistance[ 2, 10] = 300;
        completionDistance[ 2, 11] = 300;
        completionDistance[ 2, 12] = 300;
        completionDistance[ 2, 13] = 300;
        completionDistance[ 2, 14] = 300;
        completionDistance[ 2, 15] = 0;
        
        completionDistance[ 3,  1] = 400;
        completionDistance[ 3,  2] = 400;
        completionDistance[ 3,  3] = 400;
        completionDistance[ 3,  4] = 400;
        completionDistance[ 3,  5] = 400;
        completionDistance[ 3,  6] = 400;
        completionDistance[ 3,  7] = 400;
        completionDistance[ 3,  8] = 400;
        completionDistance[ 3,  9] = 400;
        completionDistance[ 3, 10] = 400;
        completionDistance[ 3, 11] = 400;
        completionDistance[ 3, 12] = 400;
        completionDistance[ 3, 13] = 400;
        completionDistance[ 3, 14] = 400;
        completionDistance[ 3, 15] = 0;
   
        completionDistance[ 4,  1] = 300;
        completionDistance[ 4,  2] = 300;
        completionDistance[ 4,  3] = 300;
        completionDistance[ 4,  4] = 300;
        completionDistance[ 4,  5] = 300;
        completionDistance[ 4,  6] = 400;
        completionDistance[ 4,  7] = 400;
        completionDistance[ 4,  8] = 400;
        completionDistance[ 4,  9] = 400;
        completionDistance[ 4, 10] = 400;
        completionDistance[ 4, 11] = 400;
        completionDistance[ 4, 12] = 400;
        completionDistance[ 4, 13] = 400;
        completionDistance[ 4, 14] = 400;
        completionDistance[ 4, 15] = 0;     
    }

    /// <summary>
    /// Rewards grow by chapter: 8 or 12 in chapter 1, 15 in chapter 2, 20 in chapter 3, and 20 then
    /// 25 in chapter 4.
    /// </summary>
    void InitializeComboReward ()
    {
        comboRewardAmt = new int [5, 16];

        comboRewardAmt[ 0,  1]  = 0;
        comboRewardAmt[ 0,  2]  = 0;
        comboRewardAmt[ 0,  3]  = 0;
        
        comboRewardAmt[ 1,  1]  = 8;
        comboRewardAmt[ 1,  2]  = 8;
        comboRewardAmt[ 1,  3]  = 12;
        comboRewardAmt[ 1,  4]  = 12;
        comboRewardAmt[ 1,  5]  = 12;
        comboRewardAmt[ 1,  6]  = 12;
        comboRewardAmt[ 1,  7]  = 12;
        comboRewardAmt[ 1,  8]  = 12;
        comboRewardAmt[ 1,  9]  = 12;
        comboRewardAmt[ 1, 10]  = 12;
        comboRewardAmt[ 1, 11]  = 12;
        comboRewardAmt[ 1, 12]  = 12;
        comboRewardAmt[ 1, 13]  = 12;
        comboRewardAmt[ 1, 14]  = 12;
        comboRewardAmt[ 1, 15]  = 12;
        
        comboRewardAmt[ 2,  1]  = 15;
        comboRewardAmt[ 2,  2]  = 15;
        comboRewardAmt[ 2,  3]  = 15;
        comboRewardAmt[ 2,  4]  = 15;
        comboRewardAmt[ 2,  5]  = 15;
        comboRewardAmt[ 2  ,6]  = 15;
        comboRewardAmt[ 2,  7]  = 15;
        comboRewardAmt[ 2,  8]  = 15;
        comboRewardAmt[ 2,  9]  = 15;
        comboRewardAmt[ 2, 10]  = 15;
        comboRewardAmt[ 2, 11]  = 15;
        comboRewardAmt[ 2, 12]  = 15;
        comboRewardAmt[ 2, 13]  = 15;
        comboRewardAmt[ 2, 14]  = 15;
        comboRewardAmt[ 2, 15]  = 15;
    
        comboRewardAmt[ 3,  1]  = 20;
        comboRewardAmt[ 3,  2]  = 20;
        comboRewardAmt[ 3,  3]  = 20;
        comboRewardAmt[ 3,  4]  = 20;
        comboRewardAmt[ 3,  5]  = 20;
        comboRewardAmt[ 3,  6]  = 20;
        comboRewardAmt[ 3,  7]  = 20;
        comboRewardAmt[ 3,  8]  = 20;
        comboRewardAmt[ 3,  9]  = 20;
        comboRewardAmt[ 3, 10]  = 20;
        comboRewardAmt[ 3, 11]  = 20;
        comboRewardAmt[ 3, 12]  = 20;
        comboRewardAmt[ 3, 13]  = 20;
        comboRewardAmt[ 3, 14]  = 20;
        comboRewardAmt[ 3, 15]  = 20;

        comboRewardAmt[ 4,  1]  = 20;
        comboRewardAmt[ 4,  2]  = 20;
        comboRewardAmt[ 4,  3]  = 20;
        comboRewardAmt[ 4,  4]  = 20;
        comboRewardAmt[ 4,  5]  = 20;
        comboRewardAmt[ 4,  6]  = 25;
        comboRewardAmt[ 4,  7]  = 25;
        comboRewardAmt[ 4,  8]  = 25;
        comboRewardAmt[ 4,  9]  = 25;
        comboRewardAmt[ 4, 10]  = 25;
        comboRewardAmt[ 4, 11]  = 25;
        comboRewardAmt[ 4, 12]  = 25;
        comboRewardAmt[ 4, 13]  = 25;
        comboRewardAmt[ 4, 14]  = 25;
        comboRewardAmt[ 4, 15]  = 25;
    }
}
