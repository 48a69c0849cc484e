using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemPurchased : MonoBehaviour {

	//For product identification it's better to use its name so 
	//if our app is in multiple stores (App store, Google play, Windows Store) 
	/*we don't have to worry about getting product Id for each store or different versions of the app*/
	[Header("SKU")]
	[SerializeField]private string SKU = string.Empty;

    public GameObject buybutton;

    public Color colorOff;

    public List<GameObject> texts = new List<GameObject>();

    static UnityAction bc = null;

    public void WasPurchased(bool was) 
	{
		/*If it passed check - purchase, 
		 the buy button only plays a refusal sound and its texts are greyed out*/
		if(was == true)
		{
            // RemoveAllListeners does not touch inspector-set listeners, so the first persistent
            // one is switched off separately.
            buybutton.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
            buybutton.GetComponent<Button>().onClick.RemoveAllListeners();

            buybutton.GetComponent<Button>().onClick.AddListener(delegate { GameObject.Find("Canvas").GetComponent<PlayClick>().PlayNo(); });



            foreach (GameObject t in texts)
            {
                t.GetComponent<Text>().color = colorOff;
            }
        }
	}

	public void ChekPurchase()
	{
		// Only a true result changes the button. A false result leaves it as set up.
		WasPurchased(GameControl.control.purchasesContains(SKU));//The method checks if product was already purchased
	}

	void Start () {
        ChekPurchase();

	}
}
