/*
 * Greys out a shop entry and makes its buy button stop responding.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DisableMe : MonoBehaviour {
    public Color colorOn;
    public Color colorOff;
    public List<GameObject> texts = new List<GameObject>();
    public GameObject buybutton;

    public void DoDisable()
    {
        foreach (GameObject go in texts)
        {
            go.GetComponent<Text>().color = colorOff;
        }
        // The texts are recolored first. Then all runtime listeners are removed, so clicks no
        // longer reach any buy handler added by code.
        buybutton.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
