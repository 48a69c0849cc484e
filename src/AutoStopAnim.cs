using UnityEngine;

public class AutoStopAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Stop()
    {
        // Deactivates the whole object, not only its animation.
        gameObject.SetActive(false);
    }
}
