/*
 * Spawns obstacle warnings by player distance. Start reads chapter, level and stage from GameData,
 * sets five lanes and fills a table of per-stage delays and obstacle ids. A coroutine polls the
 * player's runDistance, and each time it passes the last spawn point by the stage's delay it picks
 * a random id and lane. It then instantiates a WarningObst, which later places the obstacle
 * itself.
 */
using UnityEngine;
using System.Collections;

public class WarningSpawner : MonoBehaviour 
{
	public GameObject gameData, objPlayer;
	public GameObject obstWarning;

	public int chapter, level, stage;
	public bool spawnWarning;

	[HideInInspector]
	public float[] lanePos;
	public float lastSpawn;
	public float spawnDelay;
	public int randomizer;

	/// <summary>
	/// Indexed [chapter, level, stage]; Start and SpawnObstWarning read the entry for the current
	/// stage.
	/// </summary>
	public ObstacleList[,,] list;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
		Debug.Log ("warning spawner");
		gameData = GameObject.FindGameObjectWithTag("Game Data");
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
		chapter = gameData.GetComponent<GameData>().chapter;
		level = gameData.GetComponent<GameData>().level;
		stage = gameData.GetComponent<GameData>().stage;
		spawnWarning = true;
		// Five lane x positions, 25 units apart from -50 to 50.
		lanePos = new float[5];
		lanePos[0] = -50f;
		lanePos[1] = -25;
		lanePos[2] = 0;
		lanePos[3] = 25;
		lanePos[4] = 50;
		lastSpawn = 0;
		InitializeObstacleList();
		spawnDelay = list[chapter, level, stage].obstDelay;
		StartCoroutine(TimedWarningSpawner());
		Debug.Log ("Warning Spawner 2");
	}

	IEnumerator TimedWarningSpawner()
	{
		while(spawnWarning)
		{
			// Polls every 0.1 seconds rather than each frame; with delay 30 and lastSpawn 0, a
			// runDistance of 30.5 spawns and moves the next threshold to 60.5.
			yield return new WaitForSeconds(0.1f);
			if(objPlayer.GetComponent<PlayerController>().runDistance > lastSpawn + spawnDelay)
			{
				SpawnObstWarning();
			}
		}
	}

	void SpawnObstWarning()
	{
		// lastSpawn is reset even when the chosen id is zero, so a zero slot skips a whole delay
		// interval without a warning.
		lastSpawn = objPlayer.GetComponent<PlayerController>().runDistance;
		randomizer = Random.Range(0, list[chapter, level, stage].obsts.Length);
		if(list[chapter, level, stage].obsts[randomizer] > 0)
		{
			// obst is set on obstWarning before Instantiate so the new copy starts with this id.
			obstWarning.GetComponent<WarningObst>().obst = list[chapter, level, stage].obsts[randomizer];
			Instantiate(obstWarning, new Vector3(lanePos[Random.Range(0, lanePos.Length)], 0, 50), Quaternion.Euler(0, 0, 0));
		}
	}

	void InitializeObstacleList()
	{
		// Sized 4x4x6 so chapter, level and stage can be used directly as 1-based indices. The
		// chapter 1, level 1 rows and several level 2 stages hold zero delay and only zero ids, so
		// they spawn nothing.
		list = new ObstacleList[4, 4, 6];
		list[1,1,1] = new ObstacleList(0, 0, 0, 0, 0, 0);
		list[1,1,2] = new ObstacleList(0, 0, 0, 0, 0, 0);
		list[1,1,3] = new ObstacleList(0, 0, 0, 0, 0, 0);
		list[1,1,4] = new ObstacleList(0, 0, 0, 0, 0, 0);
		list[1,1,5] = new ObstacleList(0, 0, 0, 0, 0, 0);
		list[1,2,1] = new ObstacleList(0, 0, 0, 0, 0, 0);
		list[1,2,2] = new ObstacleList(0, 0, 0, 0, 0, 0);
		list[1,2,3] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[1,2,4] = new ObstacleList(0, 0, 0, 0, 0, 0);
		list[1,2,5] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		
		list[1,3,1] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[1,3,2] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[1,3,3] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[1,3,4] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[1,3,5] = new ObstacleList(30f, 1, 1, 1, 1, 1);

		list[2,1,1] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,1,2] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,1,3] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,1,4] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,1,5] = new ObstacleList(30f, 1, 1, 1, 1, 1);

		list[2,2,1] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,2,2] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,2,3] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,2,4] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,2,5] = new ObstacleList(30f, 1, 1, 1, 1, 1);

		list[2,3,1] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,3,2] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,3,3] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,3,4] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[2,3,5] = new ObstacleList(30f, 1, 1, 1, 1, 1);

		list[3,1,1] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,1,2] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,1,3] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,1,4] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,1,5] = new ObstacleList(30f, 1, 1, 1, 1, 1);

		list[3,2,1] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,2,2] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,2,3] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,2,4] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,2,5] = new ObstacleList(30f, 1, 1, 1, 1, 1);

		list[3,3,1] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,3,2] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,3,3] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,3,4] = new ObstacleList(30f, 1, 1, 1, 1, 1);
		list[3,3,5] = new ObstacleList(30f, 1, 1, 1, 1, 1);
	}

	public struct ObstacleList
	{
		public float obstDelay;
		public int[] obsts;
		
		/// <summary>
		/// Delay is in runDistance units between spawns, and the five ids fill the obsts slots; id
		/// 0 means no obstacle.
		/// </summary>
		public ObstacleList(float delay, int obst1, int obst2, int obst3, int obst4, int obst5)
		{
			obstDelay = delay;
			obsts = new int[5];
			obsts[0] = obst1;
			obsts[1] = obst2;
			obsts[2] = obst3;
			obsts[3] = obst4;
			obsts[4] = obst5;
		}
	}
}
