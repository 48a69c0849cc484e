/*
 * Replaces each listed Text's English content with its Russian entry from the shared dictionary,
 * once at Start, when isRussian is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnglishToRussian : MonoBehaviour {

    public bool isRussian = false;
    public List<GameObject> toTranslate = new List<GameObject>();
    public string Translate(string eng)
    {
        return ReadDictionary.dictionary.FindEnglish(eng).Russian;
    }

    public void TranslateAll()
    {
        if (isRussian)
            foreach (GameObject go in toTranslate)
            {
                print(go.GetComponent<Text>().text);
                // The current text is used as the English lookup key, so it must still hold
                // English when this runs. The value is logged before and after.
                go.GetComponent<Text>().text = Translate(go.GetComponent<Text>().text);
                print(go.GetComponent<Text>().text);
            }
    }
	// Use this for initialization
	void Start () {
        TranslateAll();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
