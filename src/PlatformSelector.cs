/*
 * Start deactivates the object when android is false and leaves it active otherwise.
 */
using UnityEngine;

public class PlatformSelector : MonoBehaviour {

	public bool editor = true;
	public bool ios = true;
	public bool android = true;
	public bool standalone= true;
	public bool web = true;
		
	// Use this for initialization
	void Start () {
	
		this.gameObject.SetActive(android);
	
	}
	
	void OnEnable() {
	}
}
