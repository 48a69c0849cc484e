/*
 * Each time an OpenIAB inventory query succeeds, fills a text with a dictionary caption and the
 * store price of one product.
 */
using UnityEngine;
using UnityEngine.UI;
using OnePF;

public class PriceFromStore : MonoBehaviour
{
    public int skuId, staticPart = 41;

    public PriceFromStore()
    {
    }

    //set a SKU text and it's price

    public void ApplyStoreInfo(Inventory inventory)
    {
        // skuId indexes the game's product list; a product missing from the inventory shows two
        // dashes instead of a price.
        SkuDetails sku = inventory.GetSkuDetails(GameControl.control.SKU[skuId]);
        if (sku!=null)
        {
            GetComponent<Text>().text = ReadDictionary.dictionary.GetbyIndex(staticPart) +
                " " + sku.Price + sku.CurrencyCode;
        }
        else
        {
            GetComponent<Text>().text = "--";
        }
    }

    void Start()
    {
        OpenIABEventManager.queryInventorySucceededEvent += ApplyStoreInfo;
    }

    void OnDisable()
    {
        OpenIABEventManager.queryInventorySucceededEvent -= ApplyStoreInfo;
    }


    void Update()
    {
    }


}
