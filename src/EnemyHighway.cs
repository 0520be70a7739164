/*
 * Moves a highway enemy forward at a random speed until a player object touches it. On that touch
 * it pays out gold, spawns a hit effect, score text and a corpse flung away from the player, then
 * removes itself.
 */
using UnityEngine;

public class EnemyHighway : MonoBehaviour
{
	public GameObject corpse;
	public GameObject hitEffect;
	public GameObject floatingScore;

	private float speed;

	private bool isHit;
	private float hitDirectionX; 

	public int goldValue;

	void Start ()
	{
		// Random.value is in [0,1], so speed falls between 50 and 100 units per second.
		speed = 50 + Random.value * 50;
	}

	void FixedUpdate ()
	{
		if (isHit == false)
		{
			transform.Translate(0, Time.deltaTime * speed, -Time.deltaTime * speed);

			if (transform.position.z < -150)
			{
				Destroy(gameObject);
			}
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Player Object" && isHit == false)
		{
			isHit = true;

			AudioController.Play("Sound_Effect_Hit");

			Messenger.Broadcast<int>("GainHighwayGold", goldValue);

			// A player left of the enemy gives +1, so the corpse moves and spins to the right,
			// away from the player.
			if (col.transform.position.x < transform.position.x)
			{
				hitDirectionX = 1;
			}
			else
			{
				hitDirectionX = -1;
			}

			Instantiate(hitEffect, transform.position, Quaternion.Euler(0,0,0));

			floatingScore.GetComponent<tk2dTextMesh>().text = goldValue.ToString();
			floatingScore.GetComponent<tk2dTextMesh>().Commit();
			Instantiate(floatingScore, transform.position, Quaternion.Euler(90,0,0));

			corpse.GetComponent<FloatingObject>().moveX = 100 * hitDirectionX;
			corpse.GetComponent<FloatingObject>().rotateSpeed = 5 * hitDirectionX;
			Instantiate(corpse, transform.position, Quaternion.Euler(0,0,0));

			Destroy(gameObject);
		}
	}
}
