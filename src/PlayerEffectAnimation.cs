/*
 * Keeps a temporary effect object on the player's position each physics step and plays its
 * optional sound once. It destroys the object after duration seconds, or earlier when a StopEffect
 * broadcast carries its effectNum.
 */
using UnityEngine;

public class PlayerEffectAnimation : MonoBehaviour {
	
	public GameObject objPlayer;
	
	/// <summary>
	/// Matched against the StopEffect number; effects sharing a number stop together.
	/// </summary>
	public int effectNum;
	public string sound;
	
	public float spawnTime;
	public float duration;
	
	void Awake () {
		objPlayer = GameObject.FindGameObjectWithTag("Player Object");
	}
	
	void Start () {
		spawnTime = Time.time;
		Destroy(this.gameObject, duration);
		
		if (sound != string.Empty) {
			AudioController.Play(sound);
		}
	}
	
	void OnEnable() {
		Messenger.AddListener<int>("StopEffect", OnStopEffect);
	}
	
	void OnDisable() {
		Messenger.RemoveListener<int>("StopEffect", OnStopEffect);
	}
	
	void FixedUpdate () {
		transform.position = new Vector3(objPlayer.transform.position.x, objPlayer.transform.position.y, objPlayer.transform.position.z);
	}
	
	void OnStopEffect (int num) {
		if (num == effectNum) {
			if (Messenger.eventTable.ContainsKey("StopEffect")) {
				Messenger.RemoveListener<int>("StopEffect", OnStopEffect);
			}
			Destroy(this.gameObject);
		}
	}
}
