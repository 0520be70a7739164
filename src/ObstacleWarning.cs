/*
 * Scales itself by warningSize, then after spawnDelay seconds loads and places up to two obstacle
 * prefabs from the chapter, size, slot and variant values set on it by ObstacleSpawner, may add a
 * trap in its own slot, and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class ObstacleWarning : MonoBehaviour {

	public GameObject levelController;
	
	public int posX;
	public float coorZ;
	public float spawnDelay;

	public int warningSize;
	
	public int obstChapter;
	public int[] obstNums;
	public int[] obstSizes;
	public int[] obstPos;
	
	public float trapChance;
	public int randomizer;

	// Use this for initialization
	void Awake () {
		levelController = GameObject.FindGameObjectWithTag("Level Controller");
	}
	void Start(){
		transform.localScale = new Vector3 (transform.localScale.x * warningSize, transform.localScale.y * warningSize, transform.localScale.z * warningSize);
		StartCoroutine(DelayedSpawn());
	}
	
	IEnumerator DelayedSpawn () {
		yield return new WaitForSeconds(spawnDelay);

		for (int i = 0; i < 2; i++) {
			// Each obstacle gets its own random depth from 150 to 170 on the y = -z diagonal.
			coorZ = Random.Range(150f, 170f);
			if (obstSizes[i] > 0) {
				Debug.Log("obstacles/obst_" + obstChapter + "_" + obstSizes[i] + "_" + obstNums[i]);
				Instantiate(Resources.Load("obstacles/obst_" + obstChapter + "_" + obstSizes[i] + "_" + obstNums[i]), new Vector3(obstPos[i] * 12.5f - 50, -coorZ, coorZ), Quaternion.Euler(0,0,0));
			}
		}
		
		if (Random.value < trapChance) {
			coorZ = 150f;
			// Trap prefabs are numbered from zero, so chapter 2 loads trap_1.
			Instantiate(Resources.Load("traps/trap_" + (obstChapter - 1)), new Vector3(posX * 12.5f - 50, -coorZ, coorZ), Quaternion.Euler(0,0,0));
		}

		Destroy(this.gameObject);
	}
}
