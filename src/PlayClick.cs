/*
 * Plays one of three clips on one AudioSource. Each call swaps the clip and restarts playback,
 * cutting off any sound still playing.
 */
using UnityEngine;

public class PlayClick : MonoBehaviour {

	
	public AudioClip ClickSound;
	public AudioClip NoClickSound;
	public AudioClip goldFall;
	public AudioSource source;

	public void Play() {
		source.clip = ClickSound;
		source.Play();
	}
	
	public void PlayNo() {
		source.clip = NoClickSound;
		source.Play();
	}
	
	public void PlayGold() {
		source.clip = goldFall;
		source.Play();
	}
	
	private void Awake() {
		// Replaces any inspector-assigned source with this object's own AudioSource.
		source = GetComponent<AudioSource>();
		
	}
	
	private void Start () {
		
		 
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
