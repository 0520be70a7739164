/*
 * Picks a random clip from sounds at start and plays it on this object's AudioSource.
 */
using UnityEngine;

public class RandomAudioGenerator : MonoBehaviour {
	public AudioClip[] sounds;
	public int count;

	public int soundID;

	// Use this for initialization
	void Start () {
		count = sounds.Length;

		soundID = Random.Range (0, count);
		// On a null slot, step down to lower indices; if none remain, nothing plays.
		while (sounds[soundID] == null) {
			soundID--;
			if (soundID < 0)
				break;
		}

		if (soundID < 0)
			return;

		GetComponent<AudioSource>().clip = sounds[soundID];
		GetComponent<AudioSource>().Play();
	}
}
