/*
 * Moves a ground tile each physics step at a speed derived from the player's speed, never below
 * minSpeed. When the tile reaches z 0, it broadcasts SpawnGround once to chain the next tile, and
 * it destroys itself one ground length further on.
 */
using UnityEngine;

public class GroundScroll : MonoBehaviour {
	
	#region  Variables

	// Public
	[HideInInspector]
	public GameObject objPlayer;
	public GameObject levelController;
	public GameObject objGround;
	public GameObject tileSprite;
	[HideInInspector]
	public Vector3 offset;
	[HideInInspector]
	public Vector3 offsetSpeed;
	[HideInInspector]
	public float playerSpeed;
	[HideInInspector]
	public float scrollSpeed;		// ground scroll speed
	[HideInInspector]
	public float minSpeed;			// min ground scroll speed
	[HideInInspector]
	public int lastGround;
	public bool tiled;
	public float groundDistance;
	public bool isMiniGame;

	#endregion
	
	#region  Main Functions
	void Awake()
	{
		objPlayer = GameObject.FindGameObjectWithTag ("Player Object");
		levelController = GameObject.FindGameObjectWithTag ("Level Controller");
	}

	void Start()
	{
		playerSpeed = 100f;
		groundDistance = levelController.GetComponent<GroundSpawner> ().groundDistance;

		offset = Vector3.zero;
		// Set the speed of the ground
		offsetSpeed = new Vector3(0, 0, scrollSpeed);
	}

	void FixedUpdate ()
	{
		if (isMiniGame) 
		{
			scrollSpeed = 10f;
		} 
		else 
		{
			// Dividing by 40 turns player speed 400 into 10 units per step. The Translate calls
			// below do not scale by deltaTime.
			scrollSpeed = objPlayer.GetComponent<PlayerController>().playerSpeed / 40f;
		}

		if (scrollSpeed < minSpeed)
		{
			scrollSpeed = minSpeed;
		}
		offsetSpeed = new Vector3 (0, -scrollSpeed, 0);
		offset -= (offsetSpeed) * Time.deltaTime;

		if (isMiniGame) 
		{
			transform.Translate (offsetSpeed);
		} 
		else 
		{
			// The ground holds still while the player's current state is the Intro type, compared
			// by type name.
			if( objPlayer.GetComponent<PlayerController>().CurrentState.ToString() != typeof(PlayerController.Intro).ToString() )
				transform.Translate(offsetSpeed);
		}

		if (transform.position.z <= 0 && !tiled)
		{
			// Placing the next tile groundDistance past this one makes tiles abut, and tiled
			// limits this to one broadcast per tile.
			Messenger.Broadcast<float> ("SpawnGround", transform.position.z+groundDistance);
			tiled = true;
		}
		if(transform.position.z <= -groundDistance) 
		{
			Destroy(gameObject);
		}
	}
	#endregion
}
