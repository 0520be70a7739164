/*
 * A power-up that floats like its base for duration seconds, then glides toward the player's x and
 * z. Touching the player broadcasts its type and removes it.
 */
using UnityEngine;
using System.Collections;

public class FloatingPowerUp : FloatingObject {




	public int type;

	public GameObject objPlayer;

	public bool isMoving;

	/// <summary>
	/// Does not call the base Start, so no timed self-destruct or sound happens here; duration only
	/// delays homing.
	/// </summary>
	protected override void Start ()
	{

		objPlayer = GameObject.FindGameObjectWithTag ("Player Object");

		if (Random.value < 0.5f)
				moveX *= -1;

		StartCoroutine( MoveToSlot( duration ) );

		}

	protected override void FixedUpdate ()
	{

		if (!isMoving)
			base.FixedUpdate ();
		else
		{
			// Each step closes a fraction of the remaining gap while keeping its own height.
			transform.position = Vector3.Lerp (transform.position,
		                                   new Vector3( objPlayer.transform.position.x, 
		                            transform.position.y,
		                            objPlayer.transform.position.z), 
		                            Time.deltaTime * 10.0f);
		}


		
		}

	IEnumerator MoveToSlot( float after ){

		yield return new WaitForSeconds( after );

		isMoving = true;
	}



	void OnTriggerEnter (Collider col){
		if (col.gameObject.tag == "Player Object") {

			// emit some event to receive this powerup
			Messenger.Broadcast< int >( "ReceivePowerUp", type );

			Destroy(gameObject);
		}
	}
}
