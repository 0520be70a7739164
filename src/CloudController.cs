using UnityEngine;

/// <summary>
/// A cloud drifting back over the run, at half the runner's speed, or at a fixed speed in the
/// mini-game, which has no runner. It is removed once it has passed the screen.
/// </summary>
public class CloudController : MonoBehaviour {

	public GameObject objPlayer;
	public bool isMiniGame;
	public float speed = 50f;

	void Awake () {
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
	}

	void FixedUpdate () {
		float drift = speed;
		if (!isMiniGame) {
			drift = objPlayer.GetComponent<PlayerController>().playerSpeed * 0.5f;
		}
		transform.Translate(new Vector3(0, 0, -drift * Time.deltaTime));

		if (transform.position.z < -200) {
			Destroy(gameObject);
		}
	}
}
