/*
 * Shows a purchase button's caption from a dictionary entry, adding the store price for its SKU
 * when one is known, and starts a purchase through GameControl after logging the attempt with the
 * current level name. The caption is set in Start and again on every OnStoreInfoGot event until
 * the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using OnePF;

public class Buy : MonoBehaviour {

	public int skuId;

	public GameObject text;
	public int staticPart = 41;

	public void ApplyStoreInfo()
	{
		// With an empty price string the caption is the dictionary text alone, with no trailing
		// space.
		if(GameControl.control.StorePrice(skuId)!=string.Empty)
		{
			text.GetComponent<UnityEngine.UI.Text>().text = ReadDictionary.dictionary.GetbyIndex(staticPart)+ " " +
			GameControl.control.StorePrice(skuId);
		}else
		{
			text.GetComponent<UnityEngine.UI.Text>().text = ReadDictionary.dictionary.GetbyIndex(staticPart);
		}
	}

	public void Purchase()
	{
		GameControl.control.LogEvent("Try to purchase", new Dictionary<string, string> {
			{ "Level: ", GameControl.control.levelName}
		});
		GameControl.control.Buy(skuId);
	}

	void Start () {
		ApplyStoreInfo();
		GameControl.control.OnStoreInfoGot+=ApplyStoreInfo;
	}

	void OnDisable()
	{
		GameControl.control.OnStoreInfoGot-=ApplyStoreInfo;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
