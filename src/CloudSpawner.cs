/*
 * Spawns clouds at a random x, fixed height and depth while the chapter is below 3. In the
 * mini-game, clouds are timed by random delays. Otherwise, they are spaced by the player's run
 * distance.
 */
using UnityEngine;
using System.Collections;

public class CloudSpawner : MonoBehaviour {
	
	#region  Variables

	// Public
	public GameObject gameData;
	public GameObject objPlayer;
	public GameObject objCloud;
	public bool isSpawningCloud;
	public float cloudCooldown;

	public float lastCloud;
	public bool isMiniGame;

	#endregion
	
	#region  Main Functions

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag ("Game Data");
		objPlayer = GameObject.FindGameObjectWithTag ("Player Object");
	}

	void Start () 
	{
		isMiniGame = gameData.GetComponent<GameData> ().isMiniGame;

		if (gameData.GetComponent<GameData>().chapter < 3) 
		{
			isSpawningCloud = true;
			StartCoroutine (TimedCloudSpawner (cloudCooldown));
		}
	}

	// Cloud spawner
	private IEnumerator TimedCloudSpawner(float cd)
	{
		// Starting one cooldown below zero spawns the first cloud once run distance passes zero.
		// For example, cd 50 gives -50, so distance 10 spawns and moves the threshold to 60.
		lastCloud = -cd;
		while( isSpawningCloud )
		{
			yield return new WaitForSeconds (0.5f);
			if (isMiniGame) 
			{
				yield return new WaitForSeconds (Random.Range(0.5f, 1.5f));
				// The flag is set on the source object before cloning, so each new cloud copies
				// it.
				objCloud.GetComponent<CloudController> ().isMiniGame = isMiniGame;
				Instantiate (objCloud, new Vector3 (Random.Range (-100f, 50f), 50f, 200f), Quaternion.Euler (0, 0, 0));
			} 
			else 
			{
				if (objPlayer.GetComponent<PlayerController> ().runDistance > lastCloud + cd) 
				{
					lastCloud = objPlayer.GetComponent<PlayerController> ().runDistance;
					Instantiate (objCloud, new Vector3 (Random.Range (-100f, 50f), 50f, 200f), Quaternion.Euler (0, 0, 0));
				}
			}
		}
	}
	
	#endregion

}
