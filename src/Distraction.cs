/*
 * Each physics step, moves the item at a speed taken from the player, with sideways drift only
 * inside a central band. Past z -140 it is swapped for an explosion at a fixed spot.
 */
using UnityEngine;

public class Distraction : FieldItemController {

	public GameObject objExplosion;

	protected override void FixedUpdate ()
	{

		if (objPlayer != null) {
			if (isMiniGame) {
				speed = -10.0f;
			} else {
				// Three quarters of the player's speed, so 20 gives 15.
				speed = objPlayer.GetComponent< PlayerController >().playerSpeed * .75f;
			}
		}


		if (transform.position.x > -45.0f && 
		    transform.position.x < 45.0f)
		{

			transform.Translate (new Vector3 (horSpeed / 100.0f, Time.deltaTime * speed, -Time.deltaTime
			                                  * speed));

		}

		else
		{

			// Outside x -45 to 45, sideways drift stops and only forward motion continues.
			transform.Translate (new Vector3 (0.0f, Time.deltaTime * speed, -Time.deltaTime
			                                  * speed));

		}

		
		if (transform.position.z < -140) {
			Instantiate (objExplosion, new Vector3 (0.0f, 0.0f, -60.0f), Quaternion.Euler (0, 0, 0));
			Destroy (gameObject);
		}
	}
}
