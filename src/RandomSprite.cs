/*
 * Shows one sprite name chosen at random from spriteName. An empty array makes the lookup throw.
 */
using UnityEngine;

public class RandomSprite : MonoBehaviour 
{
	#region  Main Variables

	// Public
	public string[] spriteName;

	public int randomizer;

	#endregion

	#region  Main Functions

	void Start()
	{
		randomizer = Random.Range(0, spriteName.Length);
		GetComponent<tk2dSprite> ().spriteId = GetComponent<tk2dSprite> ().GetSpriteIdByName(spriteName[randomizer]);
	}

	#endregion
}
