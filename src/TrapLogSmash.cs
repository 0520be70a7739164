/*
 * Moves the log along its local x axis at 200 units per second, heading right if spawned left of x
 * = 0 and left otherwise. It passes -500 to UpdateHealth on enemies it touches, and on meeting a
 * "Log Smash" object it spawns objDeath in its place and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class TrapLogSmash : MonoBehaviour 
{
	
	public float direction;
	public GameObject objDeath;

	// Use this for initialization
	void Start () 
	{
		if (transform.position.x < 0f) {
			direction = 1f; // Log will move right
		} else {
			direction = -1f; // Log will move left
		}

	}
	
	void FixedUpdate () {
		transform.Translate(new Vector3(direction * Time.deltaTime * 200, 0f, 0f));
	}
	
	void OnTriggerEnter(Collider col) 
	{
		if(col.gameObject.tag == "Enemy Object")
		{
			col.GetComponent<Enemy>().UpdateHealth(-500f);
		}
		if (col.gameObject.tag == "Log Smash") {
			StartCoroutine(DestroyObject(0));
		}
	}
	
	IEnumerator DestroyObject (float after) {
		yield return new WaitForSeconds(after);
		Instantiate(objDeath, transform.position, transform.rotation);
		Destroy(this.gameObject);
	}
	
}
