/*
 * Spawns obstacle warnings at intervals of run distance as the player runs, picking a lane slot
 * and an obstacle layout for each chapter. Start reads chapter, level and stage from GameData and
 * fills lookup tables that fix the cooldown, the trap chance and the variant counts. Spawning
 * begins only when a "StartObstacleSpawner" message arrives; a coroutine then checks run distance
 * every 0.1 seconds. Each spawn writes its layout into the ObstacleWarning prefab, instantiates it
 * in the chosen slot and puts exclamation markers on the other even slots.
 */
using UnityEngine;
using System.Collections;

public class ObstacleSpawner : MonoBehaviour {

	public GameObject gameData;
	public GameObject objPlayer;
	public GameObject obstWarning;
	public GameObject obstExclamation;

	/// <summary>
	/// Copied from GameData in Start; chapter picks the row of every lookup table, and level and
	/// stage together pick the column.
	/// </summary>
	public int chapter;
	public int level;
	public int stage;

	public bool isEndless;
	/// <summary>
	/// Set in Start from whether the looked-up cooldown is positive; the spawn coroutine loops only
	/// while it stays true.
	/// </summary>
	public bool isSpawning;

	/// <summary>
	/// Indexed [chapter, obstacle size]; the value is the highest variant number that can be drawn
	/// into obstNums for that size.
	/// </summary>
	public int[,] obstAvailable;
	/// <summary>
	/// Indexed [chapter, (level - 1) * 5 + stage]; a cooldown of zero turns spawning off for that
	/// level and stage.
	/// </summary>
	public float[,] obstCooldowns;
	public float cooldown;

	/// <summary>
	/// Same indexing as obstCooldowns; each value is a probability from 0 to 1 that a warning also
	/// spawns a trap.
	/// </summary>
	public float[,] trapChances;
	public float trapChance;

	/// <summary>
	/// Run distance at the last spawn, or at the coroutine's start before the first spawn.
	/// </summary>
	public float lastSpawn;

	/// <summary>
	/// Scale factor for the warning: 2 for chapter 1's odd-slot warnings, 1 otherwise.
	/// </summary>
	public int warningSize;
	/// <summary>
	/// Slot index 0 to 8 on a grid where slot n sits at x = n * 12.5 - 50, so slot 0 is at -50,
	/// slot 4 at 0 and slot 8 at 50.
	/// </summary>
	public int spawnPos;
	/// <summary>
	/// Even slots that get an exclamation marker: every even slot the warning does not cover.
	/// </summary>
	public int[] exclamationPos;

	public float[] obstRatio;

	/// <summary>
	/// Depth taken once from the player's playerPosition; warnings go at y = -coorZ, z = coorZ.
	/// </summary>
	public float coorZ;

	// Use this for initialization
	void Awake () {
		// Both lookups run in Awake so that Start, which reads GameData and PlayerController
		// through them, finds them set.
		gameData = GameObject.FindGameObjectWithTag("Game Data");
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
		
		// These are the loaded prefabs themselves; SpawnWarning writes its fields onto the
		// obstWarning prefab before each Instantiate, so the clone starts with those values.
		obstWarning = Resources.Load("obstacles/obstWarning") as GameObject;
		obstExclamation = Resources.Load("obstacles/obstExclamation") as GameObject;
	}

	void Start () {
		// Initiation
		chapter = gameData.GetComponent<GameData>().chapter;
		level = gameData.GetComponent<GameData>().level;
		stage = gameData.GetComponent<GameData>().stage;

		// The tables must be filled before the index lookups below. Example: level 2, stage 3
		// gives column (2 - 1) * 5 + 3 = 8; levels 1 to 3 with stages 1 to 5 cover columns 1 to
		// 15, and column 0 stays zero.
		InitiateAvailableObstacles();
		InitiateObstacleCooldowns();
		cooldown = obstCooldowns[chapter, ((level - 1) * 5) + stage];
		InitiateTrapChances();
		trapChance = trapChances[chapter, ((level - 1) * 5) + stage];

		InitiateObstaclesRatio();

		// A zero cooldown, as in chapter 1 columns 1 to 10, leaves isSpawning false, so the
		// coroutine exits at once.
		if(cooldown > 0){
			isSpawning = true;
		} else {
			isSpawning = false;
		}

		coorZ = objPlayer.GetComponent<PlayerController>().playerPosition;
	}

	void OnEnable(){
		// The listener is added on enable and removed on disable, so a disabled spawner ignores
		// the start message.
		Messenger.AddListener("StartObstacleSpawner", OnStartObstacleSpawner);
	}
   	void OnDisable(){
		Messenger.RemoveListener("StartObstacleSpawner", OnStartObstacleSpawner);     	
	}

	void OnStartObstacleSpawner () {
		StartCoroutine ( TimedWarningSpawner() );
	}

	// Timed spawning of warnings.
	IEnumerator TimedWarningSpawner(){
		// Seeding lastSpawn here makes the first warning wait a full cooldown from when spawning
		// starts.
		lastSpawn = objPlayer.GetComponent<PlayerController>().runDistance;
		
		while(isSpawning){
			yield return new WaitForSeconds(0.1f);
			// Example: lastSpawn 100 and cooldown 30 spawn once runDistance exceeds 130;
			// SpawnWarning then resets lastSpawn, so the next warning needs 30 more. Each 0.1
			// second check spawns at most one warning.
			if (objPlayer.GetComponent<PlayerController>().runDistance > lastSpawn + cooldown) {
				SpawnWarning();
			}
		}
	}

	void SpawnWarning () {
		lastSpawn = objPlayer.GetComponent<PlayerController>().runDistance;

		// Determine Possible Spawns

		if (chapter == 1) {
			// Chapter 1 uses double-width warnings centred on odd slots; each one covers the two
			// even slots beside it.
			warningSize = 2;

			int temp = Random.Range(0, 4);
			// Random.Range with ints excludes the max, so temp is 0 to 3, giving slot 1, 3, 5 or 7.
			spawnPos = (temp * 2) + 1;

			exclamationPos = new int[3];
			// Example: spawnPos 3 covers slots 2 and 4, so the markers go to 0, 6 and 8.
			switch (spawnPos) {
				case 1:
					exclamationPos[0] = 4;
					exclamationPos[1] = 6;
					exclamationPos[2] = 8;
				break;
				case 3:
					exclamationPos[0] = 0;
					exclamationPos[1] = 6;
					exclamationPos[2] = 8;
				break;
				case 5:
					exclamationPos[0] = 0;
					exclamationPos[1] = 2;
					exclamationPos[2] = 8;
				break;
				case 7:
					exclamationPos[0] = 0;
					exclamationPos[1] = 2;
					exclamationPos[2] = 4;
				break;
			}
		} else {
			// Other chapters use single-width warnings on even slots, which leaves four even slots
			// for markers.
			warningSize = 1;

			if (chapter == 2) {
				int temp = Random.Range(0, 3);
				// temp is 0 to 2, giving slot 2, 4 or 6.
				spawnPos = (temp + 1) * 2;
			} else if (chapter == 3 || chapter == 4) {
				int temp = Random.Range(0, 5);
				// temp is 0 to 4, giving slot 0, 2, 4, 6 or 8.
				spawnPos = (temp) * 2;
			}

			exclamationPos = new int[4];
			// Each case lists the four even slots other than spawnPos.
			switch (spawnPos) {
				case 0:
					exclamationPos[0] = 2;
					exclamationPos[1] = 4;
					exclamationPos[2] = 6;
					exclamationPos[3] = 8;
				break;
				case 2:
					exclamationPos[0] = 0;
					exclamationPos[1] = 4;
					exclamationPos[2] = 6;
					exclamationPos[3] = 8;
				break;
				case 4:
					exclamationPos[0] = 0;
					exclamationPos[1] = 2;
					exclamationPos[2] = 6;
					exclamationPos[3] = 8;
				break;
				case 6:
					exclamationPos[0] = 0;
					exclamationPos[1] = 2;
					exclamationPos[2] = 4;
					exclamationPos[3] = 8;
				break;
				case 8:
					exclamationPos[0] = 0;
					exclamationPos[1] = 2;
					exclamationPos[2] = 4;
					exclamationPos[3] = 6;
				break;
			}
		}
		
		// Send Data to Warning
		obstWarning.GetComponent<ObstacleWarning>().posX = spawnPos;
		obstWarning.GetComponent<ObstacleWarning>().warningSize = warningSize;
		obstWarning.GetComponent<ObstacleWarning>().trapChance = trapChance;
		
		// New two-entry arrays for each spawn; entry i describes one obstacle by size, slot and
		// variant number, and a size of 0 means no obstacle in that entry.
		obstWarning.GetComponent<ObstacleWarning>().obstSizes = new int[2];
		obstWarning.GetComponent<ObstacleWarning>().obstPos = new int[2];
		obstWarning.GetComponent<ObstacleWarning>().obstNums = new int[2];

		if (chapter == 1) {
			// Obstacle Chapter
			obstWarning.GetComponent<ObstacleWarning>().obstChapter = 1;
			
			// Sizes and Positions
			switch(spawnPos) {
				// Chapter 1 layouts as (size, slot) pairs: spawnPos 1 and 7 use a single size-3
				// obstacle, while spawnPos 3 and 5 use one of size 1 and one of size 2.
				case 1:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 3;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 6;
					
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 0;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 0;
				break;
				
				case 3:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 1;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 0;
					
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 2;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 7;
				break;
				
				case 5:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 2;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 1;
					
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 1;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 8;
				break;
				
				case 7:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 3;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 2;
					
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 0;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 0;
				break;
			}
		}
		
		// Chapter 2
		else if (chapter == 2) {
			// Obstacle Chapter
			obstWarning.GetComponent<ObstacleWarning>().obstChapter = 2;

			// Sizes and Positions
			switch(spawnPos) {
				// Chapter 2 always places two obstacles, sizes 1 and 3 or 2 and 2, with spawnPos 2
				// and 6 mirrored around slot 4.
				case 2:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 1;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 0;

					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 3;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 6;
				break;

				case 4:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 2;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 1;

					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 2;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 7;
				break;

				case 6:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 1;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 8;

					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 3;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 2;
				break;
			}
		}

		// Chapter 3
		else if (chapter == 3) {
			// Obstacle Chapter
			obstWarning.GetComponent<ObstacleWarning>().obstChapter = 3;

			// Sizes and Positions
			switch(spawnPos) {
				// Chapter 3 repeats chapter 2's layouts for slots 2, 4 and 6 and adds a single
				// size-4 obstacle for the edge slots 0 and 8.
				case 0:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 4;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 5;

					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 0;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 0;
				break;

				case 2:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 1;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 0;

					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 3;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 6;
				break;

				case 4:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 2;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 1;

					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 2;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 7;
				break;

				case 6:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 1;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 8;

					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 3;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 2;
				break;

				case 8:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 4;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 3;

					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 0;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 0;
				break;
			}
		}

		// Chapter 4
		else if (chapter == 4) {
			// Obstacle Chapter
			obstWarning.GetComponent<ObstacleWarning>().obstChapter = 4;
			
			// Sizes and Positions
			switch(spawnPos) {
				// Chapter 4 uses the same layouts as chapter 3.
				case 0:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 4;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 5;
					
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 0;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 0;
				break;
				
				case 2:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 1;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 0;
					
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 3;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 6;
				break;

				case 4:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 2;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 1;
					
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 2;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 7;
				break;
				
				case 6:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 1;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 8;
					
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 3;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 2;
				break;
				
				case 8:
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[0] = 4;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[0] = 3;
					
					obstWarning.GetComponent<ObstacleWarning>().obstSizes[1] = 0;
					obstWarning.GetComponent<ObstacleWarning>().obstPos[1] = 0;
				break;
			}
		}
		

		// Variant numbers are drawn only for entries that have a size; Random.Range on ints
		// excludes its maximum, so adding 1 gives 1 up to the table value. Example: chapter 2,
		// size 3 has value 4, so Random.Range(1, 5) returns 1 to 4.
		for (int i = 0; i < 2; i++) {
			if (obstWarning.GetComponent<ObstacleWarning>().obstSizes[i] > 0) {
				obstWarning.GetComponent<ObstacleWarning>().obstNums[i] = Random.Range(1, obstAvailable[chapter, obstWarning.GetComponent<ObstacleWarning>().obstSizes[i]]+1);
			}
		}

		// The warning goes in the chosen slot at the player's depth; example: spawnPos 3 lands at
		// x = 3 * 12.5 - 50 = -12.5.
		Instantiate(obstWarning, new Vector3(spawnPos * 12.5f - 50, -coorZ, coorZ), Quaternion.Euler(0,0,0));
		for (int i = 0; i < exclamationPos.Length; i++) {
			// Markers sit 40 units further along the same y = -z diagonal as the warning.
			Instantiate(obstExclamation, new Vector3(exclamationPos[i]*12.5f - 50, -coorZ - 40f, coorZ + 40f), Quaternion.Euler(0,0,0));
		}
	}

	// Data Initiator

	void InitiateAvailableObstacles () {
		// Sized 5 by 5 so chapters 1 to 4 and sizes 1 to 4 index directly; row and column 0 stay
		// zero.
		obstAvailable = new int[5,5];

		obstAvailable[1, 1] = 5;
		obstAvailable[1, 2] = 3;
		obstAvailable[1, 3] = 1;

		obstAvailable[2, 1] = 4;
		obstAvailable[2, 2] = 5;
		obstAvailable[2, 3] = 4;

		obstAvailable[3, 1] = 6;
		obstAvailable[3, 2] = 1;
		obstAvailable[3, 3] = 1;
		obstAvailable[3, 4] = 1;

		obstAvailable[4, 1] = 2;
		obstAvailable[4, 2] = 2;
		obstAvailable[4, 3] = 2;
		obstAvailable[4, 4] = 1;
	}

	void InitiateObstacleCooldowns () {
		// Sixteen columns so that indexes 1 to 15 are used directly; chapter 1 spawns nothing
		// before column 11, and chapter 2 spawns nothing at column 15.
		obstCooldowns = new float[5, 16];

		// Chapter 1
		obstCooldowns[1, 1] = 0f;
		obstCooldowns[1, 2] = 0f;
		obstCooldowns[1, 3] = 0f;
		obstCooldowns[1, 4] = 0f;
		obstCooldowns[1, 5] = 0f;
		obstCooldowns[1, 6] = 0f;
		obstCooldowns[1, 7] = 0f;
		obstCooldowns[1, 8] = 0f;
		obstCooldowns[1, 9] = 0f;
		obstCooldowns[1, 10] = 0f;
		obstCooldowns[1, 11] = 45f;
		obstCooldowns[1, 12] = 45f;
		obstCooldowns[1, 13] = 45f;
		obstCooldowns[1, 14] = 45f;
		obstCooldowns[1, 15] = 45f;

		// Chapter 2
		obstCooldowns[2, 1] = 30f;
		obstCooldowns[2, 2] = 30f;
		obstCooldowns[2, 3] = 30f;
		obstCooldowns[2, 4] = 30f;
		obstCooldowns[2, 5] = 30f;
		obstCooldowns[2, 6] = 30f;
		obstCooldowns[2, 7] = 30f;
		obstCooldowns[2, 8] = 30f;
		obstCooldowns[2, 9] = 30f;
		obstCooldowns[2, 10] = 30f;
		obstCooldowns[2, 11] = 30f;
		obstCooldowns[2, 12] = 30f;
		obstCooldowns[2, 13] = 30f;
		obstCooldowns[2, 14] = 30f;
		obstCooldowns[2, 15] = 0f;

		// Chapter 3
		obstCooldowns[3, 1] = 30f;
		obstCooldowns[3, 2] = 30f;
		obstCooldowns[3, 3] = 30f;
		obstCooldowns[3, 4] = 30f;
		obstCooldowns[3, 5] = 30f;
		obstCooldowns[3, 6] = 30f;
		obstCooldowns[3, 7] = 30f;
		obstCooldowns[3, 8] = 30f;
		obstCooldowns[3, 9] = 30f;
		obstCooldowns[3, 10] = 30f;
		obstCooldowns[3, 11] = 30f;
		obstCooldowns[3, 12] = 30f;
		obstCooldowns[3, 13] = 30f;
		obstCooldowns[3, 14] = 30f;
		obstCooldowns[3, 15] = 60f;

		// Chapter 4
		obstCooldowns[4, 1] = 30f;
		obstCooldowns[4, 2] = 30f;
		obstCooldowns[4, 3] = 30f;
		obstCooldowns[4, 4] = 30f;
		obstCooldowns[4, 5] = 30f;
		obstCooldowns[4, 6] = 30f;
		obstCooldowns[4, 7] = 30f;
		obstCooldowns[4, 8] = 30f;
		obstCooldowns[4, 9] = 30f;
		obstCooldowns[4, 10] = 30f;
		obstCooldowns[4, 11] = 30f;
		obstCooldowns[4, 12] = 30f;
		obstCooldowns[4, 13] = 30f;
		obstCooldowns[4, 14] = 30f;
		obstCooldowns[4, 15] = 60f;
	}

	void InitiateObstaclesRatio () {
		obstRatio = new float[5];

		obstRatio[0] = 40f;
		obstRatio[1] = 20f;
		obstRatio[2] = 20f;
		obstRatio[3] = 10f;
		obstRatio[4] = 10f;
	}

	void InitiateTrapChances () {
		// Same shape and indexing as obstCooldowns; chapters 1 and 4 never roll traps, and
		// chapters 2 and 3 roll at 0.25, except chapter 3 column 15.
		trapChances = new float[5, 16];

		// Chapter 1
		trapChances[1, 1] = 0f;
		trapChances[1, 2] = 0f;
		trapChances[1, 3] = 0f;
		trapChances[1, 4] = 0f;
		trapChances[1, 5] = 0f;
		trapChances[1, 6] = 0f;
		trapChances[1, 7] = 0f;
		trapChances[1, 8] = 0f;
		trapChances[1, 9] = 0f;
		trapChances[1, 10] = 0f;
		trapChances[1, 11] = 0f;
		trapChances[1, 12] = 0f;
		trapChances[1, 13] = 0f;
		trapChances[1, 14] = 0f;
		trapChances[1, 15] = 0f;

		// Chapter 2
		trapChances[2, 1] = 0.25f;
		trapChances[2, 2] = 0.25f;
		trapChances[2, 3] = 0.25f;
		trapChances[2, 4] = 0.25f;
		trapChances[2, 5] = 0.25f;
		trapChances[2, 6] = 0.25f;
		trapChances[2, 7] = 0.25f;
		trapChances[2, 8] = 0.25f;
		trapChances[2, 9] = 0.25f;
		trapChances[2, 10] = 0.25f;
		trapChances[2, 11] = 0.25f;
		trapChances[2, 12] = 0.25f;
		trapChances[2, 13] = 0.25f;
		trapChances[2, 14] = 0.25f;
		trapChances[2, 15] = 0.25f;

		// Chapter 3
		trapChances[3, 1] = 0.25f;
		trapChances[3, 2] = 0.25f;
		trapChances[3, 3] = 0.25f;
		trapChances[3, 4] = 0.25f;
		trapChances[3, 5] = 0.25f;
		trapChances[3, 6] = 0.25f;
		trapChances[3, 7] = 0.25f;
		trapChances[3, 8] = 0.25f;
		trapChances[3, 9] = 0.25f;
		trapChances[3, 10] = 0.25f;
		trapChances[3, 11] = 0.25f;
		trapChances[3, 12] = 0.25f;
		trapChances[3, 13] = 0.25f;
		trapChances[3, 14] = 0.25f;
		trapChances[3, 15] = 0f;

		// Chapter 4
		trapChances[4, 1] = 0f;
		trapChances[4, 2] = 0f;
		trapChances[4, 3] = 0f;
		trapChances[4, 4] = 0f;
		trapChances[4, 5] = 0f;
		trapChances[4, 6] = 0f;
		trapChances[4, 7] = 0f;
		trapChances[4, 8] = 0f;
		trapChances[4, 9] = 0f;
		trapChances[4, 10] = 0f;
		trapChances[4, 11] = 0f;
		trapChances[4, 12] = 0f;
		trapChances[4, 13] = 0f;
		trapChances[4, 14] = 0f;
		trapChances[4, 15] = 0f;
	}
	
}
