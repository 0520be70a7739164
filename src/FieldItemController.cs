using UnityEngine;

/// <summary>
/// Base of the items on the field: obstacles, traps, power-ups, decoys and what an enemy leaves
/// behind. Each physics step it slides back down the slope at the player's speed (a fixed speed in
/// the mini-game, which has no runner) and it is removed once it has left the screen.
/// </summary>
public class FieldItemController : MonoBehaviour {

	public GameObject objPlayer;
	public GameObject objHit;
	public GameObject objContact;

	public float speed;
	public float horSpeed;
	public float deathTime;

	public bool isMiniGame;

	protected virtual void Start () {
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
	}

	protected virtual void FixedUpdate () {
		if (isMiniGame) {
			speed = 10.0f;
		} else if (objPlayer != null) {
			speed = objPlayer.GetComponent<PlayerController>().playerSpeed;
		}

		// Equal y and z amounts keep the item on the slope.
		transform.Translate(new Vector3(horSpeed / 100.0f, Time.deltaTime * speed, -Time.deltaTime * speed));

		if (transform.position.z < -140) {
			Destroy(gameObject);
		}
	}

	protected virtual void OnTriggerEnter (Collider col) {
	}

	protected void DestroyThis (float delay) {
		Destroy(gameObject, delay);
	}
}
