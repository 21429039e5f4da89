// Stand-in for Prime31's Google In-App Billing plug-in (outside plug-in, not in the repository): billing is reported supported, products carry no price, and every purchase answers unpaid.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Debug.Log("[billing] init: no store on this machine; billing answers as supported, purchases answer unpaid");
		Prime31.NextFrame.Run(GoogleIABManager.RaiseBillingSupported);
	}

	// No purchase is ever made here, so the inventory holds none.
	public static void queryInventory(string[] skus)
	{
		Debug.Log("[billing] queryInventory: " + string.Join(", ", skus));
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo(sku));
		Prime31.NextFrame.Run(delegate { GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), infos); });
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("[billing] purchaseProduct: " + sku);
		Prime31.NextFrame.Run(delegate { GoogleIABManager.RaisePurchaseFailed("unpaid: no billing service on this machine"); });
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("[billing] consumeProduct: " + sku);
		Prime31.NextFrame.Run(delegate { GoogleIABManager.RaiseConsumePurchaseFailed("item not owned: " + sku); });
	}

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus)
			consumeProduct(sku);
	}
}

// A bought product; none is ever made here.
public class GooglePurchase
{
	public string productId;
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
