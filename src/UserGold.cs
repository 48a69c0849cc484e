using UnityEngine;
using UnityEngine.UI;

public class UserGold : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rewritten every frame, so it follows any change to gold wherever that change is made.
		GetComponent<Text>().text=
			GameControl.control.gold.ToString();
	}
}
