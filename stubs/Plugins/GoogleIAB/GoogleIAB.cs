// Stand-in for Prime31's Google In-App Billing plug-in (outside plug-in, not in the repository): billing is reported supported, products carry no price, and every purchase answers unpaid.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	/// <summary>For tests only: when set, a purchase is granted instead of failing unpaid. Nothing in the game sets it.</summary>
	public static bool TestPurchaseSucceeds = false;

	// Products bought and not yet consumed (only a test's purchase can put one here).
	static Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
	static int orders = 0;

	public static void init(string publicKey)
	{
		Debug.Log("[billing] init: no store on this machine; billing answers as supported, purchases answer unpaid");
		Prime31.NextFrame.Run(GoogleIABManager.RaiseBillingSupported);
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("[billing] queryInventory: " + string.Join(", ", skus));
		List<GooglePurchase> purchases = new List<GooglePurchase>(owned.Values);
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo(sku));
		Prime31.NextFrame.Run(delegate { GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos); });
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("[billing] purchaseProduct: " + sku);
		if (owned.ContainsKey(sku))
		{
			Prime31.NextFrame.Run(delegate { GoogleIABManager.RaisePurchaseFailed("item already owned: " + sku); });
		}
		else if (TestPurchaseSucceeds)
		{
			GooglePurchase purchase = new GooglePurchase(sku, "test." + (++orders));
			owned[sku] = purchase;
			Prime31.NextFrame.Run(delegate { GoogleIABManager.RaisePurchaseSucceeded(purchase); });
		}
		else
		{
			Prime31.NextFrame.Run(delegate { GoogleIABManager.RaisePurchaseFailed("unpaid: no billing service on this machine"); });
		}
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("[billing] consumeProduct: " + sku);
		GooglePurchase purchase;
		if (owned.TryGetValue(sku, out purchase))
		{
			owned.Remove(sku);
			Prime31.NextFrame.Run(delegate { GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase); });
		}
		else
		{
			Prime31.NextFrame.Run(delegate { GoogleIABManager.RaiseConsumePurchaseFailed("item not owned: " + sku); });
		}
	}

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus)
			consumeProduct(sku);
	}
}

public class GooglePurchase
{
	public string productId;
	public string orderId;

	public GooglePurchase(string productId, string orderId)
	{
		this.productId = productId;
		this.orderId = orderId;
	}

	public override string ToString()
	{
		return "GooglePurchase " + productId + " order " + orderId;
	}
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price = string.Empty;
	public string description = string.Empty;

	public GoogleSkuInfo(string productId)
	{
		this.productId = productId;
		title = productId;
	}

	public override string ToString()
	{
		return "GoogleSkuInfo " + productId + " price '" + price + "'";
	}
}
