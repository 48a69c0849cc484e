/*
 * Offers steps for the ending screen that reveal the caption and titles, embolden them, play a
 * sound and show the stamp object; the class keeps no state, so each step can be called in any
 * order.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fin : MonoBehaviour {

	public GameObject caption2;
	public GameObject titles;

	public GameObject stamp;

	public AudioSource source;

	public void PlayLamp()
	{
		source.Play();
	}

	public void ActivateText()
	{
		caption2.SetActive(true);
		titles.SetActive(true);
	}

	public void MakeBold()
	{
		caption2.GetComponent<Text>().fontStyle = FontStyle.Bold;
		// Each call adds 4 more points, so repeated calls keep enlarging the text.
		caption2.GetComponent<Text>().fontSize+=4;
		titles.GetComponent<Text>().fontStyle = FontStyle.Bold;
		titles.GetComponent<Text>().fontSize+=4;
	}

	public void Load()
	{
		stamp.SetActive(true);
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
