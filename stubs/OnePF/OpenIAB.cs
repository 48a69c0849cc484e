// Stand-in for the OpenIAB app store plug-in. It answers unpaid: the inventory has no prices and no
// purchases, a purchase ends in purchaseFailedEvent and a restore finds nothing. Only a test's own
// call to StoreStandIn may give it products with prices or let a purchase succeed. A consumed
// purchase leaves the inventory; a restore answers on the next frame with purchaseSucceededEvent for
// each purchase the inventory holds.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public class Options { }

	public class SkuDetails
	{
		public string Sku, Price, CurrencyCode;
	}

	public class Purchase
	{
		public string Sku;
	}

	public class Inventory
	{
		internal Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();
		internal List<string> purchases = new List<string>();
		public SkuDetails GetSkuDetails(string sku) { return details.TryGetValue(sku, out SkuDetails d) ? d : null; }
		public bool HasPurchase(string sku) { return purchases.Contains(sku); }
	}

	public static class OpenIABEventManager
	{
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		internal static void Inventory(Inventory i) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(i); }
		internal static void Bought(Purchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
		internal static void Failed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	}

	public static class OpenIAB
	{
		internal static Inventory inventory = new Inventory();
		public static void init(Options options) { Debug.Log("Store: started"); }
		public static void queryInventory(string[] skus) { OpenIABEventManager.Inventory(inventory); }
		public static void purchaseProduct(string sku)
		{
			if (StoreStandIn.purchasesSucceed)
			{
				inventory.purchases.Add(sku);
				OpenIABEventManager.Bought(new Purchase { Sku = sku });
			}
			else OpenIABEventManager.Failed("Store: purchase of " + sku + " not paid");
		}
		public static void consumeProduct(Purchase purchase) { inventory.purchases.Remove(purchase.Sku); }
		public static void restoreTransactions()
		{
			Engine.answers.Add(() =>
			{
				foreach (string sku in inventory.purchases.ToArray()) OpenIABEventManager.Bought(new Purchase { Sku = sku });
			});
		}
	}

	/// <summary>For tests only: what a paying store would answer.</summary>
	public static class StoreStandIn
	{
		public static bool purchasesSucceed;
		public static void AddProduct(string sku, string price, string currency)
		{
			OpenIAB.inventory.details[sku] = new SkuDetails { Sku = sku, Price = price, CurrencyCode = currency };
		}
		public static void Clear() { OpenIAB.inventory = new Inventory(); purchasesSucceed = false; }
	}
}
