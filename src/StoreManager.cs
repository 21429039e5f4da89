/*
 * Builds the game's shop catalogue from the item-shop server and tracks gem packs that are bought
 * with real money. Initialize runs only once billing is reported supported, and it runs at most
 * once. It matches each server item to a StoreItem child of this object and fills the consumable,
 * upgrade, unlock and premium lists, plus a map from store product id to StoreItem for gem packs.
 * Gem-pack prices come back later through the product-detail callback, which fills m_GemsPack.
 * Purchase callbacks then credit jewels and manage popups. The On...Bought methods write a bought
 * item to the save slot, save, refresh every balance widget and report the purchase to analytics.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class StoreManager : MonoSingleton<StoreManager>
{
	
	/// <summary>
	/// Records why gem packs are or are not available. Initialize resets it to NoErrors, sets it to
	/// CallbackNotReceived when a product-detail request goes out, and sets it to
	/// NoInternetConnection when offline. HandleProductDetailCallback overwrites it with the
	/// outcome.
	/// </summary>
	public           enum                        EStoreErrorType
    {
        NoErrors,
        iTunesProductDetailCallbackNotReceived,
        iTunesProductDetailCallbackFailed,
        iTunesProductDetailListIsEmpty,
        JumpGameServerPriceCantBeConvertedInFloat,
        NoInternetConnection
    };
	
    /// <summary>
    /// Starts true and changes only in CheckStoreItems. It is true when at least one item list is
    /// non-empty.
    /// </summary>
    private bool						m_bStoreAvailable = true;
    /// <summary>
    /// Set true only by a successful product-detail callback, even when that result holds no
    /// products. While it is false, GetDataOnWifiEnable will request product details again.
    /// </summary>
    private bool                        m_bGemsPackAvailable;
    private EStoreErrorType             m_eErrorType;
	
    public	bool	 					IsStoreAvailable 	{ get { return m_bStoreAvailable; } }
    public  bool                        GemsPackAvailable   { get { return m_bGemsPackAvailable; } }
    public  EStoreErrorType             ErrorType           { get { return m_eErrorType; } }
	
    /// <summary>
    /// Three lookups over the StoreItem children, built in Awake. Initialize matches each server
    /// item by ID first, then by Name1, then by Name2. A StoreItem can therefore be reached by name
    /// even when another child already holds its ID.
    /// </summary>
    private             Dictionary<int,StoreItem>		m_StoreItemsByID;
    private             Dictionary<string,StoreItem>	m_StoreItemsByName1;
    private             Dictionary<string,StoreItem>	m_StoreItemsByName2;

    /// <summary>
    /// Maps store product id (a fixed prefix plus the server name) to its StoreItem, and holds gem
    /// packs only. m_ProductsId is a snapshot of these keys, taken once in Initialize and sent with
    /// every product-detail request.
    /// </summary>
    private  Dictionary<string,   StoreItem>        m_StoreProducts;
    private  string[]                               m_ProductsId;
    // Vserv Plugin
    private VservPlugin vservPlugin;

    /// <summary>
    /// The four item lists stay null until Initialize builds them. m_GemsPack stays null until the
    /// first successful product-detail callback. Every getter and counter below checks for null for
    /// this reason.
    /// </summary>
    public List<Consumable>             m_Consumables;
    public List<Upgrade>                m_Upgrades;
    public List<Unlock>                 m_Unlocks;
    public List<Premium>                m_Premiums;
    public List<GemsPack>               m_GemsPack;

	/// <summary>
	/// Makes Initialize build the catalogue only once, although both Start and the billing-support
	/// callback call it.
	/// </summary>
	private	bool					m_bItemsInfoDownloaded = false;
	
	
	private bool check = false;
	
	/// <summary>
	/// Builds the three StoreItem lookups from this object's direct children. The item lists start
	/// null, so the rest of the class treats them as not yet loaded.
	/// </summary>
	private 	   void  Awake() 
	{
		UnityEngine.Debug.Log("StoreManager :: Awake");
		
		// Keeps this object across scene loads, so the built lists and the static event
		// subscriptions made in Start stay valid after the scene changes.
		DontDestroyOnLoad(gameObject);
		m_bItemsInfoDownloaded = false;
		m_bGemsPackAvailable = false;
		
		m_Consumables = null;
		m_Upgrades = null;
		m_Unlocks = null;
		m_Premiums = null;
		m_GemsPack = null;
		m_StoreProducts = null;
		m_ProductsId = null;
		
		// Récupère les objets Uiitem associé au script du store.
		m_StoreItemsByID = new Dictionary<int, StoreItem>();
		m_StoreItemsByName1 = new Dictionary<string, StoreItem>();
		m_StoreItemsByName2 = new Dictionary<string, StoreItem>();
		
        // Each direct child is read as a StoreItem. A duplicate ID or name is only logged: the
        // first child keeps the entry, and later children with the same key are reachable only
        // through the other two keys.
        foreach (Transform child in transform)
        {
			StoreItem itemInfo = child.gameObject.GetComponent<StoreItem>();
			
			if (!m_StoreItemsByID.ContainsKey(itemInfo.m_AndroidItemID))
           		m_StoreItemsByID.Add (itemInfo.m_AndroidItemID, itemInfo);
			else
				UnityEngine.Debug.LogWarning("There is already an item ID:" + itemInfo.m_AndroidItemID + " in the StoreItem list");
			
			if (!m_StoreItemsByName1.ContainsKey(itemInfo.m_Name1))
           		m_StoreItemsByName1.Add (itemInfo.m_Name1, itemInfo);
			else
				UnityEngine.Debug.LogWarning("There is already an item name1:" + itemInfo.m_Name1 + " in the StoreItem list");
			
			if (!m_StoreItemsByName2.ContainsKey(itemInfo.m_Name2))
           		m_StoreItemsByName2.Add (itemInfo.m_Name2, itemInfo);
			else
				UnityEngine.Debug.LogWarning("There is already an item name2:" + itemInfo.m_Name2 + " in the StoreItem list");
        }
	}
	
    /// <summary>
    /// Tries to build the catalogue, then attaches handlers to StorePurchase's static events. Each
    /// call to Start adds one more subscription, because the handlers are attached with += and
    /// never removed here.
    /// </summary>
    private void Start()
    {
        Initialize();
        UnityEngine.Debug.Log("*****************Start() : Storemanager()");

        // attach our event handler
        StorePurchase.purchaseCallback += HandleStorePurchaseCallback;
        StorePurchase.productDetailCallback += HandleProductDetailCallback;
        StorePurchase.vgpStartCallback += HandleVGPStartCallback;
        StorePurchase.billingSupportedCallback += HandleBillingSupportCallback;
        StorePurchase.pendingConsumeCallback += HandleStorePurchasependingConsumeCallback;
    }

    /// <summary>
    /// Sends the ids of products reported as bought but not yet consumed straight back to
    /// StorePurchase for consumption.
    /// </summary>
    private void HandleStorePurchasependingConsumeCallback(string[] products)
    {
        StorePurchase.Instance.ConsumeItems(products);
    }

    /// <summary>
    /// The return value tells the caller whether a purchase may start. An id counts as already
    /// owned only when PlayerPrefs holds a key for it (written after a successful purchase) and its
    /// StoreItem has m_Rebuyable false. Ids missing from m_StoreProducts default to rebuyable. For
    /// example, a pack bought once whose StoreItem is not rebuyable returns false and shows the
    /// already-bought popup; any other case shows a wait popup and returns true.
    /// </summary>
    public bool HandleVGPStartCallback(string productId)
    {
        UnityEngine.Debug.Log("HandleVGPStartCallback - productId is:" + productId);
        bool isRebuyable = true;

        if (PlayerPrefs.HasKey(productId))
        {
            if (m_StoreProducts != null && m_StoreProducts.ContainsKey(productId))
            {
                isRebuyable = m_StoreProducts[productId].m_Rebuyable;
            }

        }

        if (isRebuyable)
        {
            // Popups go to the main menu when there is no HudShopsManager or its current shop is
            // the menu shop, and to the HUD shop otherwise. The same routing is repeated below.
            if (HudShopsManager.Instance == null || (HudShopsManager.Instance != null && HudShopsManager.Instance.CurrentShop == HudShopsManager.EShopType.HudMenuShop))
            {
                if (MonoSingleton<SRC_MainMenu>.Instance != null)
                {
                    MonoSingleton<SRC_MainMenu>.Instance.ShowWaitPopup();
                }
            }
            else
            {
                HudShopsManager.Instance.ShowWaitPopup();
            }


            return true;
        }

        if (HudShopsManager.Instance == null || HudShopsManager.Instance != null && HudShopsManager.Instance.CurrentShop == HudShopsManager.EShopType.HudMenuShop)
        {
            if( MonoSingleton<SRC_MainMenu>.Instance != null )
            {
                MonoSingleton<SRC_MainMenu>.Instance.ShowAlreadyBoughtPopUp();
            }
        }
        else
        {
            HudShopsManager.Instance.ShowAlreadyBoughtPopUp();
        }

        return false;
    }

	/// <summary>
	/// Handles the asynchronous answer to GetProductsDetails. On success, m_GemsPack is replaced by
	/// a new list, so a repeated request does not add duplicates. Each returned product becomes a
	/// GemsPack only if its id is a key in m_StoreProducts. The price, currency symbol, title and
	/// description come from the store result; the pack type, quantity and discount come from the
	/// matching StoreItem.
	/// </summary>
	public void HandleProductDetailCallback(StorePurchase.PurchaseResult result, List<StorePurchase.ProductDetail> productsDetail)
    {
        UnityEngine.Debug.Log("Product detail result:" + result);
        if (result == StorePurchase.PurchaseResult.Success)
        {
            UnityEngine.Debug.Log("StorePurchase.PurchaseResult.Success");
            m_bGemsPackAvailable = true;

            if (productsDetail.Count > 0)
            {
                UnityEngine.Debug.Log("EStoreErrorType.NoErrors:" + productsDetail.Count);
                m_eErrorType = EStoreErrorType.NoErrors;
            }
            else
            {
                m_eErrorType = EStoreErrorType.iTunesProductDetailListIsEmpty;
            }

            // An empty product list still counts as success: the gem packs are marked available,
            // m_GemsPack ends up empty, and the error type becomes ProductDetailListIsEmpty.
            m_GemsPack = new List<GemsPack>();
            StoreItem storeItem = null;
            foreach (StorePurchase.ProductDetail p in productsDetail)
            {
                UnityEngine.Debug.Log("My Melmevik productsDetail[i]:" + p.m_price);
                UnityEngine.Debug.Log("My Melmevik productsDetail[i].productid:" + p.m_productId);
                UnityEngine.Debug.Log("My Melmevik p.m_productId:" + p.m_productId);
                if (m_StoreProducts.TryGetValue(p.m_productId, out storeItem))
                {
                    UnityEngine.Debug.Log("My Melmevik Price p.m_price:" + p.m_price);

                    GemsPack gemsPack = new GemsPack(p.m_price, storeItem.m_GemsPackType, p.m_productId, p.m_currencySymbol, storeItem.Quantity, p.m_description, p.m_title);
                    gemsPack.OnDiscount = storeItem.IsOnDiscount;
                    gemsPack.DiscountText = storeItem.DiscountText;
                    m_GemsPack.Add(gemsPack);
                }
                else
                {
                    UnityEngine.Debug.Log("My Melmevik p.m_productId:" + p.m_productId + "not found    Product count : " + m_StoreProducts.Count);
                }

            }

        }
        else
        {
            UnityEngine.Debug.Log("EStoreErrorType.iTunesProductDetailCallbackFailed");
            // On failure, m_GemsPack keeps whatever an earlier success stored, but
            // GemsPackAvailable becomes false so that a later retry is allowed.
            m_eErrorType = EStoreErrorType.iTunesProductDetailCallbackFailed;
            m_bGemsPackAvailable = false;
            UnityEngine.Debug.LogWarning("Warning! Product detail result:" + result);
        }

        // Initialize sets FromStore false before it requests details. When the flag is true, the
        // gem panel in the HUD shop is shown once the details have been processed.
        if (StorePurchase.FromStore)
        {
            MonoSingleton<HudShop>.Instance.m_GemsPackDiscountsAmount.transform.parent.GetComponent<SRC_ShowAndHide>().ShowGemPanel();
        }

    }

    /// <summary>
    /// Each quantity unit is worth pack.Quantity jewels, so buying 2 units of a pack whose Quantity
    /// is 500 credits 1000 jewels. An id that matches no pack leaves the type None and the quantity
    /// 0, and OnGemsPackBought is still called, adding 0 jewels.
    /// </summary>
    public void HandleStorePurchaseCallback(StorePurchase.PurchaseResult result, string productId, int quantity)
    {
        UnityEngine.Debug.LogWarning("Purchase result:" + result + " - ProductId:" + productId + " - Quantity:" + quantity);
        GemsPack.EType eType = GemsPack.EType.None;
        int iQuantity = 0;

        if (result == StorePurchase.PurchaseResult.Success)
        {
            foreach (GemsPack pack in m_GemsPack)
            {
                if (pack.Name == productId)
                {
                    eType = pack.Type;
                    iQuantity = quantity * pack.Quantity;
                    // This PlayerPrefs marker is what HandleVGPStartCallback later checks to
                    // refuse buying a non-rebuyable pack again.
                    PlayerPrefs.SetInt(productId, 1);
                }
            }

            OnGemsPackBought(eType, iQuantity);
            HudShopsManager.Instance.UpdateBalance();

            if (HudShopsManager.Instance.IsWaitPopUpShown())
            {
                HudShopsManager.Instance.HideWaitPopup();
            }

            if (MonoSingleton<SRC_MainMenu>.Instance != null && MonoSingleton<SRC_MainMenu>.Instance.IsWaitPopUpShown)
            {
                MonoSingleton<SRC_MainMenu>.Instance.HideWaitPopup();
            }
        }
        else if (result == StorePurchase.PurchaseResult.ConsumeProductFail)
        {
            // ConsumeProductFail still credits the jewels and closes the popups as success does,
            // but it does not write the PlayerPrefs ownership marker.
            foreach (GemsPack pack in m_GemsPack)
            {
                if (pack.Name == productId)
                {
                    eType = pack.Type;
                    iQuantity = quantity * pack.Quantity;
                }
            }

            OnGemsPackBought(eType, iQuantity);
            HudShopsManager.Instance.UpdateBalance();

            if (HudShopsManager.Instance.IsWaitPopUpShown())
            {
                HudShopsManager.Instance.HideWaitPopup();
            }

            if (MonoSingleton<SRC_MainMenu>.Instance != null && MonoSingleton<SRC_MainMenu>.Instance.IsWaitPopUpShown)
            {
                MonoSingleton<SRC_MainMenu>.Instance.HideWaitPopup();
            }
        }
        else if (result == StorePurchase.PurchaseResult.SuccessConsume ||
            result == StorePurchase.PurchaseResult.FailConsume)
        {
            // do nothing
        }
        else if (result== StorePurchase.PurchaseResult.Fail)
        {
            // An explicit failure closes any wait popup first and then shows the failure popup on
            // whichever shop is active.
            if (HudShopsManager.Instance.IsWaitPopUpShown())
            {
                HudShopsManager.Instance.HideWaitPopup();
            }

            if (MonoSingleton<SRC_MainMenu>.Instance != null && MonoSingleton<SRC_MainMenu>.Instance.IsWaitPopUpShown)
            {
                MonoSingleton<SRC_MainMenu>.Instance.HideWaitPopup();
            }

            if (HudShopsManager.Instance == null || HudShopsManager.Instance != null && HudShopsManager.Instance.CurrentShop == HudShopsManager.EShopType.HudMenuShop)
            {
                if (MonoSingleton<SRC_MainMenu>.Instance != null)
                {
                    MonoSingleton<SRC_MainMenu>.Instance.ShowBuyFailPopUp(result);
                }
            }
            else
            {
                HudShopsManager.Instance.ShowBuyFailPopUp(result);
            }
        }
        else
        {
            // Any other result only closes the wait popups, without crediting anything or showing
            // a message.
            if (HudShopsManager.Instance.IsWaitPopUpShown())
            {
                HudShopsManager.Instance.HideWaitPopup();
            }

            if (MonoSingleton<SRC_MainMenu>.Instance != null && MonoSingleton<SRC_MainMenu>.Instance.IsWaitPopUpShown)
            {
                MonoSingleton<SRC_MainMenu>.Instance.HideWaitPopup();
            }
        }

    }

    /// <summary>
    /// The result value is ignored; Initialize itself checks StorePurchase.m_isbillingSupported and
    /// stops if billing is still unsupported.
    /// </summary>
    public void HandleBillingSupportCallback(StorePurchase.PurchaseResult result)
    {
        Initialize();
    }

    /// <summary>
    /// Does nothing until billing is supported. The first call after that builds every list and the
    /// product-id array, then sends a product-detail request when online. Later calls only log the
    /// list sizes.
    /// </summary>
    void Initialize()
    {
        UnityEngine.Debug.Log("getting item list");

        if(!StorePurchase.m_isbillingSupported)
        {
            UnityEngine.Debug.Log("Not supporting billing yet");
            return;
        }

		if (!m_bItemsInfoDownloaded)
		{
            UnityEngine.Debug.Log("m_bItemsInfoDownloaded is false");

			// The flag is set before any work is done, so a nested or repeated call cannot build
			// the lists twice.
			m_bItemsInfoDownloaded = true;
			m_eErrorType = EStoreErrorType.NoErrors;
			
			DateTime startTime = DateTime.Now;
			ItemShop.ItemCollection itemCollection = ItemShop.ItemShopManager.GetAllItems();
			UnityEngine.Debug.Log("#### time taken:" + (DateTime.Now - startTime).TotalMilliseconds);
			
			m_Upgrades = new List<Upgrade>();
			m_Consumables = new List<Consumable>();
			m_Unlocks = new List<Unlock>();
			m_Premiums = new List<Premium>();
            m_StoreProducts = new Dictionary<string, StoreItem>();
			
			StoreItem storeItem = null;
			// If the server returns no collection, the lists stay empty (not null), m_ProductsId
			// stays null and no product request is sent.
			if (itemCollection != null)
			{
				foreach (ItemShop.Item item in itemCollection)
				{
					Debug.LogWarning("Item ID:"+item.Id+" - Item Name:"+item.Name);
					// A server Name is compared against both Name1 and Name2. An item whose ID and
					// names all miss is only logged.
					if (m_StoreItemsByID.ContainsKey(item.Id))
					{
						storeItem = m_StoreItemsByID[item.Id];
						CreateGameItem(storeItem, item);
					}
					else if (m_StoreItemsByName1.ContainsKey(item.Name))
					{
						storeItem = m_StoreItemsByName1[item.Name];
						CreateGameItem(storeItem, item);
					}
					else if (m_StoreItemsByName2.ContainsKey(item.Name))
					{
						storeItem = m_StoreItemsByName2[item.Name];
						CreateGameItem(storeItem, item);
					}
					else
						UnityEngine.Debug.LogWarning("Server item:"+item.Id+"("+item.Name+") was not found in StoreItem list!!");
				}

                // The ids are copied in the dictionary's enumeration order. GetDataOnWifiEnable
                // reuses this same array later.
                m_ProductsId = new string[m_StoreProducts.Count];
                int i = 0;

                foreach (KeyValuePair<string, StoreItem> entry in m_StoreProducts)
               	{
                    m_ProductsId[i] = entry.Key;
                    i++;
               	}
		

                // When offline, no request is sent and the error type records the missing
                // connection; GetDataOnWifiEnable can send the request later.
                if (NetworkStatus.Connected())
                {
                    StorePurchase.FromStore = false;
                    UnityEngine.Debug.Log("getting product list");
                    // The error type stays CallbackNotReceived until HandleProductDetailCallback
                    // replaces it.
                    m_eErrorType = EStoreErrorType.iTunesProductDetailCallbackNotReceived;
                    StorePurchase.Instance.GetProductsDetails(m_ProductsId);


                }
                else
                {
                    UnityEngine.Debug.Log("no connection");
                    m_eErrorType = EStoreErrorType.NoInternetConnection;
                }

			}

			// Gem packs count toward store availability here only if m_GemsPack already holds
			// entries when this runs.
			CheckStoreItems();
		}

		if (m_Upgrades != null)
			UnityEngine.Debug.Log("m_Upgrades Size:" + m_Upgrades.Count);
		else
			UnityEngine.Debug.Log("m_Upgrades is null");

		if (m_Consumables != null)
			UnityEngine.Debug.Log("m_Consumables Size:" + m_Consumables.Count);
		else
			UnityEngine.Debug.Log("m_Consumables is null");

		if (m_Unlocks != null)
			UnityEngine.Debug.Log("m_Unlocks Size:" + m_Unlocks.Count);
		else
			UnityEngine.Debug.Log("m_Unlocks is null");

		if (m_Premiums != null)
			UnityEngine.Debug.Log("m_Premiums Size:" + m_Premiums.Count);
		else
			UnityEngine.Debug.Log("m_Premiums is null");
    }

    /// <summary>
    /// Create a game item from a server item.
    /// </summary>
    /// <param name="storeItem">The store item.</param>
    /// <param name="serverItem">The server item.</param>
	void CreateGameItem(StoreItem storeItem, ItemShop.Item serverItem)
	{
		// The currency strings are compared with the enum names Credits and Premium. Any other
		// value leaves that price slot unchanged. The two slots are set independently.
		if (serverItem.Currency1 == StoreItem.ECurrencyType.Credits.ToString())
			storeItem.SetPrice1(serverItem.Price1, StoreItem.ECurrencyType.Credits);
		if (serverItem.Currency1 == StoreItem.ECurrencyType.Premium.ToString())
			storeItem.SetPrice1(serverItem.Price1, StoreItem.ECurrencyType.Premium);
		if (serverItem.Currency2 == StoreItem.ECurrencyType.Credits.ToString())
			storeItem.SetPrice2(serverItem.Price2, StoreItem.ECurrencyType.Credits);
		if (serverItem.Currency2 == StoreItem.ECurrencyType.Premium.ToString())
			storeItem.SetPrice2(serverItem.Price2, StoreItem.ECurrencyType.Premium);

		storeItem.IsOnDiscount = serverItem.IsOnDiscount;
		storeItem.DiscountText = serverItem.Discount;
		storeItem.ServerName = serverItem.Name;
		storeItem.Quantity = serverItem.Quantity;

        // Adds one game object per matching server item to the list for the StoreItem's type. Gem
        // packs are only registered by product id here; their GemsPack objects are created in the
        // product-detail callback.
        if (storeItem.m_Type == EStoreElementType.Consumable)
        {
            float duration = 0f;
            // Only CreditMagnet gets a duration, 40; every other consumable gets 0.
            if (storeItem.m_ConsumableType == Consumable.EType.CreditMagnet)
                duration = 40f;

            Consumable consumable = new Consumable(storeItem.GetCreditsPrice(), storeItem.GetJewelsPrice(), storeItem.m_ConsumableType, 0, duration);
            consumable.ServerId = serverItem.Id;
            consumable.OnDiscount = serverItem.IsOnDiscount;
            consumable.DiscountText = serverItem.Discount;
            m_Consumables.Add(consumable);
            UnityEngine.Debug.LogWarning("Found and added Consumable " + storeItem.m_ConsumableType);
        }
        else if (storeItem.m_Type == EStoreElementType.Upgrade)
        {
            // Upgrades keep one Upgrade per type, and each server item fills the prices for its
            // own level. For example, three server items for one type at levels 1 to 3 give a
            // single Upgrade with three price entries. The first item creates it with CurrentLevel
            // NoLevel, and ServerId ends up as the last item's id.
            Upgrade upgrade = GetUpgrade(storeItem.m_UpgradeType);
            if (upgrade == null)
            {
                m_Upgrades.Add(new Upgrade(storeItem.m_UpgradeType));
                upgrade = GetUpgrade(storeItem.m_UpgradeType);
                upgrade.CurrentLevel = Upgrade.ELevel.NoLevel;
            }

            upgrade.SetCreditPrice(storeItem.m_UpgradeLevel, storeItem.GetCreditsPrice());
            upgrade.SetJewelsPrice(storeItem.m_UpgradeLevel, storeItem.GetJewelsPrice());
            upgrade.ServerId = serverItem.Id;
            upgrade.SetDiscount(storeItem.m_UpgradeLevel, storeItem.IsOnDiscount, storeItem.DiscountText);

            UnityEngine.Debug.LogWarning("StoreManager - Store item: " + storeItem.m_UpgradeType + " - level:" + storeItem.m_UpgradeLevel + " credits:" + storeItem.GetCreditsPrice() + " jewels:" + storeItem.GetJewelsPrice());
            UnityEngine.Debug.LogWarning("StoreManager - Upgrade item: " + upgrade.Type + " - level:" + storeItem.m_UpgradeLevel + " credits:" + upgrade.GetCreditPrice(storeItem.m_UpgradeLevel) + " jewels:" + upgrade.GetJewelsPrice(storeItem.m_UpgradeLevel));
        }
        else if (storeItem.m_Type == EStoreElementType.Premium)
        {
            Premium premium = new Premium(storeItem.GetCreditsPrice(), storeItem.GetJewelsPrice(), storeItem.m_PremiumType, 0);
            premium.ServerId = serverItem.Id;
            premium.OnDiscount = serverItem.IsOnDiscount;
            premium.DiscountText = serverItem.Discount;
            m_Premiums.Add(premium);
            UnityEngine.Debug.LogWarning("Found and added Premium " + storeItem.m_PremiumType);
        }
        else if (storeItem.m_Type == EStoreElementType.Unlock)
        {
            Unlock unlock = new Unlock(storeItem.GetCreditsPrice(), storeItem.GetJewelsPrice(), storeItem.m_UnlockType, 0);
            unlock.ServerId = serverItem.Id;
            unlock.OnDiscount = serverItem.IsOnDiscount;
            unlock.DiscountText = serverItem.Discount;
            m_Unlocks.Add(unlock);
            UnityEngine.Debug.LogWarning("Found and added Unlock " + storeItem.m_UnlockType);
        }
        else if (storeItem.m_Type == EStoreElementType.GemsPack)
        {
            // The key must equal the product id the store returns in product details, or
            // HandleProductDetailCallback will not find the pack.
            m_StoreProducts.Add("com.seldetro.cb1." + storeItem.ServerName, storeItem);
            UnityEngine.Debug.Log("Found and added Gems Pack : com.seldetro.cb1." + storeItem.m_GemsPackType);
        }
	}

    /// <summary>
    /// Sends the product-detail request again when a connection exists and gem packs are not yet
    /// available, using the ids collected by Initialize. Returns true only when a request was sent.
    /// </summary>
    public bool GetDataOnWifiEnable()
    {
        if (NetworkStatus.Connected() && !GemsPackAvailable)
        {
            check = true;
            m_eErrorType = EStoreErrorType.iTunesProductDetailCallbackNotReceived;
            StorePurchase.Instance.GetProductsDetails(m_ProductsId);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Raises the saved level of the upgrade by one, but only if the type is in m_Upgrades. This
    /// method does not deduct any currency; price and currencyType are used only in the analytics
    /// event, together with the balance read after saving.
    /// </summary>
    public void OnUpgradeBought(Upgrade.EType eType, int price, string currencyType)
    {

		Upgrade upgrade = m_Upgrades.Find(x => x.Type == eType);
		
		if (upgrade != null)
		{
			int actualLevel = SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(eType);
			
			// On incrémente le level
			actualLevel++;
			
			// On l'applique dans la sauvegarde
			SaveGameManager.Instance.PlayerSlot.SetUpgradeAmount(eType, actualLevel);
			
			// Ugly: Health upgrade
			if (upgrade.Type == Upgrade.EType.SmallHealth)
				SaveGameManager.Instance.PlayerSlot.MaxHealth++;
			
			// The slot is saved and flushed before the balance widgets refresh, so the widgets
			// read the value that was just saved.
			SaveGameManager.Instance.Save();
			SaveGameManager.Instance.Flush();
			
			UpdateGUIBalance();
			
			UnityEngine.Debug.LogWarning("OnUpgradeBought - Bought upgrade "+eType+" - amount:"+actualLevel);

			// ANALYTICS
			if(!RalletecMobileAnalyticsManager.getInstance() == false)
			{
				int balance = 0;
				// A currencyType of exactly "Gems" reports the jewel balance; any other value
				// reports credits.
				if (currencyType == "Gems")
					balance = (int)SaveGameManager.Instance.PlayerSlot.JewelsAmount;
				else
					balance = (int)SaveGameManager.Instance.PlayerSlot.CreditsAmount;

				RalletecMobileAnalyticsManager.getInstance().SendEvent("Supplies", "Upgrades;" + upgrade.Type.ToString(), currencyType, price.ToString(), balance.ToString());
			}
			
		}
		else
		{
			UnityEngine.Debug.LogWarning("OnUpgradeBought - Upgrade "+eType+" not found!");
		}
    }
	
	/// <summary>
	/// Sets the unlock amount to 1 rather than adding to it, so buying the same unlock twice leaves
	/// the same saved state.
	/// </summary>
	public void OnUnlockBought(Unlock.EType eType, int price, string currencyType)
    {
		Unlock unlock = m_Unlocks.Find(x => x.Type == eType);
		
		if (unlock != null)
		{
			SaveGameManager.Instance.PlayerSlot.SetUnlockAmount(eType, 1);
			
			SaveGameManager.Instance.Save();
			SaveGameManager.Instance.Flush();
			
			UpdateGUIBalance();
			
			UnityEngine.Debug.LogWarning("OnUnlockBought - Bought Upgrade "+eType);
			
			// ANALYTICS
			if(!RalletecMobileAnalyticsManager.getInstance() == false)
			{
				int iLevel = 0;
				// Only the five NaviBand unlocks map to a level, 1 to 5. Any other unlock gets -1
				// and sends no analytics event.
				switch (eType)
				{
					case Unlock.EType.NaviBandLvl1:
						iLevel = 1;
						break;
					case Unlock.EType.NaviBandLvl2:
						iLevel = 2;
						break;
					case Unlock.EType.NaviBandLvl3:
						iLevel = 3;
						break;
					case Unlock.EType.NaviBandLvl4:
						iLevel = 4;
						break;
					case Unlock.EType.NaviBandLvl5:
						iLevel = 5;
						break;
					default:
						iLevel = -1;
						break;
				}

				if (iLevel != -1)
				{
					int balance = 0;
					if (currencyType == "Gems")
						balance = (int)SaveGameManager.Instance.PlayerSlot.JewelsAmount;
					else
						balance = (int)SaveGameManager.Instance.PlayerSlot.CreditsAmount;

					UnityEngine.Debug.Log("Stats: Sending Store - value: Buy_Premium_" + unlock.Type.ToString() + "__" + price.ToString() + balance);
					RalletecMobileAnalyticsManager.getInstance().SendEvent("Supplies", "Special;" + unlock.Type.ToString() + ";Secret_Level_" + iLevel + "Unlocked", currencyType, price.ToString(), balance.ToString());
				}
			}
		}
		else
		{
			UnityEngine.Debug.LogWarning("OnUnlockBought - Upgrade "+eType+" not found!");
		}
    }
	
	/// <summary>
	/// Same steps as OnUnlockBought: the premium amount is set to 1, saved, the balance widgets are
	/// refreshed and an analytics event is sent, with no level filter.
	/// </summary>
	public void OnPremiumBought(Premium.EType eType, int price, string currencyType)
    {
		Premium premium = m_Premiums.Find(x => x.Type == eType);
		
		if (premium != null)
		{
			SaveGameManager.Instance.PlayerSlot.SetPremiumAmount(eType, 1);
			
			SaveGameManager.Instance.Save();
			SaveGameManager.Instance.Flush();
			
			UpdateGUIBalance();
			
			UnityEngine.Debug.LogWarning("OnPremiumBought - Bought Premium "+eType);

			// ANALYTICS
			if(!RalletecMobileAnalyticsManager.getInstance() == false)
			{
				int balance = 0;
				if (currencyType == "Gems")
					balance = (int)SaveGameManager.Instance.PlayerSlot.JewelsAmount;
				else
					balance = (int)SaveGameManager.Instance.PlayerSlot.CreditsAmount;

				UnityEngine.Debug.Log("Stats: Sending Store - value: Buy_Premium_" + premium.ServerId + "__" + price.ToString() + balance);
				RalletecMobileAnalyticsManager.getInstance().SendEvent("Supplies", "Special;" + premium.Type.ToString(), currencyType, price.ToString(), balance.ToString());
			}
		}
		else
		{
			UnityEngine.Debug.LogWarning("OnPremiumBought - Premium "+eType+" not found!");
		}
    }
	
	/// <summary>
	/// Adds the jewels to the save slot and persists them first, whatever the type, so a None type
	/// with quantity 0 still saves. It then finds the pack by type, where the last match wins, to
	/// send the analytics and tracking events. Both events are skipped when no pack matches.
	/// </summary>
	public void OnGemsPackBought(GemsPack.EType eType, int iQuantity)
    {
        SaveGameManager.Instance.PlayerSlot.JewelsAmount += iQuantity;
        SaveGameManager.Instance.Save();
        SaveGameManager.Instance.Flush();

		UpdateGUIBalance();
		
		string price = "0";
		GemsPack gemsPack = null;
		foreach (GemsPack pack in m_GemsPack)
		{
			if (pack.Type == eType)
			{
				price = pack.Price;
				gemsPack = pack;
			}
		}
		
		// ANALYTICS
		if(!RalletecMobileAnalyticsManager.getInstance() == false && gemsPack != null)
		{
			int balance = (int)SaveGameManager.Instance.PlayerSlot.JewelsAmount;
			RalletecMobileAnalyticsManager.getInstance().SendEvent("Supplies", "Gems;" + gemsPack.Name.ToString(), "Cash", iQuantity.ToString(), balance.ToString());
		}
		
		if (gemsPack != null)
		{
			Debug.Log("Sending AppsFlyer event - title:"+gemsPack.Title+" - currency:"+gemsPack.CurrencySymbol+" - price:"+gemsPack.Price);
			AppsFlyer.trackEvent(gemsPack.Title, gemsPack.Price+" "+gemsPack.CurrencySymbol);
		}
    }

    /// <summary>
    /// Adds one unit of the consumable to the saved amount, but only if the type is in
    /// m_Consumables. The price and currency are used only for the analytics event.
    /// </summary>
    public void OnConsumableBought(Consumable.EType eType, int price, string currencyType)
	{
		// On vérifie que l'upgrade est presente
		Consumable upgrade = m_Consumables.Find(x => x.Type == eType);
		
		if (upgrade != null)
		{
			int actualLevel = SaveGameManager.Instance.PlayerSlot.GetConsumableAmount(eType);
			
			// On incrémente le level
			actualLevel++;
			
			// On l'applique dans la sauvegarde
			SaveGameManager.Instance.PlayerSlot.SetConsumableAmount(eType, actualLevel);
			SaveGameManager.Instance.Save();
			SaveGameManager.Instance.Flush();
			
			UpdateGUIBalance();
			
			UnityEngine.Debug.LogWarning("OnConsumableBought - Bought upgrade "+eType+" - amount:"+actualLevel);

			// ANALYTICS
			if(!RalletecMobileAnalyticsManager.getInstance() == false)
			{
				int balance = 0;
				if (currencyType == "Gems")
					balance = (int)SaveGameManager.Instance.PlayerSlot.JewelsAmount;
				else
					balance = (int)SaveGameManager.Instance.PlayerSlot.CreditsAmount;

				RalletecMobileAnalyticsManager.getInstance().SendEvent("Supplies", "Power_Ups;" + upgrade.Type.ToString(), currencyType, price.ToString(), balance.ToString());
			}
		}
		else
		{
			UnityEngine.Debug.LogWarning("OnConsumableBought- Consumable "+eType+" not found!");
		}
	}

    /// <summary>
    /// Only BuyWithMoney buttons start a store purchase, always of 1 unit under the pack's product
    /// id. HandleStorePurchaseCallback later closes the wait popup shown here.
    /// </summary>
    public void BuyingGemsPack(UIShopButton button, UIShopElement element)
    {
        if (button.m_Type == UIShopButton.EType.BuyWithMoney)
        {
            Debug.Log("BuyGemsPack called on element:" + element.m_GemsPackType);
            GemsPack gemsPack = GetGemsPack(element.m_GemsPackType);
            if (gemsPack != null)
            {
                HudShopsManager.Instance.ShowWaitPopup();
                StorePurchase.Instance.PurchaseIAP(gemsPack.Name, 1);
            }				
            else
            {
                UnityEngine.Debug.LogWarning("BuyingGemsPack - GemsPack type" + element.m_GemsPackType + " is not present n the product list!");
            }
        }
    }

	// Gets/Search
	public Consumable GetConsumable(Consumable.EType eType)
	{
		// Each getter returns null while its list is unbuilt or when no entry has the type;
		// otherwise List.Find returns the first match.
		if (m_Consumables != null)
			return m_Consumables.Find(x => x.Type == eType);
		
		return null;
	}
	
	public Upgrade GetUpgrade(Upgrade.EType eType)
	{
		if (m_Upgrades != null)
			return m_Upgrades.Find(x => x.Type == eType);
		
		return null;
	}
	
	public Unlock GetUnlock(Unlock.EType eType)
	{
		if (m_Unlocks != null)
			return m_Unlocks.Find(x => x.Type == eType);
		
		return null;
	}
	
	public Premium GetPremium(Premium.EType eType)
	{
		if (m_Premiums != null)
			return m_Premiums.Find(x => x.Type == eType);
		
		return null;
	}
	
	public GemsPack GetGemsPack(GemsPack.EType eType)
	{
		// Filtre en fonction du type interne
		if (m_GemsPack != null)
			return m_GemsPack.Find(x => x.Type == eType);
		
		return null;
	}
	
	private void UpdateGUIBalance()
	{
		// Looks up every active SRC_PlayerBalance in the loaded scenes on each call and refreshes
		// it, so new balance widgets need no registration.
		SRC_PlayerBalance[] playerBalances = FindObjectsOfType(typeof(SRC_PlayerBalance)) as SRC_PlayerBalance[];
		foreach(SRC_PlayerBalance playerbalance in playerBalances)
			playerbalance.UpdateBalance();
	}
	
	/// <summary>
	/// Counts the discounted entries of one category. An upgrade counts when its next level is
	/// discounted. A null list, or a category with no case here, gives 0.
	/// </summary>
	public int GetAllItemsOnDiscount(EStoreElementType eType)
	{
		int iCount = 0;
		switch (eType)
		{
			case EStoreElementType.Consumable:
				if (m_Consumables != null)
				{
					foreach (Consumable consumable in m_Consumables)
					{
						if (consumable.OnDiscount)
							++iCount;
					}
				}
				break;
			case EStoreElementType.Upgrade:
				if (m_Upgrades != null)
				{
					foreach (Upgrade upgrade in m_Upgrades)
					{
						if (upgrade.GetOnDiscount(upgrade.NextLevel))
							++iCount;
					}
				}
				break;
			case EStoreElementType.Unlock:
				if (m_Unlocks != null)
				{
					foreach (Unlock unlock in m_Unlocks)
					{
						if (unlock.OnDiscount)
							++iCount;
					}
				}
				break;
			case EStoreElementType.Premium:
				if (m_Premiums != null)
				{
					foreach (Premium premium in m_Premiums)
					{
						if (premium.OnDiscount)
							++iCount;
					}
				}
				break;
			case EStoreElementType.GemsPack:
				if (m_GemsPack != null)
				{
					foreach (GemsPack gem in m_GemsPack)
					{
						if (gem.OnDiscount)
							++iCount;
					}
				}
				break;
		}
		return iCount;
	}
	
	/// <summary>
	/// Counts like GetAllItemsOnDiscount, but unlocks count only when they are NaviBand levels, gem
	/// packs only when their type value is at most 1000, and Premium has no case, so it returns 0.
	/// </summary>
	public int GetItemsOnDiscount(EStoreElementType eType)
	{
		int iCount = 0;
		switch (eType)
		{
			case EStoreElementType.Consumable:
				if (m_Consumables != null)
				{
					foreach (Consumable consumable in m_Consumables)
					{
						if (consumable.OnDiscount)
							++iCount;
					}
				}
				break;
			case EStoreElementType.Upgrade:
				if (m_Upgrades != null)
				{
					foreach (Upgrade upgrade in m_Upgrades)
					{
						if (upgrade.GetOnDiscount(upgrade.NextLevel))
							++iCount;
					}
				}
				break;
			case EStoreElementType.Unlock:
				if (m_Unlocks != null)
				{
					foreach (Unlock unlock in m_Unlocks)
					{
						if (unlock.OnDiscount)
						{
							if (unlock.Type == Unlock.EType.NaviBandLvl1 ||
								unlock.Type == Unlock.EType.NaviBandLvl2 ||
								unlock.Type == Unlock.EType.NaviBandLvl3 ||
								unlock.Type == Unlock.EType.NaviBandLvl4 ||
								unlock.Type == Unlock.EType.NaviBandLvl5)
								++iCount;
						}
					}
				}
				break;
			case EStoreElementType.GemsPack:
				if (m_GemsPack != null)
				{
					foreach (GemsPack gem in m_GemsPack)
					{
						// The pack type is compared by its underlying enum value, so every type
						// declared at or below 1000 counts.
						if (gem.OnDiscount && gem.Type <= (GemsPack.EType)1000)
							++iCount;
					}
				}
				break;
		}
		return iCount;
	}

	/// <summary>
	/// False while consumables are unbuilt or the server matched none.
	/// </summary>
	public bool AreConsumablesAvailable()
	{
		if (m_Consumables == null || m_Consumables.Count == 0)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Marks the store available when at least one category list exists and is non-empty. For
	/// example, only upgrades filled gives true, while every list null or empty gives false.
	/// </summary>
	public void CheckStoreItems()
	{
		bool bC = true;
		if (m_Consumables == null || m_Consumables.Count == 0)
			bC = false;

		bool bU = true;
		if (m_Upgrades == null || m_Upgrades.Count == 0)
			bU = false;

		bool bUn = true;
		if (m_Unlocks == null || m_Unlocks.Count == 0)
			bUn = false;

		bool bP = true;
		if (m_Premiums == null || m_Premiums.Count == 0)
			bP = false;

		bool bG = true;
		if (m_GemsPack == null || m_GemsPack.Count == 0)
			bG = false;
		
		m_bStoreAvailable = bC || bU || bUn || bP || bG;
		
		
	}
}
