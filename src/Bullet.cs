using UnityEngine;

/// <summary>
/// A projectile. It flies along the slope in its own facing at speed (negative goes back toward the
/// enemies behind the runner) and is removed off screen. A player bullet (tag "Player Bullet") hurts
/// the enemy it hits and is spent unless it penetrates, and an obstacle that stops bullets stops it;
/// an enemy's bullet hurts the player.
/// </summary>
public class Bullet : MonoBehaviour {

	public float damage;
	public bool penetrate;
	public float speed = -150f;

	void FixedUpdate () {
		transform.Translate(new Vector3(0, -Time.deltaTime * speed, Time.deltaTime * speed));

		if (transform.position.z < -150 || transform.position.z > 200) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter (Collider col) {
		if (gameObject.tag == "Player Bullet") {
			if (col.gameObject.tag == "Enemy Object" || col.gameObject.tag == "Boss Object" || col.gameObject.tag == "Charger") {
				// A negative change is damage.
				col.GetComponent<Enemy>().OnBulletHit(-damage);
				if (!penetrate) {
					Destroy(gameObject);
				}
			}
			if (col.GetComponent<FieldObstacle>() != null && col.GetComponent<FieldObstacle>().destroyBullet) {
				Destroy(gameObject);
			}
		} else if (col.gameObject.tag == "Player Object") {
			col.GetComponent<PlayerController>().isAttacked(damage);
			Destroy(gameObject);
		}
	}
}
