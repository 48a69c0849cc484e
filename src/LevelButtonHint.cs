/*
 * Shows a localized hint under the level buttons. When the pointer enters a button, the color from
 * its ComboIndicator is mapped to a ReadDictionary entry and written into the buttonhint text.
 * Leaving the button blanks the text again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class LevelButtonHint: MonoBehaviour {

    static Dictionary<string,int> be;

    public Text buttonhint;

    public void SetHintText(string t)
    {
        buttonhint.text = t;
    }

    /// <summary>
    /// Black and any unlisted color fall back to the same entry as Orange, while Brown yields an
    /// empty string and so shows no hint.
    /// </summary>
    public string HintOnLevelColor(string c)
    {
        switch (c)
        {
            case ("Green"):
                return ReadDictionary.dictionary.GetbyIndex(48);
            case ("Red"):
                return ReadDictionary.dictionary.GetbyIndex(49);
            case ("Dark blue"):
                return ReadDictionary.dictionary.GetbyIndex(50);
            case ("Orange"):
                return ReadDictionary.dictionary.GetbyIndex(51);
            case ("Purple"):
                return ReadDictionary.dictionary.GetbyIndex(52);
            case ("Black"):
                return ReadDictionary.dictionary.GetbyIndex(51);
            case ("Brown"):
                return string.Empty;
            default:
                return ReadDictionary.dictionary.GetbyIndex(51);
        }
    }

    public void onButtonEnter(GameObject g)
    {
        string c = g.GetComponent<ComboIndicator>().color;
        SetHintText(HintOnLevelColor(c));
    }

    public void onButtonExit()
    {
        SetHintText(" ");
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
