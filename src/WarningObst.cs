/*
 * Shows a warning for warningTime seconds, then instantiates the "obstacles/obst_N" prefab in the
 * same lane at y -120, z 120 and removes itself.
 */
using UnityEngine;
using System.Collections;

public class WarningObst : MonoBehaviour {

	public int obst;
	public float warningTime;

	void Start()
	{
		StartCoroutine(SpawnObstacle());
	}

	IEnumerator SpawnObstacle()
	{
		Debug.Log("WHOA");
		yield return new WaitForSeconds(warningTime);
		Instantiate(Resources.Load("obstacles/obst_" + obst), new Vector3(transform.position.x, -120, 120), Quaternion.Euler(0, 0, 0));
		Destroy(gameObject);
	}
}
