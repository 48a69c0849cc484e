/*
 * Plays the stamp's sound, reveals a button, and starts loading scene build index 1 asynchronously
 * without waiting for it.
 */
using UnityEngine;

public class FinStamp : MonoBehaviour {

	public GameObject button;

	public AudioSource source;

	public void Play()
	{
		source.Play();
	}

	public void EnableLoad()
	{
		button.SetActive(true);
	}

	public void LoadMenu()
	{
		 UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
