/*
 * Drives the store screen: it gathers every shop element under this object into unlocked and
 * locked lists, then fills each one's quantity, prices, stars, visibility and buy buttons from the
 * player profile and StoreManager. Initialize has to run first, since UpdateElements skips both
 * lists while they are null. A buy click goes from OnBuyButtonClick to a per-category Buy method,
 * which takes the price off the profile and tells StoreManager, then to UpdateElements, the bought
 * pop-up and UpdateBalance. The purchase, failure and waiting pop-ups are shared objects that each
 * Show method reconfigures before use.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class HudShop : MonoSingleton<HudShop>
{
	public UILabel Credits_Amount_Label;
	public UILabel Jewels_Amount_Label;

	public UIDraggablePanel Consumables_Panel;
	public UIDraggablePanel Upgrades_Panel;
	public UIDraggablePanel Premiums_Panel;
	public UIDraggablePanel GemsPack_Panel;

	public UILocalize DropZoneUpgrade_Title;
	public UILocalize DropZoneUpgrade_DescriptionTitle;

	public GameObject popupWaiting;
	public GameObject popupFailed;

	public UILabel			labelStoreError;
	public			GameObject	m_ConsumableDiscountsAmount;
	public			GameObject	m_UpgradesDiscountsAmount;
	public			GameObject	m_PremiumDiscountsAmount;
	public			GameObject	m_GemsPackDiscountsAmount;
	public			GameObject	m_BackButton;

	/// <summary>
	/// Elements whose m_LockedGUI is not set; UpdateElements refreshes them with bLocked false.
	/// </summary>
	private List<UIShopElement> m_Elements;
	/// <summary>
	/// Elements with m_LockedGUI set; UpdateElements refreshes them with bLocked true, so each
	/// refresh method shows the opposite variant for the same item.
	/// </summary>
	private List<UIShopElement> m_LockedElements;
	/// <summary>
	/// Set and cleared only by ShowWaitPopup and HideWaitPopup, and read through IsWaitPopUpShown.
	/// </summary>
	private bool m_bShowWaitPopUp = false;
	private bool m_bInitialized = false;
	
	public SRC_PopUpPurchase m_PopUpPurchase;

    private EFTUEStoreType   m_eFTUEStore;

	public bool IsWaitPopUpShown { 	get { return m_bShowWaitPopUp; } }

	void Start()
	{
		// Clears the guard, so a later Initialize reapplies the default panel states. The element
		// lists keep their own null check, so they are not gathered a second time.
		m_bInitialized = false;
	}
	
	public void Initialize()
	{
		// The guarded block runs once per guard reset. The FTUE completion, the switch to the
		// consumables panel and the refresh below run on every call.
		if(m_bInitialized == false)
		{
			m_bInitialized = true;

			// Both lists are built together, so checking both for null means the child scan
			// happens only once in the object's lifetime.
			if(m_Elements == null && m_LockedElements == null)
			{
				m_Elements = new List<UIShopElement>();
				m_LockedElements = new List<UIShopElement>();
				
				// temporary show all for have the element correctly initialized
				NGUITools.SetActive( Upgrades_Panel.gameObject, true );
				NGUITools.SetActive( Premiums_Panel.gameObject, true );
				NGUITools.SetActive( GemsPack_Panel.gameObject, true );
				
				// GetComponentsInChildren without includeInactive skips inactive objects, which is
				// why the panels are forced on just before this scan. An element on a panel that
				// is still inactive here would be in neither list and would never be refreshed.
				UIShopElement[] temp = GetComponentsInChildren<UIShopElement>();
				for(int i = 0; i < temp.Length; i++)
				{
					// The locked or unlocked split is fixed at this point; changing m_LockedGUI
					// later has no effect on which list an element is in.
					if(temp[i].m_LockedGUI)
						m_LockedElements.Add(temp[i]);
					else
						m_Elements.Add(temp[i]);
				}
			}
			
			// Puts the panels back to their default layout after the temporary activation: only
			// consumables visible.
			NGUITools.SetActive( Consumables_Panel.gameObject, true );
			NGUITools.SetActive( Upgrades_Panel.gameObject, false );
			NGUITools.SetActive( Premiums_Panel.gameObject, false);
			NGUITools.SetActive( GemsPack_Panel.gameObject, false);


		}

        //No fre upgrade shop anymore - just default it to "yes i m done"
        CompleteFTUE();

        //Always show consummable when entering the store
        SwitchToPanel(EStoreElementType.Consumable);
		Refresh ();
	}

	public void Refresh()
	{
		UpdateBalance ();
		UpdateElements ();
	}
	
	public void SwitchToPanel(EStoreElementType eType)
	{
		// Searches the whole scene, not just this object's children. The first button whose m_Type
		// matches is used; if none matches, the call does nothing.
		UIShopCategoryButton[] arrayButtons  = (UIShopCategoryButton[])FindObjectsOfType(typeof(UIShopCategoryButton));
		foreach(UIShopCategoryButton buttonItem in arrayButtons)
		{
			if(buttonItem.m_Type == eType)
			{
				
				// The show/hide and reset handlers run before the category button's own OnClick,
				// so the panel is shown and reset before the button reacts.
				buttonItem.gameObject.GetComponent<SRC_ShowAndHide>().OnClick();
				buttonItem.gameObject.GetComponent<SRC_StoreReset>().OnClick();
				
				buttonItem.OnClick();
				return;
			}
		}
	}
	
	public void OnBuyButtonClick(UIShopButton button, UIShopElement element)
	{
        Debug.Log("OnCLICK HERE!!!!!!!!!!!!!!!!!!!!!");
        //  Avoid multiple buy while dragging
        if (UICamera.touchCount > 1)
        {
            return;
        }
		
		// Each soft-currency case buys, then refreshes elements before showing the pop-up, so
		// buttons and prices already reflect the new ownership when the pop-up appears. A type not
		// listed here only redraws the balance.
		switch(element.m_Type)
		{
			case EStoreElementType.Consumable:
				// Buy a consumable
				
				BuyConsumable(button, element);
				UpdateElements ();

                ShowItemBoughtPopUp(element);
                
				break;
			case EStoreElementType.Upgrade:
				// Buy as upgrade
				
				BuyUpgrade(button, element);
				UpdateElements ();
                
                ShowItemBoughtPopUp(element);
                
				break;
			case EStoreElementType.Unlock:
				// Buy a new character
				
				BuyUnlock(button, element);
				UpdateElements ();
                
                ShowItemBoughtPopUp(element);
                
				break;
			case EStoreElementType.Premium:
				// Buy premium item
				
				BuyPremium(button, element);
				UpdateElements ();
                
                ShowItemBoughtPopUp(element);
                
				break;
			// Gem packs are handed entirely to StoreManager. No element refresh or bought pop-up
			// happens here, because the outcome is not known at this point.
			case EStoreElementType.GemsPack:
				// Buy a Gems Pack
				
				BuyGemsPack(button, element);
				
				break;
		}
		
		// Runs for every element type, including gem packs, so the labels show whatever the
		// profile holds right after the call.
		UpdateBalance ();
	}
	
	private void BuyConsumable(UIShopButton button, UIShopElement element)
	{
        // The price is taken off the profile here and then reported to StoreManager. This method
        // does not check that the balance covers the price.
        PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
		float fPrice = 0;
		string currencySave = string.Empty;

		// If the button is neither credits nor jewels, nothing is deducted and StoreManager is
		// told about a price of 0 with an empty currency string.
		switch(button.m_Type)
		{
			case UIShopButton.EType.BuyWithCredits:

				fPrice = StoreManager.Instance.GetConsumable(element.m_ConsumableType).CreditPrice;
				player.CreditsAmount -= fPrice;
			
				currencySave = "Coins";

				break;
			case UIShopButton.EType.BuyWithJewels:
			
				fPrice = StoreManager.Instance.GetConsumable(element.m_ConsumableType).JewelPrice;
				player.JewelsAmount -= fPrice;

				currencySave = "Gems";

				break;
		}
		
		// The float price is truncated for reporting. For example, 12.7 credits are deducted from
		// the profile but 12 is passed on.
		StoreManager.Instance.OnConsumableBought(element.m_ConsumableType, (int)fPrice, currencySave);
	}
	
	private void BuyUpgrade(UIShopButton button, UIShopElement element)
	{
        PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
		float fPrice = 0;
		string currencySave = string.Empty;
        // The price is read for upgrade.NextLevel before OnUpgradeBought runs, so the player pays
        // for the level being bought. UpgradeRefresh keeps NextLevel in step through
        // SetLevelFromInt.
        Upgrade upgrade = StoreManager.Instance.GetUpgrade(element.m_UpgradeType);
		switch(button.m_Type)
		{
			case UIShopButton.EType.BuyWithCredits:

				fPrice = upgrade.GetCreditPrice(upgrade.NextLevel);
				player.CreditsAmount -= fPrice;
			
				currencySave = "Coins";

				break;
			case UIShopButton.EType.BuyWithJewels:

				fPrice = upgrade.GetJewelsPrice(upgrade.NextLevel);
				player.JewelsAmount -= fPrice;
			
				currencySave = "Gems";
				
				break;
		}

		StoreManager.Instance.OnUpgradeBought(element.m_UpgradeType, (int)fPrice, currencySave);
	}
	
	private void BuyUnlock(UIShopButton button, UIShopElement element)
	{
        PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
		float fPrice = 0;
		string currencySave = string.Empty;
		
		switch(button.m_Type)
		{
			case UIShopButton.EType.BuyWithCredits:
			
				fPrice = StoreManager.Instance.GetUnlock(element.m_UnlockType).CreditPrice;
				player.CreditsAmount -= fPrice;
			
				currencySave = "Coins";
				break;
			case UIShopButton.EType.BuyWithJewels:
			
				fPrice = StoreManager.Instance.GetUnlock(element.m_UnlockType).JewelPrice;
				player.JewelsAmount -= fPrice;
			
				currencySave = "Gems";
				break;
		}

		// Reports the unlock using the same currency labels as the other Buy methods.
		// UnlockRefresh later hides the price once the owned amount reaches 1.
		StoreManager.Instance.OnUnlockBought(element.m_UnlockType, (int)fPrice, currencySave);
	}
	
	private void BuyPremium(UIShopButton button, UIShopElement element)
	{
        PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
		float fPrice = 0;
		string currencySave = string.Empty;
		
		switch(button.m_Type)
		{
			case UIShopButton.EType.BuyWithCredits:
			
				fPrice = StoreManager.Instance.GetPremium(element.m_PremiumType).CreditPrice;
				player.CreditsAmount -= fPrice;
				
				currencySave = "Coins";
				break;
			case UIShopButton.EType.BuyWithJewels:
			
				fPrice = StoreManager.Instance.GetPremium(element.m_PremiumType).JewelPrice;
				player.JewelsAmount -= fPrice;
				
				currencySave = "Gems";
				break;
		}

        StoreManager.Instance.OnPremiumBought(element.m_PremiumType, (int)fPrice, currencySave);
        // After a premium purchase the main menu ranger info is refreshed as well, so the owned
        // premium is shown outside the store too.
        MonoSingleton<SRC_MainMenu>.Instance.UpdateRangerInfo();
	}

    void BuyGemsPack(UIShopButton button, UIShopElement element)
	{
		// The button and element are passed through unchanged; balance and pop-ups for packs come
		// from other calls, such as ShowWaitPopup and ShowBuyFailPopUp.
		StoreManager.Instance.BuyingGemsPack(button, element);
	}
	
	public void ShowCantBuyPopUp(UIShopButton button, UIShopElement element)
	{
		if(m_PopUpPurchase)
		{
			// A credit shortfall gets a pop-up with no cancel button. A gem shortfall shows the
			// cancel button as well, letting the player choose between two actions.
			switch(button.m_Type)
			{
				case UIShopButton.EType.BuyWithCredits:
					m_PopUpPurchase.SetCantBuyWithCreditsText();

					m_PopUpPurchase.ShowCancelButton(false);
					break;
				case UIShopButton.EType.BuyWithJewels:
					m_PopUpPurchase.SetCantBuyWithGemsText();
					
					m_PopUpPurchase.ShowCancelButton(true);
					break;
			}

            Debug.Log("POPUP COMING FROM HERE");
			m_PopUpPurchase.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Gem-shortage version of ShowCantBuyPopUp for callers that have no button or element; it
	/// always uses the gem text and shows cancel.
	/// </summary>
	public void ShowCantBuyPopUpMarathon()
	{
		if(m_PopUpPurchase)
		{
			m_PopUpPurchase.SetCantBuyWithGemsText();
					
			m_PopUpPurchase.ShowCancelButton(true);
			m_PopUpPurchase.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Hides cancel because the purchase is already done and only needs acknowledging. The text is
	/// set after activation, on the object that was just enabled.
	/// </summary>
	public void ShowItemBoughtPopUp(UIShopElement element)
	{
		if(m_PopUpPurchase)
		{
			m_PopUpPurchase.ShowCancelButton(false);
			m_PopUpPurchase.gameObject.SetActive(true);

			m_PopUpPurchase.SetYouBoughtText(element);
		}
	}
	
	public void ShowWaitPopup()
	{
		// The flag is set together with the pop-up, so IsWaitPopUpShown matches what is on screen
		// as long as both are changed only through these two methods.
		m_bShowWaitPopUp = true;
		
		popupWaiting.SetActive(true);
		Debug.Log("ShowWaitPopup showed!");
	}
	
	public void HideWaitPopup()
	{
		m_bShowWaitPopUp = false;
		
		popupWaiting.SetActive(false);
		Debug.Log("ShowWaitPopup hidden");
	}
	
    public void ShowBuyFailPopUp(StorePurchase.PurchaseResult eResult)
	{
		// This method and ShowAlreadyBoughtPopUp share popupFailed. Each one rewrites the
		// Description key and sets Title visibility explicitly, so nothing is left over from the
		// previous use.
		if(popupFailed)
		{
			popupFailed.SetActive(true);
			
			UILocalize[] localizes = popupFailed.GetComponentsInChildren<UILocalize>();

			foreach (UILocalize localize in localizes) {
				// Children are matched by GameObject name, so renaming "Description" or "Title" in
				// the hierarchy silently stops these updates.
				if (localize.gameObject.name == "Description") {
					localize.key = "PopUp_Title_ServerDown";
					localize.Localize();
				}

				if (localize.gameObject.name == "Title") {
					localize.gameObject.SetActive(true);
				}
			}
			
			Debug.Log("ShowBuyFailPopUp displayed: Server is down, retry later!");
		}
	}
	
	public void ShowAlreadyBoughtPopUp()
	{
		if(popupFailed)
		{
			popupFailed.SetActive(true);
			
			UILocalize[] localizes = popupFailed.GetComponentsInChildren<UILocalize>();

			foreach (UILocalize localize in localizes) {
				if (localize.gameObject.name == "Description") {
					localize.key = "StorePack_Already_Bought";
					localize.Localize();
				}

				if (localize.gameObject.name == "Title") {
					// The already-bought message hides the title, which ShowBuyFailPopUp turns
					// back on.
					localize.gameObject.SetActive(false);
				}
			}
			
			Debug.Log("ShowAlreadyBoughtPopUp displayed: You already bought this item");
		}
	}
	/// <summary>
	/// bLocked says whether the element came from the locked list. bForceToBeLocked treats the item
	/// as locked even if the profile has it unlocked.
	/// </summary>
	private void ConsumableRefresh(UIShopElement element, bool bLocked, bool bForceToBeLocked = false)
	{
        PlayerProfile player = SaveGameManager.Instance.PlayerSlot;

		int iQuantity = player.GetConsumableAmount(element.m_ConsumableType);
		element.m_Quantity.text = iQuantity.ToString();

		// Prices and the discount flag are zeroed first, so an element whose consumable is missing
		// from the store shows no price.
		element.SetCreditsPriceLabel(0.0f);
		element.SetJewelsPriceLabel(0.0f);
		element.SetDiscounted(false, string.Empty);
		
		Consumable consumable = StoreManager.Instance.GetConsumable(element.m_ConsumableType);
		if(consumable != null)
		{
			element.SetCreditsPriceLabel(consumable.CreditPrice);
			element.SetJewelsPriceLabel(consumable.JewelPrice);
			element.SetDiscounted(consumable.OnDiscount, consumable.DiscountText);
			
			SRC_FlipItemStore item = element.GetComponent<SRC_FlipItemStore>();
			
			bool bEnableCreditsButton = false;
			bool bEnableJewelsButton = false;
			
            // When the item is locked for the player, the locked variant (bLocked true) is shown
            // and the normal one hidden. In this branch both buy flags stay false.
            if(player.IsConsumableLocked(element.m_ConsumableType) || bForceToBeLocked)
            {
                element.m_Quantity.text = "0";

				if(item != null && item.itemHide != null)
				{
					// For a flip item, the element's visibility is changed only while itemHide is
					// active in the hierarchy. Otherwise visibility is left alone and only the
					// discount badge on the button background is hidden.
					if( item.itemHide.gameObject.activeInHierarchy == true)
					{
						NGUITools.SetActive(element.gameObject, bLocked);
					}
					else
					{
                        if (element.m_Button != null)
                        {
                            UIShopElementBackground background = element.m_Button.GetComponent<UIShopElementBackground>();
                            if (background && background.m_Discount && background.m_DiscountLabel)
                            {
                                NGUITools.SetActive(background.m_Discount.gameObject, false);
                            }
                        }
					}
				}
				else
				{
					NGUITools.SetActive(element.gameObject, bLocked);
				}
				
				if(element.m_Button != null)
				{
					NGUITools.SetActive(element.m_Button.gameObject, bLocked);
				}
				
            }
            else
            {

				if(item != null && item.itemHide != null)
				{
					if( item.itemHide.gameObject.activeInHierarchy == true)
					{
						NGUITools.SetActive(element.gameObject, !bLocked);
					}
					else
					{
                        if (element.m_Button != null)
                        {
                            UIShopElementBackground background = element.m_Button.GetComponent<UIShopElementBackground>();
                            if (background && background.m_Discount && background.m_DiscountLabel)
                            {
                                NGUITools.SetActive(background.m_Discount.gameObject, false);
                            }
                        }
					}
				}
				else
				{
					NGUITools.SetActive(element.gameObject, !bLocked);
				}

                if (element.m_Button != null)
				{
					NGUITools.SetActive(element.m_Button.gameObject, !bLocked);
				}
				
				if(StoreManager.Instance.GetConsumable(element.m_ConsumableType) != null)
				{
					bEnableJewelsButton = true;
                    bEnableCreditsButton = true;

					// A price of zero or less means the item is not sold in that currency. For
					// example, credits 500 and jewels 0 leave only the credit button enabled.
					if( consumable.CreditPrice <= 0.0f )
					{
						bEnableCreditsButton = false;
					}

					if( consumable.JewelPrice <= 0.0f )
					{
						bEnableJewelsButton = false;
					}

					if( bEnableCreditsButton || bEnableJewelsButton)
					{
					    // Ownership is capped at 99. At 99 or more both buttons are disabled and
					    // the prices and discount are cleared, so the item reads as maxed out.
					    if(SaveGameManager.Instance.PlayerSlot.GetConsumableAmount(element.m_ConsumableType) >= 99)
					    {
							bEnableJewelsButton = false;
							bEnableCreditsButton = false;
							element.SetCreditsPriceLabel(0.0f);
							element.SetJewelsPriceLabel(0.0f);
							element.SetDiscounted(false, string.Empty);
					    }
					}
				}
				else
				{
					Debug.LogWarning("OnConsumableClicked - consumable " + element.m_ConsumableType + " not found in the store!");
				}
			}
			
			// Runs for both the locked and unlocked paths. The third flag is always false for
			// consumables.
			element.EnableBuyButtons(bEnableCreditsButton, bEnableJewelsButton, false);
		}
		else
		{
			// If the store has no such consumable, only the locked variant stays visible.
			NGUITools.SetActive(element.gameObject, bLocked);
			
			if(element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, bLocked);
			}
		}
	}
	
	private void UpgradeRefresh(UIShopElement element, bool bLocked, bool bForceToBeLocked = false)
	{
        PlayerProfile player = SaveGameManager.Instance.PlayerSlot;

		int iQuantity = 0;
		
		iQuantity = player.GetUpgradeLevel(element.m_UpgradeType);
		
		Upgrade.EType upgradeType = element.m_UpgradeType;

		element.SetCreditsPriceLabel(0.0f);
		element.SetJewelsPriceLabel(0.0f);
		element.SetDiscounted(false, string.Empty);
		
		Upgrade upgrade = StoreManager.Instance.GetUpgrade(upgradeType);
		if(upgrade != null)
		{
			// Brings the shared Upgrade object to the player's level, so NextLevel and the prices
			// below are for the level after the one owned. It must run before any NextLevel
			// lookup.
			upgrade.SetLevelFromInt(iQuantity);
			
			element.m_Quantity.text = iQuantity.ToString() +  "/" + upgrade.GetMaxLevel().ToString();

			// Stars loop to the max level but are limited by the array length. For example, level
			// 2 of max 4 activates stars 0 and 1 and hides stars 2 and 3.
			for(int i = 0; i < upgrade.GetMaxLevel(); i++)
			{
				// Show the right number of star for the current upgrade
				
				if(i < element.m_UpgradeLevel.Length)
				{
					if(element.m_UpgradeLevel[i] != null)
					{
						if((i + 1) <= iQuantity)
						{
							element.m_UpgradeLevel[i].SetActive(true);
						}
						else
						{
							element.m_UpgradeLevel[i].SetActive(false);
						}
					}
				}
			}
			
			element.SetCreditsPriceLabel(upgrade.GetCreditPrice(upgrade.NextLevel));
			element.SetJewelsPriceLabel(upgrade.GetJewelsPrice(upgrade.NextLevel));
			element.SetDiscounted(upgrade.GetOnDiscount(upgrade.NextLevel), upgrade.GetDiscountText(upgrade.NextLevel));
			
			SRC_FlipItemStore item = element.GetComponent<SRC_FlipItemStore>();
			
			bool bEnableCreditsButton = false;
			bool bEnableJewelsButton = false;
			
			bool bLockedItem = false;
			
			// An upgrade is locked when the consumable it belongs to is locked: MagnetBoost
			// follows CreditMagnet and DropZoneUpgrade follows DropZone. Other upgrades are never
			// locked here unless forced.
			if(bForceToBeLocked == true)
				bLockedItem = true;
			else
			{
				switch(upgrade.Type)
				{
					case Upgrade.EType.MagnetBoost:
						bLockedItem = player.IsConsumableLocked(Consumable.EType.CreditMagnet);
						break;
					case Upgrade.EType.DropZoneUpgrade:
						bLockedItem = player.IsConsumableLocked(Consumable.EType.DropZone);
						break;
					default:
						bLockedItem = false;
						break;
				}
			}
			
			if(bLockedItem == true)
			{
				if(item != null && item.itemHide != null)
				{
					if( item.itemHide.gameObject.activeInHierarchy == true)
					{
						NGUITools.SetActive(element.gameObject, bLocked);
					}
					else
					{
                        if (element.m_Button != null)
                        {
                            UIShopElementBackground background = element.m_Button.GetComponent<UIShopElementBackground>();
                            if (background && background.m_Discount && background.m_DiscountLabel)
                            {
                                NGUITools.SetActive(background.m_Discount.gameObject, false);
                            }
                        }
					}
				}
				else
				{
					NGUITools.SetActive(element.gameObject, bLocked);
				}
				
				if(element.m_Button != null)
				{
					NGUITools.SetActive(element.m_Button.gameObject, bLocked);
				}
			}
			else
			{
				if(item != null && item.itemHide != null)
				{
					if( item.itemHide.gameObject.activeInHierarchy == true)
					{
						NGUITools.SetActive(element.gameObject, !bLocked);
					}
					else
					{
                        if (element.m_Button != null)
                        {
                            UIShopElementBackground background = element.m_Button.GetComponent<UIShopElementBackground>();
                            if (background && background.m_Discount && background.m_DiscountLabel)
                            {
                                NGUITools.SetActive(background.m_Discount.gameObject, false);
                            }
                        }
                    }
				}
				else
				{
					NGUITools.SetActive(element.gameObject, !bLocked);
				}

                if (element.m_Button != null)
				{
					NGUITools.SetActive(element.m_Button.gameObject, !bLocked);
				}

				// We don't know if it is possible to buy the upgrade
                bEnableJewelsButton = true;
                bEnableCreditsButton = true;
				
				// As with consumables, a non-positive price for the next level disables that
				// currency's button.
				if( upgrade.GetCreditPrice(upgrade.NextLevel) <= 0.0f )
				{
					bEnableCreditsButton = false;
				}
			
				if( upgrade.GetJewelsPrice(upgrade.NextLevel) <= 0.0f )
				{
					bEnableJewelsButton = false;
				}

				if( bEnableCreditsButton || bEnableJewelsButton )
				{
				   // Per-type level caps: DropZoneUpgrade 2, SmallHealth 3, SlideRoll 1, GlideJump
				   // 1, CutlassDamage 4, MagnetBoost 3, Meditation 5. Reaching the cap disables
				   // both buttons but, unlike ConsumableRefresh, keeps the price labels. Other
				   // types have no cap here.
				   switch(element.m_UpgradeType)
				   {
				   case Upgrade.EType.DropZoneUpgrade:
				       if(SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(upgradeType) >= 2 )
				       {
	    					bEnableCreditsButton = false;
	    					bEnableJewelsButton = false;
				       }
				       break;
				    case Upgrade.EType.SmallHealth:
				       if(SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.SmallHealth) >= 3 )
                       {
	    					bEnableCreditsButton = false;
	    					bEnableJewelsButton = false;
				       }
				       break;
				    case Upgrade.EType.SlideRoll:
				       if(SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.SlideRoll) >= 1 )
				       {
	    					bEnableCreditsButton = false;
	    					bEnableJewelsButton = false;
				       }
				       break;
				    case Upgrade.EType.GlideJump:
				       if(SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.GlideJump) >= 1 )
				       {
	    					bEnableCreditsButton = false;
	    					bEnableJewelsButton = false;
				       }
				       break;
				    case Upgrade.EType.CutlassDamage:
				       if(SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.CutlassDamage) >= 4 )
				       {
	    					bEnableCreditsButton = false;
	    					bEnableJewelsButton = false;
				       }
				       break;
				    case Upgrade.EType.MagnetBoost:
				       if(SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.MagnetBoost) >= 3 )
				       {
	    					bEnableCreditsButton = false;
	    					bEnableJewelsButton = false;
				       }
				       break;
				    case Upgrade.EType.Meditation:
				       if(SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.Meditation) >= 5 )
				       {
	    					bEnableCreditsButton = false;
	    					bEnableJewelsButton = false;
				       }
				       break;
				   }
				}
			}
			
			element.EnableBuyButtons(bEnableCreditsButton, bEnableJewelsButton, false);
		}
		else
		{
			// With no Upgrade in the store, the quantity shows 0 and only the locked variant is
			// visible. No stars are touched and no buttons are enabled.
			element.m_Quantity.text = "0";
			
			NGUITools.SetActive(element.gameObject, bLocked);
			
			if(element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, bLocked);
			}
		}
	}
	
	/// <summary>
	/// Unlocks have no per-player lock check: the normal variant is shown for unlocked-list
	/// elements and the locked variant for locked-list ones.
	/// </summary>
	private void UnlockRefresh(UIShopElement element, bool bLocked)
	{
        PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
		int iQuantity = 0;
		
		iQuantity = player.GetUnlockAmount(element.m_UnlockType);
		element.m_Quantity.text = iQuantity.ToString();

		element.SetCreditsPriceLabel(0.0f);
		element.SetJewelsPriceLabel(0.0f);
		element.SetDiscounted(false, string.Empty);

		Unlock unlock = StoreManager.Instance.GetUnlock(element.m_UnlockType);
		
		if (unlock != null)
		{
			element.SetCreditsPriceLabel(unlock.CreditPrice);
			element.SetJewelsPriceLabel(unlock.JewelPrice);
			element.SetDiscounted(unlock.OnDiscount, unlock.DiscountText);
		
			// Unlike UpgradeRefresh, stars are driven by the owned amount across the whole array,
			// with no max level involved.
			for(int i = 0; i < element.m_UpgradeLevel.Length; i++)
			{
				// Show the right number of star for the current upgrade
				
				if(element.m_UpgradeLevel[i] != null)
				{
					if((i + 1) <= iQuantity)
					{
						element.m_UpgradeLevel[i].SetActive(true);
					}
					else
					{
						element.m_UpgradeLevel[i].SetActive(false);
					}
				}
			}
			
			SRC_FlipItemStore item = element.GetComponent<SRC_FlipItemStore>();
			
			bool bEnableCreditsButton = false;
			bool bEnableJewelsButton = false;
			
			if(item != null && item.itemHide != null)
			{
				if( item.itemHide.gameObject.activeInHierarchy == true)
				{
					NGUITools.SetActive(element.gameObject, !bLocked);
				}
				else
				{
                    if (element.m_Button != null)
                    {
                        UIShopElementBackground background = element.m_Button.GetComponent<UIShopElementBackground>();
                        if (background && background.m_Discount && background.m_DiscountLabel)
                        {
                            NGUITools.SetActive(background.m_Discount.gameObject, false);
                        }
                    }
				}
			}
			else
			{
				NGUITools.SetActive(element.gameObject, !bLocked);
			}

            if (element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, !bLocked);
			}
			
				
			if(StoreManager.Instance.GetUnlock(element.m_UnlockType) != null)
			{
                bEnableJewelsButton = true;
                bEnableCreditsButton = true;
	
				if( unlock.CreditPrice <= 0.0f )
				{
					bEnableCreditsButton = false;
				}
				
				if( unlock.JewelPrice <= 0.0f )
				{
					bEnableJewelsButton = false;
				}
				
				if( bEnableCreditsButton || bEnableJewelsButton )
				{
				    // Unlocks are one-time purchases: once the owned amount is at least 1, both
				    // buttons are disabled and prices and discount are cleared.
				    if(SaveGameManager.Instance.PlayerSlot.GetUnlockAmount(element.m_UnlockType) >= 1)
				    {
						bEnableCreditsButton = false;
						bEnableJewelsButton = false;
						element.SetCreditsPriceLabel(0.0f);
						element.SetJewelsPriceLabel(0.0f);
						element.SetDiscounted(false, string.Empty);
				    }
				}
			}
			else
			{
				Debug.LogWarning("OnUnlockClicked - Unlock " + element.m_UnlockType + " not found in the store!");
			}
			
			element.EnableBuyButtons(bEnableCreditsButton, bEnableJewelsButton, false);
		}
		else
		{
			NGUITools.SetActive(element.gameObject, bLocked);
			
			if(element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, bLocked);
			}
		}
	}
	/// <summary>
	/// Follows the same steps as UnlockRefresh, using the premium owned amount and prices. A
	/// premium counts as owned from an amount of 1.
	/// </summary>
	private void PremiumRefresh(UIShopElement element, bool bLocked)
	{
        PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
		int iQuantity = 0;
		
		iQuantity = player.GetPremiumAmount(element.m_PremiumType);
		element.m_Quantity.text = iQuantity.ToString();
		
		element.SetCreditsPriceLabel(0.0f);
		element.SetJewelsPriceLabel(0.0f);
		element.SetDiscounted(false, string.Empty);
		
		Premium premium = StoreManager.Instance.GetPremium(element.m_PremiumType);
		if (premium != null) 
		{
			element.SetCreditsPriceLabel(premium.CreditPrice);
			element.SetJewelsPriceLabel(premium.JewelPrice);
			element.SetDiscounted(premium.OnDiscount, premium.DiscountText);
			
			for(int i = 0; i < element.m_UpgradeLevel.Length; i++)
			{
				// Show the right number of star for the premium product
				
				if(element.m_UpgradeLevel[i] != null)
				{
					if((i + 1) <= iQuantity)
					{
						element.m_UpgradeLevel[i].SetActive(true);
					}
					else
					{
						element.m_UpgradeLevel[i].SetActive(false);
					}
				}
			}

			SRC_FlipItemStore item = element.GetComponent<SRC_FlipItemStore>();
			
			bool bEnableCreditsButton = false;
			bool bEnableJewelsButton = false;
			
			if(item != null && item.itemHide != null)
			{
				if( item.itemHide.gameObject.activeInHierarchy == true)
				{
					NGUITools.SetActive(element.gameObject, !bLocked);
				}
				else
				{
                    if (element.m_Button != null)
                    {
                        UIShopElementBackground background = element.m_Button.GetComponent<UIShopElementBackground>();
                        if (background && background.m_Discount && background.m_DiscountLabel)
                        {
                            NGUITools.SetActive(background.m_Discount.gameObject, false);
                        }
                    }
                    
				}
			}
			else
			{
				NGUITools.SetActive(element.gameObject, !bLocked);
			}

            if (element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, !bLocked);
			}
				
			if(StoreManager.Instance.GetPremium(element.m_PremiumType) != null)
			{				
                bEnableJewelsButton = true;
                bEnableCreditsButton = true;
					
				if( premium.CreditPrice <= 0.0f )
				{
					bEnableCreditsButton = false;
				}

				if( premium.JewelPrice <= 0.0f )
				{
					bEnableJewelsButton = false;
				}

				if( bEnableCreditsButton || bEnableJewelsButton )
				{
				    // Owning one premium is enough to disable buying it again and to clear its
				    // price display.
				    if(SaveGameManager.Instance.PlayerSlot.GetPremiumAmount(element.m_PremiumType) >= 1)
				    {
						bEnableCreditsButton = false;
						bEnableJewelsButton = false;
						element.SetCreditsPriceLabel(0.0f);
						element.SetJewelsPriceLabel(0.0f);
						element.SetDiscounted(false, string.Empty);
				    }
				}
			}
			else
			{
				Debug.LogWarning("OnPremiumClicked - Premium " + element.m_PremiumType + " not found in the store!");
			}
				
			element.EnableBuyButtons(bEnableCreditsButton, bEnableJewelsButton, false);
		}
		else
		{
			NGUITools.SetActive(element.gameObject, bLocked);
			
			if(element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, bLocked);
			}
		}
	}
	
	/// <summary>
	/// Gem packs are priced in real money from the pack's Price and CurrencySymbol, so the credit
	/// and jewel price labels are never set here.
	/// </summary>
	private void GemsPackRefresh(UIShopElement element, bool bLocked)
	{
		// Get the Gems pack
		GemsPack gemsPack = StoreManager.Instance.GetGemsPack(element.m_GemsPackType);
		// The discount is cleared before the lookup, so a missing pack shows no discount badge.
		element.SetDiscounted(false, string.Empty);
		
		if (gemsPack != null)
		{
			element.SetDiscounted(gemsPack.OnDiscount, gemsPack.DiscountText);
			SRC_FlipItemStore item = element.GetComponent<SRC_FlipItemStore>();
			if(item != null && item.itemHide != null)
			{
				
				if( item.itemHide.gameObject.activeInHierarchy == true)
				{
					NGUITools.SetActive(element.gameObject, !bLocked);
				}
				else
				{
                    if (element.m_Button != null)
                    {
                        UIShopElementBackground background = element.m_Button.GetComponent<UIShopElementBackground>();
                        if (background && background.m_Discount && background.m_DiscountLabel)
                        {
                            NGUITools.SetActive(background.m_Discount.gameObject, false);
                        }
                    }
				}
			}
			else
			{
				NGUITools.SetActive(element.gameObject, !bLocked);
			}

            if (element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, !bLocked);
			}
			
			// Quantity description
            element.SetMoneyPriceLabel(gemsPack.Price, gemsPack.CurrencySymbol);
			// The credit and jewel flags are off and only the third flag is on for an available
			// pack.
			element.EnableBuyButtons(false, false, true);
			if(element.m_Quantity != null)
			{
				element.m_Quantity.text = gemsPack.Quantity.ToString();
			}
			
			// Gems quantity in the text description
			if(element.m_DescriptionText != null && element.m_LocalizerKey != null)
			{
				// The localized description is a format string, and the pack quantity fills its
				// first placeholder. For example, a quantity of 500 replaces {0} with "500".
				element.m_DescriptionText.text = string.Format(Localization.Localize(element.m_LocalizerKey), gemsPack.Quantity);
			}
 
			if(element.m_DescriptionLockText != null && element.m_LocalizerKey != null)
			{
				element.m_DescriptionLockText.text = string.Format(Localization.Localize(element.m_LocalizerKey), gemsPack.Quantity);
			}
			 
		}
		else
		{
			// With no pack data, the element shows its locked variant, every buy flag is off, the
			// quantity is blank, and both descriptions show the no-connection text.
			NGUITools.SetActive(element.gameObject, bLocked);
			
			if(element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, bLocked);
			}
			
			// Quantity description
			element.SetMoneyPriceLabel(string.Empty, string.Empty);
			element.EnableBuyButtons(false, false, false);
			if(element.m_Quantity != null)
			{
				element.m_Quantity.text = string.Empty;
			}
			
			// Gems quantity in the text description
			if(element.m_DescriptionText != null)
			{
				element.m_DescriptionText.text = Localization.Localize("StoreItem_Description_NoConnection");
			}
 
			if(element.m_DescriptionLockText != null)
			{
				element.m_DescriptionLockText.text = Localization.Localize("StoreItem_Description_NoConnection");
			}
		}
	}
	
	public void DisplayStoreError()
	{
		if(labelStoreError != null)
		{
			// Any error other than NoErrors is shown as its enum name, not as localized text.
			if( StoreManager.Instance.ErrorType == StoreManager.EStoreErrorType.NoErrors	)
			{
				labelStoreError.text = string.Empty;
			}
			else
			{
				labelStoreError.text = StoreManager.Instance.ErrorType.ToString();
			}
		}
	}
	
	public void UpdateBalance()
	{
        PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
		if(Credits_Amount_Label != null)
		{
			// Reads straight from the profile, so it shows any deduction made by the Buy methods
			// right away.
			Credits_Amount_Label.text = player.CreditsAmount.ToString();
		}
		
		if(Jewels_Amount_Label != null)
		{
			Jewels_Amount_Label.text = player.JewelsAmount.ToString();
		}
	}
	
	public void UpdateElements()
	{
		// Remove the store Error
		if(labelStoreError != null)
		{
			// Every refresh clears the error label; DisplayStoreError must be called again
			// afterwards for an error to stay visible.
			labelStoreError.text = string.Empty;
		}
		
		// Unlocked elements
		if(m_Elements != null)
		{
			foreach(UIShopElement element in m_Elements)
			{
				if(element.m_Type == EStoreElementType.Consumable)
				{
					// Type checks are separate ifs, not else-ifs, but each element has one m_Type,
					// so exactly one refresh runs for it.
					ConsumableRefresh(element, false, false);
				}
                if(element.m_Type == EStoreElementType.Premium)
                {
					PremiumRefresh(element, false);
                }
                if(element.m_Type == EStoreElementType.Upgrade)
                {
					UpgradeRefresh(element, false, false);
                }
                if(element.m_Type == EStoreElementType.Unlock)
                {
					UnlockRefresh(element, false);
                }
                if(element.m_Type == EStoreElementType.GemsPack)
                {
					GemsPackRefresh(element, false);
                }
			}
		}

		// Locked elements
		if(m_LockedElements != null)
		{
			foreach(UIShopElement element in m_LockedElements)
			{
				if(element.m_Type == EStoreElementType.Consumable)
				{
					ConsumableRefresh(element, true, false);
				}
                if(element.m_Type == EStoreElementType.Premium)
                {
					PremiumRefresh(element, true);
                }
                if(element.m_Type == EStoreElementType.Upgrade)
                {
					UpgradeRefresh(element, true, false);
                }
                if(element.m_Type == EStoreElementType.Unlock)
                {
					UnlockRefresh(element, true);
                }
                if(element.m_Type == EStoreElementType.GemsPack)
                {
					GemsPackRefresh(element, true);
                }
			}
		}
		
		// Each category badge counts items on discount from StoreManager, not from the elements
		// refreshed above.
		UpdateDiscountCountLabel(EStoreElementType.Consumable, m_ConsumableDiscountsAmount);
		UpdateDiscountCountLabel(EStoreElementType.Upgrade, m_UpgradesDiscountsAmount);
		UpdateDiscountCountLabel(EStoreElementType.Unlock, m_PremiumDiscountsAmount);
		UpdateDiscountCountLabel(EStoreElementType.GemsPack, m_GemsPackDiscountsAmount);
	}
	
	void UpdateDiscountCountLabel(EStoreElementType eType, GameObject notification)
	{
		// The badge shows only when the count is positive and a child UILabel exists. Zero, or no
		// label, hides the badge.
		int iQuantity = StoreManager.Instance.GetItemsOnDiscount(eType);
		if(notification != null)
		{
			if(iQuantity > 0)
			{
				NGUITools.SetActive(notification, true);
				
				UILabel label = notification.GetComponentInChildren<UILabel>();
				if(label != null)
				{
					label.text = iQuantity.ToString();
				}
				else
				{
					NGUITools.SetActive(notification, false);
				}
			}
			else
			{
				NGUITools.SetActive(notification, false);
			}
		}
	}
	
	/// <summary>
	/// Marks both store tutorial stages done on the profile, stores 99 under the FTUEStore pref,
	/// then saves and flushes the profile. Initialize runs this on every call.
	/// </summary>
	void CompleteFTUE()
	{
        SaveGameManager.Instance.PlayerSlot.IsFTUEStore2Done = true;
        SaveGameManager.Instance.PlayerSlot.IsFTUEStore1Done = true;
        m_eFTUEStore = EFTUEStoreType.eNoFTUE;
		PlayerPrefs.SetInt("FTUEStore", 99);
		SaveGameManager.Instance.Save();
		SaveGameManager.Instance.Flush();
	}
	
	/// <summary>
	/// Store input goes through each button's BoxCollider, so switching off the category buttons'
	/// and back button's colliders blocks those clicks without hiding the buttons.
	/// </summary>
	private void EnableButtonsForFTUE(bool bEnable)
	{
		UIShopCategoryButton[] arrayButtons  = (UIShopCategoryButton[])FindObjectsOfType(typeof(UIShopCategoryButton));
		foreach(UIShopCategoryButton button in arrayButtons)
		{
			BoxCollider collider = button.gameObject.GetComponent<BoxCollider>();
			if(collider)
			{
				collider.enabled = bEnable;
			}
		}
		
		if(m_BackButton != null)
		{
			BoxCollider collider = m_BackButton.GetComponent<BoxCollider>();
			if(collider)
			{
				collider.enabled = bEnable;
			}
		}
	}
}
