using UnityEngine;

public class DontDestroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // The object survives scene loads. Every load of a scene that contains it adds one more
        // surviving copy.
        DontDestroyOnLoad(gameObject);
	}
}
