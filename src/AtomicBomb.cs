/*
 * Spawns the explosion prefab at (0, -position, position) when clicked.
 */
using UnityEngine;

public class AtomicBomb : MonoBehaviour {
	
	public GameObject explosion;
	public float position;
	
	void OnClick() {
		Instantiate(explosion, new Vector3(0f, -position, position), Quaternion.Euler(0f,0f,0f));
	}
}
