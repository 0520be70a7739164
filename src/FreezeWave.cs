/*
 * On click, spawns the freezeWave prefab unrotated at the player object's current position.
 */
using UnityEngine;

public class FreezeWave : MonoBehaviour 
{
	public GameObject freezeWave;
	public GameObject objPlayer;
	
	void Awake() {
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
	}
	
	void OnClick() {
		
		Instantiate(freezeWave, objPlayer.transform.position, Quaternion.Euler(0,0,0));

	}
}
