/*
 * Switches the music when scene 2 loads.
 */
using UnityEngine;

public class ChangeMusic : MonoBehaviour {

	private AudioSource source; // the player's music

	public AudioClip level2Music;

	void Awake () {
		source = GetComponent<AudioSource>();
	}
	
	void OnLevelWasLoaded(int level) {
		// Other scene indices keep the current clip playing.
		if (level == 2) {
			source.clip = level2Music;
			source.Play();
		}
	}
}
