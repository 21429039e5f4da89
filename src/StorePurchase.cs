using System;
using UnityEngine;
using System.Text.RegularExpressions;
using PlayHaven;
using System.Collections.Generic;
using P31RestKit.MiniJSON;

public class StorePurchase : MonoBehaviour
{
	private enum PurchaseType
	{
		IAP,
		VGP,
		IAPConsume
	}

	public static StorePurchase Instance = null;
	public static bool FromStore = false;

#if !UNITY_EDITOR

    private static bool ALWAYS_FAIL_CONSUME = false;

    public static bool m_isbillingSupported = false;
	
	public static string RalletecGameID = "RALLETEC_GAME_ID";
	public static string WicoreGameID = "WICORE_GAME_ID";
	public static string WicoreGameTitle = "WICORE_GAME_TITLE";
	public static int[] WiCoreItemPrices = new [] {10, 20, 30, 40,	60, 20, 30, 40};
	public static string[] WiCoreItemsID = new [] {"24290","24298", "24296", "24294", "24292","24300", "24302", "24304"};


    public string m_androidStoreKey;

    private List<ProductDetail> productDetailList = new List<ProductDetail>();

    private PurchaseType m_purchaseType;
    private Purchase m_lastPurchase;

#endif

    #region Delegates
	
	public delegate bool VGPStartCallback(string productId);
	public delegate void PurchaseResultCallback(PurchaseResult result, string productId, int quantity);
	public delegate void ProductsDetailCallback(PurchaseResult result, List<ProductDetail> productsDetail);
    public delegate void BillingSupportedCallback(PurchaseResult result);
	public delegate void PendingConsumeCallback(string[] products);
	
	public static event VGPStartCallback vgpStartCallback;
	public static event PurchaseResultCallback purchaseCallback;
	public static event ProductsDetailCallback productDetailCallback;
    public static event BillingSupportedCallback billingSupportedCallback;
	public static event PendingConsumeCallback pendingConsumeCallback;
	
	#endregion

	#region Params

    public class ProductDetail
    {
        public string m_productId = string.Empty;
        public string m_title = string.Empty;
        public string m_description = string.Empty;
        public string m_price = string.Empty;
        public string m_currencySymbol = string.Empty;
    }

    public enum PurchaseResult
    {
        Success,
        Cancel,
        Fail,
		ConsumeProductFail,
		SuccessConsume,
		FailConsume
    }

#endregion

	void Awake()
	{
		DontDestroyOnLoad(this);
		Instance = this;
	}

	void Start()
	{
		Instance.Initialize();
	}
	
	void Initialize()
	{
#if !UNITY_EDITOR
        if (PlayHavenManager.instance)
        {
		    PlayHavenManager.instance.OnPurchasePresented += OnVGPPresented;
        }
		
		RegisterStoreKitCallbacks();
		GoogleIAB.init(m_androidStoreKey);

#endif
	}

	void Update()
	{
	}

#if !UNITY_EDITOR	
	
	void OnVGPPresented(int requestId, Purchase purchase)
	{		
		Instance.m_lastPurchase = purchase;
		Instance.m_purchaseType = PurchaseType.VGP;
		Instance.m_lastPurchase.quantity = 1;
		
		Debug.Log("OnVGPPresented: requestId:" + requestId + " purchase data: " + purchase);
		if (vgpStartCallback != null)
		{
			bool result = vgpStartCallback(purchase.productIdentifier);
			if(result)
			{
				Instance.PlatformPurchase(purchase.productIdentifier, purchase.quantity);
			}	

		}		
	}

	public void PurchaseIAP(string productId, int quantity)
	{		
		m_lastPurchase = new Purchase();
		m_lastPurchase.productIdentifier = productId;
		m_lastPurchase.quantity = quantity;
		m_lastPurchase.receipt = string.Empty;
		
		m_purchaseType = PurchaseType.IAP;

		PlatformPurchase(productId, quantity);		
	}
	
	public void GetProductsDetails(string[] productsId)
	{
		if (productsId == null)
		{
			return;					
		}
		
		GoogleIAB.queryInventory(productsId);
	}
	
	void PlatformPurchase(string productId, int quantity)
	{		
		Debug.Log("Purchase **************************************Samsung");

		if (quantity != 1)
		{
			Debug.LogError("Android only support quantity of 1 when buying. Current quantity: "+quantity+". Will set it to 1 !!");
			quantity = 1;
		}
		if (m_isbillingSupported)
		{
			Debug.Log("can makepayment,so will try to purchase this item");
			GoogleIAB.purchaseProduct(productId);
		}
		else
		{
			Debug.Log("Billing is not supported");
			FinishPurchase(PurchaseResult.Fail);

		}
	}
	
	public void ConsumeItem(string productId)
	{
		if (m_isbillingSupported)
		{
			m_lastPurchase = new Purchase();
			m_lastPurchase.productIdentifier = productId;
			m_lastPurchase.quantity = 1;
			m_lastPurchase.receipt = string.Empty;
			
			m_purchaseType = PurchaseType.IAPConsume;
			
			GoogleIAB.consumeProduct(productId);
		}
		else
		{
			Debug.Log("Billing is not supported");
			FinishPurchase(PurchaseResult.Fail);
			
		}
	}

	public void ConsumeItems(string[] productsId)
	{
		if (productsId == null || productsId.Length == 0)
		{
			return;					
		}
		
		if (m_isbillingSupported)
		{
			m_lastPurchase = null;
			m_purchaseType = PurchaseType.IAPConsume;	
			
			GoogleIAB.consumeProducts(productsId);
		}
		else
		{
			Debug.Log("Billing is not supported");
			FinishPurchase(PurchaseResult.Fail);
			
		}
	}
	
	void FinishPurchase(PurchaseResult result)
	{
		PurchaseResolution purchaseResolution;
		
		switch(result)
		{
			case PurchaseResult.Success:
				purchaseResolution = PurchaseResolution.Buy;
				break;
			
			case PurchaseResult.Cancel:
				purchaseResolution = PurchaseResolution.Cancel;
				break;
				
			default :
				purchaseResolution = PurchaseResolution.Error;
				break;
		}
		
		// gen resolution for VGP/IAP,open user game after dismiss VGP/consume IAP
		switch(m_purchaseType)
		{
		case PurchaseType.IAP:
			FinishIAP(purchaseResolution);
			break;
		case PurchaseType.VGP:
			FinishVGP(purchaseResolution);
			break;
		case PurchaseType.IAPConsume:
			FinishIAP(purchaseResolution);
			break;
		}
		
		// distinguish consume-product-success & consume-product-fail from others when calling the delegate
		if(m_purchaseType == PurchaseType.IAPConsume)
		{
			switch(result)
			{
			case PurchaseResult.Success:
				result = PurchaseResult.SuccessConsume;
				break;
			case PurchaseResult.Fail:
				result = PurchaseResult.FailConsume;
				break;
			}
		}
		if (purchaseCallback != null)
		{
			if(m_lastPurchase != null)
			{
				purchaseCallback(result, m_lastPurchase.productIdentifier,m_lastPurchase.quantity);
			}
			else 
			{
				purchaseCallback(result, string.Empty, 1);
			}
		}
		
		// clear temp data
		m_lastPurchase = null;		
	}
	
	void FinishIAP(PurchaseResolution resolution)
	{
	}
	
	void FinishVGP(PurchaseResolution resolution)
	{
		Debug.Log("dismiss VGP and allow gameflow for: " + m_lastPurchase + " with resolution " + resolution);		
		if (PlayHavenManager.instance)
		{
			PlayHavenManager.instance.ProductPurchaseResolutionRequest(resolution);
		}
	}

	void RegisterStoreKitCallbacks()
	{
		// Listens to all the billing events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		m_isbillingSupported = true;
		
		if (billingSupportedCallback != null)
		{
			billingSupportedCallback(PurchaseResult.Success);			
		}
	}
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
		m_isbillingSupported = false;
		
		if (billingSupportedCallback != null)
		{
			billingSupportedCallback(PurchaseResult.Fail);			
		}
	}
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( "queryInventorySucceededEvent" );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// Consume pendings item
		if (pendingConsumeCallback != null)
		{
			List<string> items = new List<string>();
			foreach (var purchase in	purchases)
			{
				items.Add(purchase.productId);
			}
			
			if (items.Count > 0)
			{
				pendingConsumeCallback(items.ToArray());
			}
		}
		
		// Product details
		if (productDetailCallback != null)
		{
			List<ProductDetail> productsDetail = new List<ProductDetail>();
			
			Regex regexNumber = new Regex(@"([\d,.]+)");
			Regex regexChar = new Regex(@"([^0-9\.]+)");
			
			foreach(var sku in skus)
			{
				Debug.Log("queryInventory: " + sku);

				string price = sku.price;
				string currSymbol = string.Empty;
				
				price = price.TrimStart(' ');
				price = price.TrimEnd(' ');
				
				try
				{
					string[] parts = price.Split(' ', '\u00A0');
					
					if (parts.Length > 1)
					{
						// E.g: U$ 9.99
						currSymbol = parts[0];
						price = parts[1];
					}
					else
					{
						string originalPrice = price;
						
						Match match = regexNumber.Match(originalPrice);
						if (match.Success)
						{
							price = match.Groups[1].Value;
						}
						
						match = regexChar.Match(originalPrice);
						if (match.Success)
						{
							currSymbol = match.Groups[1].Value;
						}
					}
				}
				catch (Exception e)
				{
					Debug.LogError("can't parse currency. e: " + e.Message);
				}
				
				ProductDetail detail = new ProductDetail();				
				detail.m_currencySymbol = currSymbol;
				detail.m_description = sku.description;
				detail.m_price = price;
				detail.m_productId = sku.productId;
				detail.m_title = sku.title;
				
				productsDetail.Add(detail);
			}	
			
			productDetailCallback(PurchaseResult.Success, productsDetail);		
		}						
	}
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		
		if (productDetailCallback != null)
		{
			List<ProductDetail> productsDetail = new List<ProductDetail>();
			productDetailCallback(PurchaseResult.Fail, productsDetail);		
		}
	}
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{		
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		
		if(ALWAYS_FAIL_CONSUME)
		{
			Instance.FinishPurchase(PurchaseResult.ConsumeProductFail);
		}
		else
		{
			GoogleIAB.consumeProduct(purchase.productId);
		}
	}
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		Instance.FinishPurchase(PurchaseResult.Fail); // need to finish when purchase fail to clear data
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		
		if(m_lastPurchase == null)
		{
			m_lastPurchase = new Purchase();
			m_lastPurchase.productIdentifier = purchase.productId;
			m_lastPurchase.quantity = 1;
			m_lastPurchase.receipt = string.Empty;
		}
		
		Instance.FinishPurchase(PurchaseResult.Success);
	}
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		Instance.FinishPurchase(PurchaseResult.ConsumeProductFail);
	}

#endif

}
