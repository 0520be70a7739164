using UnityEngine;
using System.Collections;

public class ButtonPowerUp : MonoBehaviour {
	public GameObject objPlayer;
	
	// This class defines the action of the button when pressed
	
	// This Script is for Button Script used to Trigger Power Ups. This script controls the button animation. 
	
	public int slot; // Assign Slot: 1 2 3
	public int animationState; // 0 is idle 1 is goin big 2 is goin small

	void Awake () {
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
	}
	
	/// <summary>
	/// Pops the button on enable by growing it to 3x, then shrinking it back to 1x. At 15 units per
	/// second along the scale vector, each half takes about 0.23 s.
	/// </summary>
	void FixedUpdate() {
		
		// Button Animation Initiate
		if (animationState == 1) {
			transform.localScale = Vector3.MoveTowards(transform.localScale, new Vector3(3f, 3f, 3f), Time.deltaTime * 15f);
			if (transform.localScale.x >= 3f) {
				animationState = 2;
			}
		} 
		
		// Button Animation Terminator
		else if (animationState == 2) {
			transform.localScale = Vector3.MoveTowards(transform.localScale, new Vector3(1f, 1f, 1f), Time.deltaTime * 15f);
			
			if (transform.localScale.x <= 1f) {
				// Snaps to exactly 1 so every pop starts from the same size.
				transform.localScale = new Vector3(1f, 1f, 1f);
				animationState = 0;
			}
		}
		
	}
	void OnEnable () {
		// Each re-enable replays the pop.
		animationState = 1;
	}
	
	void OnPress() {
		if (objPlayer.GetComponent<PlayerController>().gameData.GetComponent<GameData>().controlType == 1) {
			Messenger.Broadcast("SwitchAllowMovement", false);
			// Movement is unlocked after 0.5 s even if the click never arrives.
			StartCoroutine(HardAllow(0.5f));
		}
	}

	void OnClick() {
		Messenger.Broadcast("UsePowerUp", slot);
		// Hidden after one use, so the button stays off until something re-enables it.
		gameObject.SetActive(false);
		Messenger.Broadcast("SwitchAllowMovement", true);
	}
	
	IEnumerator HardAllow (float delay) {
		yield return new WaitForSeconds(delay);
		Messenger.Broadcast("SwitchAllowMovement", true);
	}
}
