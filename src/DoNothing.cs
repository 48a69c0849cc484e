using UnityEngine;

public class DoNothing : MonoBehaviour {

	/// <summary>
	/// Only writes a log line; it grants nothing.
	/// </summary>
	public void Gift()
	{
		Debug.Log("No gift now");
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
