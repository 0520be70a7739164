/*
 * Drives a short-lived effect. It either sticks to a followed object or drifts with velocities
 * that shrink by a fixed amount each physics step. It also scales toward a target size, spins
 * about y, and can leave a corpse object when destroyed.
 */
using UnityEngine;

public class FloatingObject : MonoBehaviour {

	public GameObject followObject;
	public GameObject corpse;

	public bool randomX;

	public float moveX;
	public float moveY;
	public float moveZ;

	public float decayX;
	public float decayY;
	public float decayZ;

	public float scaleSpeed;
	public float scaleDecay;
	public Vector3 scaleMax;

	public float rotateSpeed;

	public float duration;
	public float delayDuration;

	public string soundEffect;

	// Use this for initialization
	protected virtual void Start () {

		// Lifetime includes the delay, so a duration of 2 with a delay of 0.5 lasts 2.5 seconds.
		if (duration > 0.0f)
			Destroy(gameObject, duration + delayDuration);

		if (randomX)
		{
			if (Random.value > 0.5f)
			{
				moveX *= -1;
			}
		}

		if (soundEffect != string.Empty)
			AudioController.Play( soundEffect );
	}
	
	protected virtual void FixedUpdate () {

		if (followObject != null)
		{
			transform.position = followObject.transform.position;
		}
		else
		{
			transform.Translate( new Vector3( 
				( moveX * Time.deltaTime ), 
				( moveY * Time.deltaTime ), 
				( moveZ * Time.deltaTime ) ) );
			
			// Decay is applied per step, not per second, and can carry a speed past zero into
			// reverse.
			moveX -= decayX;
			moveY -= decayY;
			moveZ -= decayZ;
		}

		transform.localScale = Vector3.MoveTowards( transform.localScale, scaleMax, 
		                                           Time.deltaTime * scaleSpeed );
		// The scaling rate also decays, so growth can stall before reaching scaleMax.
		scaleSpeed -= scaleDecay;

		transform.Rotate(0.0f, rotateSpeed, 0.0f);

	}

	protected virtual void OnDestroy() {

		if (corpse != null)
			Instantiate(corpse, transform.position, Quaternion.Euler(0.0f, 0.0f, 0.0f));
	}
}
