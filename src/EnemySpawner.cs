/*
 * Runs enemy, pop-up and power-up spawning for a stage as coroutines that start and stop on
 * Messenger events. Start reads settings from the object tagged "Game Data" and, outside the
 * mini-game, calls GetLevelInfo to copy one row of the table built by InitializeEnemyList into
 * four enemy type codes and their delay ranges. When "StartEnemySpawner" fires, the endless,
 * mini-game or normal spawner coroutines loop while spawnMode is 1, each waiting a random delay
 * and then calling SpawnEnemy. SpawnEnemy enforces the live-enemy cap, maps a type code to a
 * concrete variant, picks a lane from spawnPosX and instantiates either a walkers prefab or a
 * Resources prefab. FixedUpdate recounts tagged enemies every physics step, so enemyAmt follows
 * the scene more than the increment and decrement handlers.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawner : MonoBehaviour {
	[HideInInspector]
	public GameObject objPlayer;
	public GameObject objPopUp;
	public GameObject gameData;
	/// <summary>
	/// SpawnEnemy indexes this array from 0 to 7: codes 11–14 use entries 0–3 and codes 61–64 use
	/// entries 4–7.
	/// </summary>
	public GameObject[] walkers;
	public GameObject thisEnemy;

	[HideInInspector]
	public float randomizer;

	[HideInInspector]
	public int chapter;
	[HideInInspector]
	public int level;
	[HideInInspector]
	public int stage;
	public bool isEndless;

	public int wave;

	public int enemyAmt;
	/// <summary>
	/// Every coroutine loop tests this at each wake, so setting it to 0 ends those loops after
	/// their current wait. TimedEnemySpawner treats 2 as waiting for the scene to clear.
	/// </summary>
	public int spawnMode; // 0 - Standby, 1 - Spawning, 2 - End game
	/// <summary>
	/// OnStartEnemySpawner does nothing unless this is above zero. Start sets it to 1.
	/// </summary>
	public int spawnRate;
	public float minSpawnDelay;
	public float maxSpawnDelay;

	/// <summary>
	/// Indexed 0–3 to match first through fourth. GetLevelInfo fills them, and OnStartEnemySpawner
	/// passes each pair to its own IndividualEnemySpawner.
	/// </summary>
	public float[] minSpawnDelays;
	public float[] maxSpawnDelays;

	[HideInInspector]
	public float lastSpawnPosX;
	[HideInInspector]
	public float[] spawnPosX;
	/// <summary>
	/// Used as the spawn y and, negated, as the spawn z.
	/// </summary>
	public float spawnPosY;

	[HideInInspector]
	public float[] spawnRatio;

	public bool bossIsSpawned;
	public bool spawnPopUp;
	public float lastPopUp;
	public bool spawnPowerUp;
	public float lastPowerUp;
	public float powerUpCooldown;

	public bool reverse;
	public bool isDream;
	public bool isMiniGame;

	/// <summary>
	/// Indexed as [chapter, row], with rows 1–15 numbered (level-1)*5+stage. Index 0 in each
	/// dimension is never assigned and stays a default zero struct.
	/// </summary>
	public EnemyList[,] list;
	public int first;
	public float firstMin;
	public float firstMax;

	public int second;
	public float secondMin;
	public float secondMax;

	public int third;
	public float thirdMin;
	public float thirdMax;

	public int fourth;
	public float fourthMin;
	public float fourthMax;

	public float popUpCooldown;

	/// <summary>
	/// Zero means no boss. SpawnBoss instantiates a prefab for codes 1, 2 and 3.
	/// </summary>
	public int boss;

	/// <summary>
	/// SpawnEnemy does nothing while enemyAmt is at or above this cap.
	/// </summary>
	public int enemyMaxAmt;

	public float lastSpawn;

	/// <summary>
	/// One stage's settings: four (type code, min delay, max delay) triples, a pop-up cooldown, a
	/// boss code and an enemy cap, in the constructor's argument order.
	/// </summary>
	public struct EnemyList {
		public int enemyFirst;
		public float enemyFirstMin;
		public float enemyFirstMax;

		public int enemySecond;
		public float enemySecondMin;
		public float enemySecondMax;
		
		public int enemyThird;
		public float enemyThirdMin;
		public float enemyThirdMax;
		
		public int enemyFourth;
		public float enemyFourthMin;
		public float enemyFourthMax;
		
		public float enemyPopUpCD;

		public int enemyBoss;

		public int enemyMaxAmt;

		public EnemyList (int first, float firstMin, float firstMax,
		                  int second, float secondMin, float secondMax,
		                  int third, float thirdMin, float thirdMax,
		                  int fourth, float fourthMin, float fourthMax,
		                  float popUpCD, int boss, int maxAmt) {
			enemyFirst = first;
			enemyFirstMin = firstMin;
			enemyFirstMax = firstMax;
			
			enemySecond = second;
			enemySecondMin = secondMin;
			enemySecondMax = secondMax;
			
			enemyThird = third;
			enemyThirdMin = thirdMin;
			enemyThirdMax = thirdMax;
			
			enemyFourth = fourth;
			enemyFourthMin = fourthMin;
			enemyFourthMax = fourthMax;

			enemyPopUpCD = popUpCD;

			enemyBoss = boss;
			enemyMaxAmt = maxAmt;
		}
	}

	void Awake () {
		// These objects are found in Awake because Awake runs before Start, and Start reads
		// gameData right away.
		objPlayer = GameObject.FindGameObjectWithTag ("Player Object");

		gameData = GameObject.FindGameObjectWithTag ("Game Data");
	}
	// Use this for initialization
	void Start () {
		Debug.Log ("Enemy Spawner");
		reverse = gameData.GetComponent<GameData>().reverse;
		isMiniGame = gameData.GetComponent<GameData> ().isMiniGame;

		// The table has to exist before GetLevelInfo indexes into it.
		InitializeEnemyList ();

		if (!isMiniGame)
			GetLevelInfo ();
		enemyAmt = 0;
		spawnRate = 1;
		lastSpawnPosX = 0;
		bossIsSpawned = false;

		// controlType below 3 gives eight lanes, i*10-40, which runs from -40 for i=0 up to 30 for
		// i=7. Any other controlType gives five lanes 25 apart, from -50 to 50.
		if (gameData.GetComponent<GameData> ().controlType < 3) {
			spawnPosX = new float[8];
			for (int i = 0; i < 8; i++) {
				spawnPosX [i] = i * 10 - 40;
			}
		} else {
			spawnPosX = new float[5];
			spawnPosX[0] = -50;
			spawnPosX[1] = -25;
			spawnPosX[2] = 0;
			spawnPosX[3] = 25;
			spawnPosX[4] = 50;
		}

		// popUpCooldown comes from the table row. A zero cooldown turns pop-ups off for the stage.
		if (popUpCooldown <= 0)
			spawnPopUp = false;
		else
			spawnPopUp = true;

		// Only stages 1 and 2 of chapter 1 level 1 run without power-ups.
		if (chapter == 1 && level == 1 && stage < 3)
			spawnPowerUp = false;
		else
		 	spawnPowerUp = true;

		// Each level of upgrade slot 7 takes 3 seconds off the cooldown: level 0 gives 15 s and
		// level 2 gives 9 s.
		powerUpCooldown = 15 - gameData.GetComponent<GameData> ().upgradeLevels [7] * 3;

		// The mini-game overrides come after the general setup so they win. Enemies then spawn at
		// y -100, z 100.
		if (isMiniGame) {
			spawnRate = 1;
			spawnPopUp = false;
			spawnPowerUp = false;
			spawnPosY = -100;
			enemyMaxAmt = 20;
		}
		else {
			spawnPosY = 120;
		}

		Debug.Log ("Enemy Spawner 2");
	}

	void OnEnable () {
		// The same delegates are removed in OnDisable, so a disabled spawner ignores these events.
		Messenger.AddListener ("StartEnemySpawner", OnStartEnemySpawner);
		Messenger.AddListener ("StopEnemySpawner", OnStopEnemySpawner);
		Messenger.AddListener ("EndDream", OnEndDream);
	}

	void OnDisable () {
		Messenger.RemoveListener ("StartEnemySpawner", OnStartEnemySpawner);
		Messenger.RemoveListener ("StopEnemySpawner", OnStopEnemySpawner);
		Messenger.RemoveListener ("EndDream", OnEndDream);		
	}

	void OnStopEnemySpawner () {
		// Zeroing the mode is enough to end every spawner loop at its next wake, whatever
		// CoroutineManager does.
		spawnMode = 0;
		CoroutineManager.DestroyAllCoroutines ();
	}

	void FixedUpdate () {
		CountEnemy ();
	}

	void OnStartEnemySpawner () {
		// Endless mode starts six slot coroutines, the mini-game starts four identical ones, and
		// normal mode starts four, each with its own delay range. The pop-up and power-up
		// coroutines start in every mode and return at once if their flag is false.
		if (spawnRate > 0) {
			spawnMode = 1;
			if (isEndless) {
				for (int i = 0; i < 6; i++) {
					StartCoroutine (EndlessEnemySpawner (i));
				}
			} else if (isMiniGame) {
				for (int i = 0; i < 4; i++) {
					StartCoroutine (MiniGameEnemySpawner (i));
				}
			} else {
				for (int i = 0; i < 4; i++) {
					StartCoroutine (IndividualEnemySpawner (i, minSpawnDelays [i], maxSpawnDelays [i]));
				}			
			}
			StartCoroutine (PopUpSpawner ());
			StartCoroutine (PowerUpSpawner ());
		}
	}

	void OnEnemySpawn () {
		++enemyAmt;
	}
	
	void OnEnemyDead () {
		// Clamped so the count never goes negative. FixedUpdate's recount replaces this value
		// anyway.
		--enemyAmt;
		if (enemyAmt < 0)
			enemyAmt = 0;
	}

	void OnEndDream () {
		// Raising the cap to 30 and setting isDream makes AlterStatus apply dream stats to every
		// enemy spawned from now on.
		enemyMaxAmt = 30;
		isDream = true;
		StartCoroutine (DreamEndSpawner());
	}

	IEnumerator DreamEndSpawner () {
		while (isDream) {
			// Integer Random.Range excludes its upper bound, so this yields 1, 2 or 3, each about
			// a third of the time. With the 0.25 s wait that gives up to four spawn attempts a
			// second, each still subject to the cap.
			int random = Random.Range (1, 4);
			switch (random){
			case 1: 
				SpawnEnemy (1);
				break;
			case 2:
				SpawnEnemy (21);
				break;
			case 3:
				SpawnEnemy (31);
				break;
			}
			yield return new WaitForSeconds (0.25f);
		}
	}

	void CountEnemy () {
		// Counts every object tagged "Enemy Object" in the scene, including enemies this component
		// did not spawn.
		enemyAmt = GameObject.FindGameObjectsWithTag ("Enemy Object").Length;
	}

	void InitializeEnemyList () { // int first, float firstMin, float firstMax, int second, float secondMin, float secondMax, int third, float thirdMin, float thirdMax, int fourth, float fourthMin, float fourthMax, float popUpCD, int boss, int maxAmt
		// A 5×16 array lets chapters 1–4 and rows 1–15 index it directly. A type code of 0 with
		// delays 0, 0 marks an unused slot, and SpawnEnemy instantiates nothing for code 0.
		list = new EnemyList[5,16];

		// Chapter 1
		// Level - 1
		list [1, 1] = new EnemyList (1, 3, 5, 1, 3, 5, 0, 0, 0, 0, 0, 0, 0, 0 , 3);
		list [1, 2] = new EnemyList (1, 3, 5, 1, 3, 5, 1, 5, 7, 0, 0, 0, 0, 0, 5);
		list [1, 3] = new EnemyList (1, 3, 5, 1, 3, 5, 1, 5, 7, 1, 7, 9, 0, 0, 7);
		list [1, 4] = new EnemyList (1, 3, 5, 1, 3, 5, 21, 5, 7, 0, 0, 0, 0, 0, 5);
		list [1, 5] = new EnemyList (1, 3, 5, 1, 3, 5, 21, 5, 7, 21, 7, 9, 0, 0, 7);
		// Level - 2
		list [1, 6] = new EnemyList (1, 2, 4, 1, 3, 5, 31, 5, 7, 0, 0, 0, 0, 0, 5);
		list [1, 7] = new EnemyList (1, 2, 4, 1, 3, 5, 31, 5, 7, 31, 7, 9, 0, 0, 7);
		list [1, 8] = new EnemyList (1, 2, 4, 1, 3, 5, 21, 5, 7, 31, 5, 7, 0, 0, 7);
		list [1, 9] = new EnemyList (1, 2, 4, 1, 3, 5, 1, 5, 7, 0, 0, 0, 15, 0, 5);
		list [1, 10] = new EnemyList (1, 2, 4, 1, 3, 5, 21, 5, 7, 31, 5, 7, 15, 0, 7);
		// Level - 3
		list [1, 11] = new EnemyList (1, 1, 3, 1, 2, 4, 1, 3, 5, 0, 0, 0, 15, 0, 5);
		list [1, 12] = new EnemyList (1, 1, 3, 1, 2, 4, 1, 3, 5, 1, 5, 7, 10, 0, 7);
		list [1, 13] = new EnemyList (1, 1, 3, 1, 2, 4, 21, 4, 6, 21, 4, 6, 10, 0, 7);
		list [1, 14] = new EnemyList (1, 1, 3, 1, 2, 4, 31, 4, 6, 31, 4, 6, 10, 0, 7);
		list [1, 15] = new EnemyList (1, 1, 3, 1, 2, 4, 21, 3, 5, 31, 3, 5, 10, 0, 7);
		
		// Chapter 2
		// Level - 1
		list [2, 1] = new EnemyList (1, 1, 2, 1, 2, 4, 22, 3, 5, 0, 0, 0, 0, 0, 9);
		list [2, 2] = new EnemyList (1, 1, 2, 1, 2, 4, 22, 3, 5, 22, 4, 6, 10, 0, 12);
		list [2, 3] = new EnemyList (1, 1, 2, 1, 2, 4, 32, 3, 5, 0, 0, 0, 0, 0, 9);
		list [2, 4] = new EnemyList (1, 1, 2, 1, 2, 4, 32, 3, 5, 32, 4, 6, 10, 0, 12);
		list [2, 5] = new EnemyList (1, 1, 2, 1, 2, 4, 22, 3, 5, 32, 3, 5, 10, 0, 12);
		// Level - 2
		list [2, 6] = new EnemyList (1, 1, 2, 1, 2, 4, 42, 3, 5, 0, 0, 0, 0, 0, 12);
		list [2, 7] = new EnemyList (1, 1, 2, 1, 2, 4, 22, 3, 5, 42, 3, 5, 10, 0, 12);
		list [2, 8] = new EnemyList (1, 1, 2, 1, 2, 4, 32, 3, 5, 42, 3, 5, 10, 0, 12);
		list [2, 9] = new EnemyList (1, 1, 2, 22, 2, 4, 32, 3, 5, 42, 3, 5, 10, 0, 12);
		list [2, 10] = new EnemyList (1, 1, 2, 6, 2, 4, 52, 3, 5, 0, 0, 0, 10, 0, 12);
		// Level - 3
		list [2, 11] = new EnemyList (1, 1, 2, 6, 2, 4, 22, 3, 5, 52, 3, 5, 10, 0, 12);
		list [2, 12] = new EnemyList (1, 1, 2, 6, 2, 4, 32, 3, 5, 52, 3, 5, 10, 0, 12);
		list [2, 13] = new EnemyList (1, 1, 2, 6, 2, 4, 42, 3, 5, 52, 3, 5, 10, 0, 12);
		list [2, 14] = new EnemyList (6, 2, 3, 52, 2, 4, 52, 3, 5, 52, 4, 6, 10, 0, 7);
		list [2, 15] = new EnemyList (6, 4, 6, 22, 5, 7, 32, 6, 8, 0, 0, 0, 10, 1, 7);
		
		// Chapter 3
		// Level - 1
		list [3, 1] = new EnemyList (6, 2, 3, 23, 2, 4, 23, 3, 5, 0, 0, 0, 10, 0, 12);
		list [3, 2] = new EnemyList (6, 2, 3, 33, 2, 4, 33, 3, 5, 0, 0, 0, 10, 0, 12);
		list [3, 3] = new EnemyList (6, 2, 3, 23, 2, 4, 33, 3, 5, 0, 0, 0, 10, 0, 12);
		list [3, 4] = new EnemyList (6, 2, 3, 23, 2, 4, 33, 1, 5, 43, 3, 5, 10, 0, 15);
		list [3, 5] = new EnemyList (6, 2, 3, 43, 2, 3, 43, 2, 4, 43, 3, 5, 10, 0, 15);
		// Level - 2
		list [3, 6] = new EnemyList (6, 1, 3, 6, 2, 4, 23, 2, 4, 43, 3, 5, 10, 0, 15);
		list [3, 7] = new EnemyList (6, 1, 3, 6, 2, 4, 33, 2, 4, 43, 3, 5, 10, 0, 15);
		list [3, 8] = new EnemyList (6, 1, 3, 6, 2, 4, 43, 2, 4, 53, 3, 5, 10, 0, 15);
		list [3, 9] = new EnemyList (6, 1, 3, 23, 1, 3, 43, 2, 4, 53, 3, 5, 10, 0, 15);
		list [3, 10] = new EnemyList (6, 1, 3, 33, 1, 3, 43, 2, 4, 53, 3, 5, 10, 0, 15);
		// Level - 3
		list [3, 11] = new EnemyList (6, 1, 2, 23, 1, 3, 33, 2, 4, 43, 3, 5, 10, 0, 15);
		list [3, 12] = new EnemyList (6, 1, 2, 23, 1, 3, 33, 2, 4, 53, 3, 5, 10, 0, 15);
		list [3, 13] = new EnemyList (6, 1, 2, 33, 1, 3, 43, 2, 4, 53, 3, 5, 10, 0, 15);
		list [3, 14] = new EnemyList (23, 1, 3, 33, 1, 3, 43, 2, 4, 53, 3, 5, 10, 0, 15);
		list [3, 15] = new EnemyList (6, 2, 4, 6, 3, 5, 23, 6, 8, 33, 7, 9, 20, 2, 7);
		
		// Chapter 4
		// Level - 1
		list [4, 1] = new EnemyList (6, 1, 3, 6, 2, 4, 24, 3, 5, 34, 3, 5, 10, 0, 15);
		list [4, 2] = new EnemyList (6, 1, 3, 24, 2, 4, 34, 2, 4, 44, 3, 5, 10, 0, 15);
		list [4, 3] = new EnemyList (6, 1, 3, 24, 2, 4, 34, 2, 4, 54, 3, 5, 10, 0, 15);
		list [4, 4] = new EnemyList (6, 1, 3, 6, 2, 4, 74, 3, 5, 0, 0, 0, 10, 0, 15);
		list [4, 5] = new EnemyList (6, 1, 3, 24, 2, 4, 34, 2, 4, 74, 3, 5, 10, 0, 15);
		// Level - 2
		list [4, 6] = new EnemyList (6, 1, 2, 24, 2, 4, 44, 2, 4, 74, 3, 5, 10, 0, 15);
		list [4, 7] = new EnemyList (6, 1, 2, 34, 2, 4, 54, 2, 4, 74, 3, 5, 10, 0, 15);
		list [4, 8] = new EnemyList (6, 1, 2, 34, 2, 4, 43, 2, 4, 74, 3, 5, 10, 0, 15);
		list [4, 9] = new EnemyList (6, 1, 2, 24, 2, 4, 54, 2, 4, 74, 3, 5, 10, 0, 15);
		list [4, 10] = new EnemyList (6, 1, 2, 44, 2, 4, 54, 2, 4, 74, 3, 5, 10, 0, 15);
		// Level - 3
		list [4, 11] = new EnemyList (6, 1, 2, 6, 1, 3, 74, 2, 4, 74, 3, 5, 10, 0, 15);
		list [4, 12] = new EnemyList (24, 1, 3, 34, 2, 3, 44, 2, 4, 74, 3, 5, 10, 0, 15);
		list [4, 13] = new EnemyList (24, 1, 3, 34, 2, 3, 54, 2, 4, 74, 3, 5, 10, 0, 15);
		list [4, 14] = new EnemyList (24, 1, 3, 34, 2, 3, 74, 2, 4, 74, 3, 5, 10, 0, 15);
		list [4, 15] = new EnemyList (6, 2, 4, 6, 3, 5, 74, 6, 8, 0, 0, 0, 20, 3, 7);
	}

	public void GetLevelInfo (){
		minSpawnDelays = new float[4];
		maxSpawnDelays = new float[4];

		chapter = GetComponent<LevelController> ().chapter;
		level = GetComponent<LevelController> ().level;
		stage = GetComponent<LevelController> ().stage;
		isEndless = GetComponent<LevelController> ().isEndless;

		// Row example: level 2, stage 3 gives (2-1)*5+3 = 8. Chapter is used as the index
		// directly.
		first = list [chapter, (level-1)*5 + stage].enemyFirst;
		minSpawnDelays [0] = list [chapter, (level-1)*5 + stage].enemyFirstMin;
		maxSpawnDelays [0] = list [chapter, (level-1)*5 + stage].enemyFirstMax;
				
		second = list [chapter, (level-1)*5 + stage].enemySecond;
		minSpawnDelays [1] = list [chapter, (level-1)*5 + stage].enemySecondMin;
		maxSpawnDelays [1] = list [chapter, (level-1)*5 + stage].enemySecondMax;
				
		third = list [chapter, (level-1)*5 + stage].enemyThird;
		minSpawnDelays [2] = list [chapter, (level-1)*5 + stage].enemyThirdMin;
		maxSpawnDelays [2] = list [chapter, (level-1)*5 + stage].enemyThirdMax;

		fourth = list [chapter, (level-1)*5 + stage].enemyFourth;
		minSpawnDelays [3] = list [chapter, (level-1)*5 + stage].enemyFourthMin;
		maxSpawnDelays [3] = list [chapter, (level-1)*5 + stage].enemyFourthMax;
		
		popUpCooldown = list [chapter, (level-1)*5 + stage].enemyPopUpCD;

		boss = list [chapter, (level-1)*5 + stage].enemyBoss;
		enemyMaxAmt = list [chapter, (level-1)*5 + stage].enemyMaxAmt;
	}

	/// <summary>
	/// The timestamps are backdated so the first check passes at once. It then polls every 0.1 s
	/// and acts when more than delay seconds have passed. Cumulative pick example: with ratios 50,
	/// 30, 20, 0, a roll of 65 is not below 50 but is below 80, so second spawns. Rolls at or above
	/// the total spawn nothing.
	/// </summary>
	IEnumerator TimedEnemySpawner (float delay){
		lastSpawn = Time.time - delay;
		lastPopUp = Time.time - popUpCooldown;
		lastPowerUp = Time.time - powerUpCooldown;
		while (spawnMode > 0) {
			yield return new WaitForSeconds (0.1f);
			if (Time.time - delay > lastSpawn) {
				lastSpawn = Time.time;
				if (spawnMode == 1) { // Spawn Normally
					randomizer = Random.value * 100;
					if (randomizer < spawnRatio[0]) {
						SpawnEnemy (first);
					} else if (randomizer < spawnRatio[0] + spawnRatio[1]) {
						SpawnEnemy (second);
					} else if (randomizer < spawnRatio[0] + spawnRatio[1] + spawnRatio[2]) {
						SpawnEnemy (third);
					} else if (randomizer < spawnRatio[0] + spawnRatio[1] + spawnRatio[2] + spawnRatio[3]) {
						SpawnEnemy (fourth);
					}
				} else if (spawnMode == 2) { // End of Wave
					// In mode 2 the level completes only after every tagged enemy is gone and
					// there is no boss code.
					if (enemyAmt <= 0 && boss <= 0) { // Wave Complete, no more enemies
						spawnMode = 0;
						Debug.Log ("Level Complete");
						GetComponent<LevelController> ().OnLevelComplete ();
					}
				}
				RandomizeDelay ();
			}
		}
	}

	IEnumerator IndividualEnemySpawner (int type, float min, float max){
		// StartCoroutine runs each coroutine up to its first yield straight away, so the first of
		// the four spawns the boss and sets bossIsSpawned before the others check the flag.
		if (boss > 0 && !bossIsSpawned)
			SpawnBoss (boss);
		while (spawnMode == 1) {
			// Float Random.Range includes both bounds. The mode is checked again after the wait so
			// that a stop during the wait spawns nothing.
			yield return new WaitForSeconds (Random.Range (min, max));
			if (spawnMode == 1) {
				if (type == 0)
					SpawnEnemy (first);
				if (type == 1)
					SpawnEnemy (second);
				if (type == 2)
					SpawnEnemy (third);
				if (type == 3)
					SpawnEnemy (fourth);
			}
		}
	}

	IEnumerator MiniGameEnemySpawner (int type){
		while (spawnMode == 1) {
			// Waits 0–3 s, then spawns code 1 about 80% of the time and code 6 otherwise.
			yield return new WaitForSeconds (Random.Range (0, 3f));
			if (spawnMode != 1)
				break;
			if (Random.value < 0.8f)
				SpawnEnemy (1);
			else 
				SpawnEnemy (6);
		}
	}

	IEnumerator EndlessEnemySpawner (int type){
		while (spawnMode == 1) {
			// wave is re-read on each pass, so delays and the cap tighten as waves advance. Slot 0
			// at wave 2 waits 2–4 s. At wave 5 its bounds become -1 and 1, and the floor raises
			// the minimum to 0.1.
			wave = GetComponent<LevelController> ().wave;
			float min = 0;
			float max = 0;
			switch (type){
			case 0: 
				min = 4 - wave;
				if (min < 0.1f)
					min = 0.1f;
				max = 6 - wave;
				if (max < 0.5f)
					max = 0.5f;
				break;
			case 1: 
				min = 4 - wave;
				if (min < 0.1f)
					min = 0.1f;
				max = 6 - wave;
				if (max < 0.5f)
					max = 0.5f;
				break;
			case 2: 
				min = 6 - wave;
				if (min < 0.1f)
					min = 0.1f;
				max = 8 - wave;
				if (max < 1f)
					max = 1f;
				break;
			case 3: 
				min = 6 - wave;
				if (min < 0.1f)
					min = 0.1f;
				max = 8 - wave;
				if (max < 1f)
					max = 1f;
				break;
			case 4: 
				min = 8 - wave;
				if (min < 1f)
					min = 1f;
				max = 10 - wave;
				if (max < 1.5f)
					max = 1.5f;
				break;
			case 5: 
				min = 8 - wave;
				if (min < 1f)
					min = 1f;
				max = 10 - wave;
				if (max < 1.5f)
					max = 1.5f;
				break;
			}
			// The cap is 4 plus the wave, up to 15, which is reached at wave 11.
			enemyMaxAmt = 4 + wave;
			if (enemyMaxAmt > 15)
				enemyMaxAmt = 15;
			yield return new WaitForSeconds (Random.Range (min, max));
			if (spawnMode == 1) {
				// Only chapters 1–3 have branches here. For any other chapter the loop waits and
				// spawns nothing.
				if (chapter == 1) {
					if (type == 0)
						SpawnEnemy (1);
					if (type == 1)
						SpawnEnemy (1);
					if (type == 2)
						SpawnEnemy (21);
					if (type == 3)
						SpawnEnemy (31);
					if (type == 4)
						SpawnEnemy (21);
					if (type == 5)
						SpawnEnemy (31);
				} else if (chapter == 2) {
					if (type == 0)
						SpawnEnemy (1);
					if (type == 1)
						SpawnEnemy (1);
					if (type == 2)
						SpawnEnemy (22);
					if (type == 3)
						SpawnEnemy (32);
					if (type == 4)
						SpawnEnemy (42);
					if (type == 5)
						SpawnEnemy (52);
				} else if (chapter == 3) {
					if (type == 0)
						SpawnEnemy (6);
					if (type == 1)
						SpawnEnemy (6);
					if (type == 2)
						SpawnEnemy (23);
					if (type == 3)
						SpawnEnemy (33);
					if (type == 4)
						SpawnEnemy (43);
					if (type == 5)
						SpawnEnemy (53);
				}
			}
		}
	}

	void RandomizeDelay () {
		// Draws into randomizer and floors it at 0.1.
		randomizer = Random.Range (minSpawnDelay, maxSpawnDelay);
		if (randomizer < 0.1f)
			randomizer = 0.1f;
	}

	void SpawnEnemy (int type){
		// Every later step, including the lane roll, is skipped while the scene holds enemyMaxAmt
		// or more enemies.
		if (enemyAmt < enemyMaxAmt){
		// Code 1 splits into 11 (30%+5% = 35%), 12 (30%+5% = 35%), 13 (15%) and 14 (15%).
		if (type == 1) {
			randomizer = Random.value * 100;
			if (randomizer < 30)
				type = 11;
			else if (randomizer < 60)
				type = 12;
			else if (randomizer < 75)
				type = 13;
			else if (randomizer < 90)
				type = 14;
			else if (randomizer < 95)
				type = 11;
			else
				type = 12;
		}
		// Codes with two variants split 50/50. Single-variant codes map to code*10+1, such as 22
		// to 221. Codes with no rule pass through unchanged.
		if (type == 21) { 
			randomizer = Random.value;
			if (randomizer < 0.5f)
				type = 211;
			else
				type = 212;
		}
		if (type == 22)
			type = 221;
		if (type == 23)
			type = 231;
		if (type == 24)
			type = 241;
		if (type == 31) { 
			randomizer = Random.value;
			if (randomizer < 0.5f)
				type = 311;
			else
				type = 312;
		}
		if (type == 32)
			type = 321;
		if (type == 33)
			type = 331;
		if (type == 34)
			type = 341;
		if (type == 42)
			type = 421;
		if (type == 43) { 
			randomizer = Random.value;
			if (randomizer < 0.5f)
				type = 431;
			else
				type = 432;
		}
		if (type == 44)
			type = 441;
		if (type == 52)
			type = 521;
		if (type == 53)
			type = 531;
		if (type == 54)
			type = 541;
		// Code 6 uses the same 35/35/15/15 split, into 61–64.
		if (type == 6) {
			randomizer = Random.value * 100;
			if (randomizer < 30)
				type = 61;
			else if (randomizer < 60)
				type = 62;
			else if (randomizer < 75)
				type = 63;
			else if (randomizer < 90)
				type = 64;
			else if (randomizer < 95)
				type = 61;
			else
				type = 62;
		}
		if (type == 74)
			type = 741;
		// The draw lies in [0, lane count) and its floor is the lane index. If the floor matches
		// the previous draw's floor, nothing spawns and no retry happens. Example: with eight
		// lanes, a previous draw of 3.7 and a new one of 3.2 both floor to 3, so that spawn is
		// dropped.
		randomizer = Random.value * spawnPosX.Length;
		if (Mathf.FloorToInt (randomizer) != Mathf.FloorToInt(lastSpawnPosX)) {
			lastSpawnPosX = randomizer;
			// Normal PSD
			if (type < 100) {
					// Codes without a case here, such as 0, instantiate nothing.
					switch (type) {
					case 11: 	thisEnemy = Instantiate (walkers [0], new Vector3 (spawnPosX [Mathf.FloorToInt (randomizer)], spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
						AlterStatus (thisEnemy);
						break;
					case 12: 	thisEnemy = Instantiate (walkers [1], new Vector3 (spawnPosX [Mathf.FloorToInt (randomizer)], spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
						AlterStatus (thisEnemy);
						break;
					case 13: 	thisEnemy = Instantiate (walkers [2], new Vector3 (spawnPosX [Mathf.FloorToInt (randomizer)], spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
						AlterStatus (thisEnemy);
						break;
					case 14: 	thisEnemy = Instantiate (walkers [3], new Vector3 (spawnPosX [Mathf.FloorToInt (randomizer)], spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
						AlterStatus (thisEnemy);
						break;
					case 61: 	thisEnemy = Instantiate (walkers [4], new Vector3 (spawnPosX [Mathf.FloorToInt (randomizer)], spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
						AlterStatus (thisEnemy);
						break;
					case 62: 	thisEnemy = Instantiate (walkers [5], new Vector3 (spawnPosX [Mathf.FloorToInt (randomizer)], spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
						AlterStatus (thisEnemy);
						break;
					case 63: 	thisEnemy = Instantiate (walkers [6], new Vector3 (spawnPosX [Mathf.FloorToInt (randomizer)], spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
						AlterStatus (thisEnemy);
						break;
					case 64: 	thisEnemy = Instantiate (walkers [7], new Vector3 (spawnPosX [Mathf.FloorToInt (randomizer)], spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
						AlterStatus (thisEnemy);
						break;
					}
			}
			// Extended PSD
			else {
				// Codes of 100 and above load a prefab by name. For example, 211 loads
				// "enemies/enemy_211".
				thisEnemy = Instantiate (Resources.Load ("enemies/enemy_" + type), new Vector3 (spawnPosX [Mathf.FloorToInt (randomizer)], spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
				AlterStatus (thisEnemy);
			}
		}
		}
	}

	void AlterStatus (GameObject obj){
		// Endless mode takes precedence over dream mode. It adds 10 max health for each wave after
		// the first, so wave 3 adds 20.
		if (isEndless)
			obj.GetComponent<Enemy> ().maxHealth += (wave - 1)*10;
		else if (isDream) {
			obj.GetComponent<Enemy> ().speed = 7;
			obj.GetComponent<Enemy> ().power = 0;
			obj.GetComponent<Enemy> ().maxHealth = 500;
		}
	}

	void SpawnBoss (int type){
		GameObject thatEnemy = null;
		// Bosses always spawn in the centre lane, x = 0.
		if (type == 1)	thatEnemy = Instantiate (Resources.Load ("enemies/enemyKingKong"), new Vector3 (0, spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
		if (type == 2)	thatEnemy = Instantiate (Resources.Load ("enemies/enemyBoss"), new Vector3 (0, spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
		if (type == 3)	thatEnemy = Instantiate (Resources.Load ("enemies/enemyOverlord"), new Vector3 (0, spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0)) as GameObject;
	
		// The DistanceIndicator on this object is given the boss so it can track it.
		GetComponent<DistanceIndicator> ().objBoss = thatEnemy.gameObject;
						
		bossIsSpawned = true;
	}

	IEnumerator PopUpSpawner () {
		while (spawnMode > 0 && spawnPopUp) {
			yield return new WaitForSeconds (popUpCooldown);
			// Both conditions are checked again after the wait because a stop can arrive during
			// it.
			if (spawnMode > 0 && spawnPopUp) {
				SpawnPopUp ();
			}
		}
	}

	void SpawnPopUp (){
		lastPopUp = Time.time;
		// Pop-ups always appear at the same fixed point, independent of the lanes.
		Instantiate (objPopUp, new Vector3 (0, 200, -20), new Quaternion (0, 0, 0, 0));
	}

	IEnumerator PowerUpSpawner () {
		while (spawnMode > 0 && spawnPowerUp) {
			yield return new WaitForSeconds (powerUpCooldown);
			if (spawnMode > 0 && spawnPowerUp) {
				SpawnPowerUp ();
			}
		}
	}

	void SpawnPowerUp (){
		lastPowerUp = Time.time;
		// Picks any lane without the repeat check, and ignores the enemy cap.
		Instantiate (Resources.Load ("enemy_powerUp"), new Vector3 (spawnPosX [Mathf.FloorToInt (Random.value * spawnPosX.Length)], spawnPosY, -spawnPosY), new Quaternion (0, 0, 0, 0));
	}
}
