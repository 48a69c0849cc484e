using UnityEngine;

public class BuyClick : MonoBehaviour {
    public GameObject status;
    
    public void BuyItem(int itemtobuy)
    {
        // Assumes the buy buttons sit in strangers in item order, starting at buttonindex.
        SwitchGui.switchgui.strangers[itemtobuy + SwitchGui.switchgui.buttonindex].GetComponent<MoveZ>().ShowClick();
        status.GetComponent<HintPosition>().ShowMessage(ReadDictionary.dictionary.GetbyIndex(80));
        if (GameControl.control.Buy(itemtobuy))
        {
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
    
	// Update is called once per frame
	void Update () {
	
	}
}
