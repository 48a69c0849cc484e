/*
 * Picks a congratulation message from how many tries the just-finished level took.
 */
using UnityEngine;
using UnityEngine.UI;

public class CongratulationText : MonoBehaviour {

    // Use this for initialization
	void Start () {
        int tries = GameControl.control.tries[Application.loadedLevel - 1];
        // 1–2 tries give entry 35, 3–4 give 36, 5–6 give 37, and any other count, including 0 or
        // 7+, gives 38.
        switch (tries)
        {
            case 1:
            case 2:
                GetComponent<Text>().text = ReadDictionary.dictionary.GetbyIndex(35);
                break;

            case 3:
            case 4:
                GetComponent<Text>().text = ReadDictionary.dictionary.GetbyIndex(36);
                break;
            case 5:
            case 6:
                GetComponent<Text>().text = ReadDictionary.dictionary.GetbyIndex(37);
                break;

            default:
                GetComponent<Text>().text = ReadDictionary.dictionary.GetbyIndex(38);
                break;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
