/*
 * Shows one health icon of a row, where the icon at position healthNum stands for 20 health points
 * and is drawn full, broken or hidden according to the player's health. It refreshes in Start and
 * on each PlayerGainHealth or PlayerLoseHealth message, using the player object that Awake finds.
 */
using UnityEngine;

public class HealthUI : MonoBehaviour 
{
	public GameObject objPlayer;
	public float health;
	public int healthNum;
	public int fullSprite;
	public int halfSprite;
	
	//--------------------------------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------------------------
	void Awake () 
	{
		objPlayer = GameObject.FindGameObjectWithTag ("Player Object");
	}
		
	//--------------------------------------------------------------------------------------------------------------
	// Use this for initialization
	void Start () 
	{
		fullSprite = GetComponent<tk2dSprite>().GetSpriteIdByName("icon_pacifier");
		halfSprite = GetComponent<tk2dSprite>().GetSpriteIdByName("icon_pacifier_broken");
		
		CheckHealth();
	}
	
	void OnEnable ()
	{
		Messenger.AddListener ("PlayerGainHealth", CheckHealth);
		Messenger.AddListener ("PlayerLoseHealth", CheckHealth);
	}
	
	void OnDisable ()
	{
		Messenger.RemoveListener ("PlayerGainHealth", CheckHealth);
		Messenger.RemoveListener ("PlayerLoseHealth", CheckHealth);
	}
	
	void CheckHealth ()
	{
		health = objPlayer.GetComponent<PlayerController>().playerHealth;
		
		// Example with health 50 (2.5 units): icons 1 and 2 are full, icon 3 is broken since 2.5 >
		// 2, and icon 4 is hidden. With health 40, icon 3 is hidden, as 2.0 is not above 2.
		if (health/20f >= healthNum) 
		{
			renderer.enabled = true;
			ShowFull ();
		}
		else if (health/20f > (healthNum - 1)) 
		{
			renderer.enabled = true;
			ShowHalf();
		}
		else 
		{
			renderer.enabled = false;
		}
	}
	
	void ShowFull ()
	{
		GetComponent<tk2dSprite>().spriteId = fullSprite;
	}
	
	void ShowHalf ()
	{
		GetComponent<tk2dSprite>().spriteId = halfSprite;
	}
}
