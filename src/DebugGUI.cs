using UnityEngine;
using UnityEngine.UI;

public class DebugGUI : MonoBehaviour {

    public static DebugGUI debuggui;

	// Use this for initialization
	void Awake () {
        // The last instance to wake becomes the static one. Log needs a Text on the same object.
        debuggui = this;
	}

    public void Log(string s)
    {
        gameObject.GetComponent<Text>().text = s;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
