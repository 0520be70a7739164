/*
 * Start caches the level controller and the stage's completion distance. OnTriggerEnter keeps the
 * base obstacle handling, then may call SpawnAmbush on a "Collision Spawner" contact.
 */
using UnityEngine;

public class FieldSpawner : FieldObstacle {

	[HideInInspector]
	public GameObject objLevel;

	public float chance;

	public int enemyID;

	// SPAWN LOGIC
	[HideInInspector]
	public float randomizer;
	[HideInInspector]
	public int chapter, level, stage;
	[HideInInspector]
	public float completionDistance;

	protected override void Start ()
	{
		base.Start();
		objLevel = GameObject.FindGameObjectWithTag("Level Controller");
		chapter = objLevel.GetComponent<LevelController>().chapter;
		level = objLevel.GetComponent<LevelController>().level;
		stage = objLevel.GetComponent<LevelController>().stage;

		// Columns hold five stages per level, so level 2, stage 3 reads column (2-1)*5+3 = 8.
		completionDistance = objLevel.GetComponent<LevelController>().completionDistance[chapter, (level-1)*5+stage];
	}

	protected override void OnTriggerEnter (Collider col)
	{
		base.OnTriggerEnter (col);
		// Random.value >= 1 - chance passes with probability about chance: with chance 0.25 it
		// needs a roll of at least 0.75.
		if(col.gameObject.tag == "Collision Spawner" && Random.value >= 1 - chance && objLevel.GetComponent<EnemySpawner>().enemyAmt < objLevel.GetComponent<EnemySpawner>().enemyMaxAmt && objPlayer.GetComponent<PlayerController>().runDistance < completionDistance)
		{
			SpawnAmbush();
		}
	}

	void SpawnAmbush()
	{
		DestroyThis(deathTime);
	}
}
