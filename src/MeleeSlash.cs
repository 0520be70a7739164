/*
 * Plays soundEffect once unless it is empty, destroys itself after duration seconds, and meanwhile
 * follows the player's x each physics step while keeping its own y and z.
 */
using UnityEngine;

public class MeleeSlash : MonoBehaviour {
	public GameObject objPlayer;
	public float duration;
	public string soundEffect;
	
	void Awake () {
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
	}
	
	void Start () {
		if (soundEffect != string.Empty) {
			AudioController.Play(soundEffect);
		}
		Destroy(this.gameObject, duration);
	}
	
	void FixedUpdate () {
		transform.position = new Vector3(objPlayer.transform.position.x, transform.position.y, transform.position.z);
	}
}
