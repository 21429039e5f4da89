/*
 * Drives the in-game shop screen: it shows the player's credit and jewel balances, refreshes every
 * shop element's price, quantity, visibility and buy buttons from the player profile and the store
 * catalogue, and spends currency when a buy button is pressed. Initialize collects the shop
 * elements once into a normal list and a locked list, then shows the consumables panel and calls
 * Refresh. OnBuyButtonClick deducts the price, notifies StoreManager, re-runs UpdateElements and
 * shows a result popup. Close hides the shop and either returns to the HUD or puts the
 * second-chance prompt into its use or buy mode, depending on the game state.
 */
using System.Collections.Generic;
using UnityEngine;

public class HudInGameShop : MonoSingleton<HudInGameShop>
{
	
	/// <summary>
	/// Balance labels written by UpdateBalance; either may be left unassigned, and it is then
	/// skipped.
	/// </summary>
	public UILabel		Credits_Amount_Label;
	public UILabel		Jewels_Amount_Label;

	/// <summary>
	/// Category panels. Initialize activates some of them before it collects the elements, then
	/// leaves only the consumables panel active.
	/// </summary>
	public UIDraggablePanel	Consumables_Panel;
	public UIDraggablePanel	Upgrades_Panel;
	public UIDraggablePanel	Premiums_Panel;
	public UIDraggablePanel	GemsPack_Panel;
	
	public UILocalize	DropZoneUpgrade_Title;
	public UILocalize	DropZoneUpgrade_DescriptionTitle;
	
	/// <summary>
	/// Popups for waiting, failure and purchase results. Start hides popupPurchse, and popupWaiting
	/// is toggled together with m_bShowWaitPopUp.
	/// </summary>
	public GameObject	popupWaiting;
	public GameObject	popupFailed;
	public GameObject	popupPurchse;
	
	/// <summary>
	/// Per-category discount badges. UpdateDiscountCountLabel shows each one with a count when its
	/// category has discounted items and hides it otherwise.
	/// </summary>
	public GameObject	m_ConsumableDiscountsAmount;
	public GameObject	m_UpgradesDiscountsAmount;
	public GameObject	m_PremiumDiscountsAmount;
	public GameObject	m_GemsPackDiscountsAmount;

	/// <summary>
	/// Elements found under this object, split by whether m_LockedGUI is set. Both lists stay null
	/// until the first Initialize, and UpdateElements skips them while they are null.
	/// </summary>
	private List<UIShopElement> m_Elements;
	private List<UIShopElement> m_LockedElements;
	/// <summary>
	/// Mirrors the active state of popupWaiting and is exposed through IsWaitPopUpShown. It only
	/// stays accurate if the popup is shown and hidden through ShowWaitPopup and HideWaitPopup.
	/// </summary>
	private bool m_bShowWaitPopUp;
	/// <summary>
	/// Guards the one-time setup in Initialize. Start clears it, so it must run before the first
	/// Initialize call for the guard to take effect.
	/// </summary>
	private bool m_bInitialized;

	public SRC_PopUpPurchase m_PopUpPurchase;

	/// <summary>
	/// Static flag shared with other classes. Start sets it to true whenever a shop instance
	/// starts.
	/// </summary>
	public static bool bInventoryActive = false;
	public bool IsWaitPopUpShown { get { return m_bShowWaitPopUp; }}

	void Start()
	{
		// Clearing the flag here means the first Initialize after Start repeats the panel setup.
		// The element lists are only rebuilt if they are still null.
		m_bInitialized = false;
		bInventoryActive = true;

		if (popupPurchse != null)
			popupPurchse.SetActive(false);
	}

	public void Initialize()
	{
		// Only the first call per Start builds the lists and resets the panels. Every call still
		// falls through to SwitchToPanel and Refresh below.
		if (!m_bInitialized)
		{
			m_bInitialized = true;

			// Both lists must be null for a rescan. After the first scan they persist, so elements
			// added to the hierarchy later are never picked up.
			if (m_Elements == null && m_LockedElements == null)
			{
				m_Elements = new List<UIShopElement>();
				m_LockedElements = new List<UIShopElement>();

				// enable all presectors to have proper size calculation
				NGUITools.SetActive(Upgrades_Panel.gameObject, true);
				NGUITools.SetActive(Premiums_Panel.gameObject, true);
				NGUITools.SetActive(GemsPack_Panel.gameObject, true);
				
				
				// create the list with elements
				UIShopElement[] tElements = GetComponentsInChildren<UIShopElement>();

				for (int i = 0; i < tElements.Length; i++)
				{
					// Elements with a locked GUI go to m_LockedElements and are refreshed with
					// bLocked true. All the others go to m_Elements and are refreshed with bLocked
					// false.
					if (tElements[i].m_LockedGUI)
					{
						m_LockedElements.Add(tElements[i]);
					}
					else
					{
						m_Elements.Add(tElements[i]);
					}
				}
			}

			// Leaves only the consumables panel visible after setup, which matches the
			// SwitchToPanel call that follows.
			NGUITools.SetActive(Consumables_Panel.gameObject, true);
			NGUITools.SetActive(Upgrades_Panel.gameObject, false);
			NGUITools.SetActive(Premiums_Panel.gameObject, false);
			NGUITools.SetActive(GemsPack_Panel.gameObject, false);
		}

		SwitchToPanel(EStoreElementType.Consumable);
		Refresh();
	}


	public void Refresh()
	{
		UpdateBalance();
		UpdateElements();
	}

	public void SwitchToPanel(EStoreElementType eType)
	{
		// Scans the whole scene for category buttons on every call. The first button whose m_Type
		// matches eType is triggered, and the search stops there; if none matches, nothing
		// changes.
		UIShopCategoryButton[] tButtons = FindObjectsOfType(typeof(UIShopCategoryButton)) as UIShopCategoryButton[];
	
		foreach (UIShopCategoryButton tButton in tButtons)
		{
			if (tButton.m_Type == eType)
			{
				// Each button object is expected to carry SRC_ShowAndHide and SRC_StoreReset. If
				// either is missing, GetComponent returns null and the call throws. These two run
				// before the button's own OnClick.
				tButton.gameObject.GetComponent<SRC_ShowAndHide>().OnClick();
				tButton.gameObject.GetComponent<SRC_StoreReset>().OnClick();
				tButton.OnClick();
				return;
			}
		}
	}

	/// <summary>
	/// Puts the second-chance prompt into "use" mode: it shows the use title, hides the buy title
	/// and relocalizes the description. The collider is taken from the parent of the buy title, and
	/// it is always re-enabled here.
	/// </summary>
	void SecondChanceSetUseButton()
	{
		NGUITools.SetActive(HudManager.Instance.guiSecondChance, true);
		
		HudManager.Instance.secondChanceDescription.key = "PopUp_Title_SecondChance_Use";
		HudManager.Instance.secondChanceDescription.Localize();
		
		HudManager.Instance.secondChanceUseButtonTitle.SetActive(true);
		HudManager.Instance.secondChanceBuyButtonTitle.SetActive(false);
			
		BoxCollider hBoxHud = HudManager.Instance.secondChanceBuyButtonTitle.transform.parent.gameObject.GetComponent<BoxCollider>();
		if (hBoxHud)
			hBoxHud.enabled = true;
	}
	
	/// <summary>
	/// Puts the second-chance prompt into "buy" mode. The prompt's collider stays enabled only when
	/// the SecondChance consumable exists in the store and has a positive jewel price.
	/// </summary>
	void SecondChanceSetBuyButton()
	{
		PlayerProfile tPlayerProfile = SaveGameManager.Instance.PlayerSlot;
		NGUITools.SetActive(HudManager.Instance.guiSecondChance, true);

		HudManager.Instance.secondChanceUseButtonTitle.SetActive(false);
		HudManager.Instance.secondChanceBuyButtonTitle.SetActive(true);

		Consumable	tConsumable	=	StoreManager.Instance.GetConsumable(Consumable.EType.SecondChance);
		bool enableBuy = true;
		
		if (tConsumable != null)
		{		
			float tConsumableCost = tConsumable.JewelPrice;
	
			if (tConsumableCost	>	0.0f)
			{
				// When the player cannot afford it, the cost label shows the localized buy text
				// and the description switches to the not-enough-gems key, but the button stays
				// clickable. For example, a price of 10 with 4 jewels gives this branch, while 12
				// jewels shows the cost "10".
				if (tPlayerProfile.JewelsAmount	<	tConsumableCost)
				{		
					HudManager.Instance.secondChanceGemsCostLabel.text = string.Format(Localization.Localize("Common_But_Buy"));
					HudManager.Instance.secondChanceDescription.key = "StoreItem_Description_NotEnoughGems";
					HudManager.Instance.secondChanceAmountLabel.text = string.Empty;
				}
				else
				{
					// The "0" format rounds the cost to a whole number for display and clears both
					// the description key and its label text.
					HudManager.Instance.secondChanceGemsCostLabel.text = tConsumableCost.ToString("0");
					HudManager.Instance.secondChanceDescription.key = string.Empty;
					HudManager.Instance.secondChanceDescription.gameObject.GetComponent<UILabel>().text = string.Empty;
					HudManager.Instance.secondChanceAmountLabel.text = string.Empty;
				}
			}			
			else
			{
				// A zero or negative jewel price leaves the purchase disabled, and the label gets
				// the " - " format instead of a number.
				HudManager.Instance.secondChanceGemsCostLabel.text	= tConsumableCost.ToString(" - ");
				enableBuy = false;
			}
		}
		else
		{
			enableBuy = false;
		}
		
		// The same parent collider that SecondChanceSetUseButton enables. Here enableBuy decides
		// its state.
		BoxCollider hBoxHud = HudManager.Instance.secondChanceBuyButtonTitle.transform.parent.gameObject.GetComponent<BoxCollider>();
		if (hBoxHud)
			hBoxHud.enabled = enableBuy;
	}
	
	public void Close()
	{

        UnityEngine.Debug.Log("GameLogic.Instance.IsInState- SecondChance");
		// During the second-chance state, closing the shop does not restore the HUD. It resets the
		// response and restarts the decision timer with unscaled real time, so a paused timeScale
		// does not stall it. Then it picks the use or buy prompt, depending on whether the
		// consumable is already activated.
		if (GameLogic.Instance.IsInState("SecondChance"))
		{
			GameLogic.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.NoResponse;
            GameLogic.Instance.m_gameStates.m_SecondChanceTimer = Time.realtimeSinceStartup;
			
			if(PlayerConsumablesManager.Instance.IsConsumableActivated(Consumable.EType.SecondChance))
			{					
				SecondChanceSetUseButton();
				GameLogic.Instance.BuySecondChancePopUp = false;
			}
			else
			{
				SecondChanceSetBuyButton();				
				GameLogic.Instance.BuySecondChancePopUp = true;
			}
			
		}
		else
		{
			// Outside the second-chance state, the main HUD and the inventory are reactivated
			// before the shop GUI is hidden.
			NGUITools.SetActive(HudManager.Instance.gameObject, true);
			NGUITools.SetActive(HudInventory.Instance.gameObject, true);
		}
		NGUITools.SetActive(HudManager.Instance.guiInGameShop, false);
		
		// The radar panel is always unhidden when a RadarActivator exists, but the radar itself
		// only comes back if it was active.
		if (RadarActivator.Instance != null)
		{
			RadarActivator.Instance.UnHideRadarPanel();
			if (RadarActivator.Instance.isRadarActive)
			{
				RadarActivator.Instance.UnHideRadar();
			}
		}
	}

	public void OnBuyButtonClick(UIShopButton button, UIShopElement element)
	{
        Debug.Log("KEY IMPLEMENTED HERE");
		// Multi-touch presses are ignored so that a second finger cannot trigger a purchase.
		if(UICamera.touchCount > 1)
			return;
		
			
		// Each local-currency purchase refreshes every element and then shows the bought popup.
		// Gem packs are only handed to StoreManager, with no refresh or popup here. UpdateBalance
		// runs after every path, including unmatched types.
		switch (element.m_Type)
		{
			case EStoreElementType.Consumable:
			{
				BuyConsumable(button, element);
				UpdateElements();
				ShowItemBoughtPopUp(element);
				break;	
			}

			case EStoreElementType.Upgrade:
			{
				BuyUpgrade(button, element);
				UpdateElements();
				ShowItemBoughtPopUp(element);
				break;	
			}

			case EStoreElementType.Unlock:
			{
				BuyUnlock(button, element);
				UpdateElements();
				ShowItemBoughtPopUp(element);
				break;	
			}

			case EStoreElementType.Premium:
			{
				BuyPremium(button, element);
				UpdateElements();
				ShowItemBoughtPopUp(element);
				break;	
			}

			case EStoreElementType.GemsPack:
			{
				BuyGemsPack(button, element);
				break;	
			}
		}
		UpdateBalance();
	}

	/// <summary>
	/// Deducts the consumable's credit or jewel price from the profile, depending on which button
	/// was pressed, then reports the purchase. If the button type is neither, the price stays 0 and
	/// the resource type stays empty, and both managers are still notified.
	/// </summary>
	private void BuyConsumable(UIShopButton button, UIShopElement element)
	{
		PlayerProfile tPlayerProfile = SaveGameManager.Instance.PlayerSlot;
		float tPrice = 0.0f;
		string resourceType = string.Empty;
		switch (button.m_Type)
		{
		case UIShopButton.EType.BuyWithCredits:
		{
			tPrice = StoreManager.Instance.GetConsumable(element.m_ConsumableType).CreditPrice;
			tPlayerProfile.CreditsAmount -= tPrice;
			resourceType = "Coins";
			break;
		}

		case  UIShopButton.EType.BuyWithJewels:
		{
			tPrice = StoreManager.Instance.GetConsumable(element.m_ConsumableType).JewelPrice;
			tPlayerProfile.JewelsAmount -= tPrice;
			resourceType = "Gems";
			break;
		}
		}
		// The float price is truncated to int for the report, so 12.7 is reported as 12.
		StoreManager.Instance.OnConsumableBought(element.m_ConsumableType, (int)tPrice, resourceType);
		PlayerConsumablesManager.Instance.BoughtElementInGameShop(element.m_ConsumableType);
	}

	private void BuyUpgrade(UIShopButton button, UIShopElement element)
	{
		PlayerProfile tPlayerProfile = SaveGameManager.Instance.PlayerSlot;
		float tPrice = 0.0f;
		string resourceType = string.Empty;
		// The price is read for NextLevel before OnUpgradeBought is called, so it is the cost of
		// the level being bought. If the upgrade is missing from the store, upgrade is null and
		// the price lookup throws.
		Upgrade upgrade = StoreManager.Instance.GetUpgrade(element.m_UpgradeType);

		switch (button.m_Type)
		{
		case  UIShopButton.EType.BuyWithCredits:
		{
			tPrice = upgrade.GetCreditPrice(upgrade.NextLevel);
			tPlayerProfile.CreditsAmount -= tPrice;
			resourceType = "Coins";
			break;
		}

		case  UIShopButton.EType.BuyWithJewels:
		{
			tPrice = upgrade.GetJewelsPrice(upgrade.NextLevel);
			tPlayerProfile.JewelsAmount -= tPrice;
			resourceType = "Gems";
			break;
		}
		}

		// A SmallHealth purchase outside a boss battle immediately resizes the HUD health bar to
		// the profile's MaxHealth. During a boss battle the bar is left unchanged.
		if (element.m_UpgradeType == Upgrade.EType.SmallHealth)
		{
			if (!GameLogic.Instance.IsInState("BossBattle"))
			{
				
				if (HudManager.Instance != null)
				{
					HudManager.Instance.PlayerHealthBar.UpgradeHP(SaveGameManager.Instance.PlayerSlot.MaxHealth);
				}
			}
		}

		StoreManager.Instance.OnUpgradeBought(element.m_UpgradeType, (int)tPrice, resourceType);
	}

	/// <summary>
	/// Works the same way as BuyConsumable but for unlocks: it takes the price by button type,
	/// deducts it, and reports it as an int.
	/// </summary>
	private void BuyUnlock(UIShopButton button, UIShopElement element)
	{
		PlayerProfile tPlayerProfile = SaveGameManager.Instance.PlayerSlot;
		float tPrice = 0.0f;
		string resourceType = string.Empty;
		switch (button.m_Type)
		{
		case  UIShopButton.EType.BuyWithCredits:
		{
			tPrice = StoreManager.Instance.GetUnlock(element.m_UnlockType).CreditPrice;
			tPlayerProfile.CreditsAmount -= tPrice;
			resourceType = "Coins";
			break;
		}

		case  UIShopButton.EType.BuyWithJewels:
		{
			tPrice = StoreManager.Instance.GetUnlock(element.m_UnlockType).JewelPrice;
			tPlayerProfile.JewelsAmount -= tPrice;
			resourceType = "Gems";
			break;
		}
		}

		StoreManager.Instance.OnUnlockBought(element.m_UnlockType, (int)tPrice, resourceType);
	}

	/// <summary>
	/// Works the same way as BuyConsumable but for premium items, priced from
	/// StoreManager.GetPremium.
	/// </summary>
	private void BuyPremium(UIShopButton button, UIShopElement element)
	{
		PlayerProfile tPlayerProfile = SaveGameManager.Instance.PlayerSlot;
		float tPrice = 0.0f;
		string resourceType = string.Empty;
		switch (button.m_Type)
		{
		case  UIShopButton.EType.BuyWithCredits:
		{
			tPrice = StoreManager.Instance.GetPremium(element.m_PremiumType).CreditPrice;
			tPlayerProfile.CreditsAmount -= tPrice;
			resourceType = "Coins";
			break;
		}

		case  UIShopButton.EType.BuyWithJewels:
		{
			tPrice = StoreManager.Instance.GetPremium(element.m_PremiumType).JewelPrice;
			tPlayerProfile.JewelsAmount -= tPrice;
			resourceType = "Gems";
			break;
		}
		}

		StoreManager.Instance.OnPremiumBought(element.m_PremiumType, (int)tPrice, resourceType);
	}
    
	/// <summary>
	/// Gem packs are not deducted from any balance here; the whole purchase is passed to
	/// StoreManager.
	/// </summary>
	private void BuyGemsPack(UIShopButton button, UIShopElement element)
	{
		StoreManager.Instance.BuyingGemsPack(button, element);
	}

	/// <summary>
	/// Explains a failed local purchase. Credits show only the can't-buy text, while jewels also
	/// show a cancel button. Nothing is shown when m_PopUpPurchase is not assigned.
	/// </summary>
	public void ShowCantBuyPopUp(UIShopButton button, UIShopElement element)
	{
		if(m_PopUpPurchase != null)
		{
			switch (button.m_Type)
			{
				case  UIShopButton.EType.BuyWithCredits:
				{
					m_PopUpPurchase.SetCantBuyWithCreditsText();
					m_PopUpPurchase.ShowCancelButton(false);
					break;
				}

				case  UIShopButton.EType.BuyWithJewels:
				{
					m_PopUpPurchase.SetCantBuyWithGemsText();
					m_PopUpPurchase.ShowCancelButton(true);
					break;
				}
			}
			
            UnityEngine.Debug.Log("!!!! Poweup Spawing Time has arrived !!!!!!!123");
			m_PopUpPurchase.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Fills the shared purchase popup with the bought element and hides its cancel button.
	/// OnBuyButtonClick calls this after every non-gem-pack purchase.
	/// </summary>
	public void ShowItemBoughtPopUp(UIShopElement element)
	{
		if(m_PopUpPurchase != null)
		{
			m_PopUpPurchase.SetYouBoughtText(element);
			m_PopUpPurchase.ShowCancelButton(false);
			m_PopUpPurchase.gameObject.SetActive(true);
            UnityEngine.Debug.Log("!!!! Poweup Spawing Time has arrived !!!!!!!12356");
		}
	}
	
	/// <summary>
	/// Sets the flag and the popup together. popupWaiting must be assigned, because it is not
	/// null-checked here.
	/// </summary>
	public void ShowWaitPopup()
	{
		m_bShowWaitPopUp    = true;
		popupWaiting.SetActive(true);
		Debug.Log("ShowWaitPopup showed!");
	}
	
	public void HideWaitPopup()
	{
		m_bShowWaitPopUp    = false;
		popupWaiting.SetActive(false);
		Debug.Log("ShowWaitPopup hidden");
	}
	
	/// <summary>
	/// The popup is activated before the search, because GetComponentsInChildren skips inactive
	/// objects by default. Entries are matched by GameObject name: "Description" gets the
	/// server-down key, and "Title" is switched on.
	/// </summary>
	public void ShowBuyFailPopUp(StorePurchase.PurchaseResult eResult)
	{
		if(popupFailed != null)
		{
			Debug.Log("ShowBuyFailPopUp::ShowBuyFailPopUp");
			popupFailed.SetActive(true);
			
			UILocalize[] localizedEntries = popupFailed.GetComponentsInChildren<UILocalize>();
			foreach(UILocalize entry in localizedEntries)
			{
				if(entry.gameObject.name == "Description")
				{
					entry.key = "PopUp_Title_ServerDown";
					entry.Localize();
				}
				
				if(entry.gameObject.name == "Title")
					entry.gameObject.SetActive(true);
			}
			
			Debug.Log("ShowBuyFailPopUp displayed: Server is down, retry later!");
		}
	}
	
	/// <summary>
	/// Reuses popupFailed with the already-bought text and hides the child named "Title" instead of
	/// showing it.
	/// </summary>
	public void ShowAlreadyBoughtPopUp()
	{
		if(popupFailed != null)
		{
			Debug.Log("ShowAlreadyBoughtPopUp::ShowAlreadyBoughtPopUp");
			popupFailed.SetActive(true);
			
			UILocalize[] localizedEntries = popupFailed.GetComponentsInChildren<UILocalize>();
			foreach(UILocalize entry in localizedEntries)
			{
				if(entry.gameObject.name == "Description")
				{
					entry.key = "StorePack_Already_Bought";
					entry.Localize();
				}
				
				if(entry.gameObject.name == "Title")
					entry.gameObject.SetActive(false);
			}
			
			Debug.Log("ShowAlreadyBoughtPopUp displayed: You already bought this item");
		}
	}
	
	/// <summary>
	/// Each shop item has a normal element and a locked element, and bLocked says which one this
	/// is. A locked consumable shows the locked element; an unlocked one shows the normal element.
	/// Prices and the discount are reset to zero or off first, so an item missing from the store
	/// keeps zeroed labels.
	/// </summary>
	private void ConsumableRefresh(UIShopElement element, bool bLocked)
	{
		PlayerProfile tPlayerProfile = SaveGameManager.Instance.PlayerSlot;

		int tAmount = tPlayerProfile.GetConsumableAmount(element.m_ConsumableType);
		element.m_Quantity.text = tAmount.ToString();

        element.SetCreditsPriceLabel(0.0f);
        element.SetJewelsPriceLabel(0.0f);
        element.SetDiscounted(false, string.Empty);
        
        Consumable	tConsumable	=	StoreManager.Instance.GetConsumable(element.m_ConsumableType);
		if (tConsumable != null)
		{
			element.SetCreditsPriceLabel(tConsumable.CreditPrice);
			element.SetJewelsPriceLabel(tConsumable.JewelPrice);
            element.SetDiscounted(tConsumable.OnDiscount, tConsumable.DiscountText);
			SRC_FlipItemStore srcScript = element.GetComponent<SRC_FlipItemStore>();

			bool bJewelsBuy = false;
			bool bMoneyBuy = false;

			// For a consumable the profile reports as locked, the quantity reads "0" and
			// visibility follows bLocked. The buy flags stay false, so no buy button is enabled.
			if (tPlayerProfile.IsConsumableLocked(element.m_ConsumableType))
			{
				element.m_Quantity.text = "0";

				// When the flip script has an itemHide that is active in the hierarchy, the
				// element's own visibility is set. Otherwise the element is left alone and only
				// the discount badge on its button background is hidden. The button's visibility
				// is set in both cases.
				if (srcScript != null && srcScript.itemHide != null)
				{
					if (srcScript.itemHide.gameObject.activeInHierarchy)
					{
						NGUITools.SetActive(element.gameObject, bLocked);
					}
					else if(element.m_Button != null)
					{
						UIShopElementBackground tBackground = element.m_Button.GetComponent<UIShopElementBackground>();
				
						if(tBackground && tBackground.m_Discount && tBackground.m_DiscountLabel)
							NGUITools.SetActive(tBackground.m_Discount.gameObject, false);
					}
				}
				else
				{
					NGUITools.SetActive(element.gameObject, bLocked);
				}
				if (element.m_Button != null)
				{
					NGUITools.SetActive(element.m_Button.gameObject, bLocked);
				}
			}
			else
			{
				// The unlocked case mirrors the locked one with !bLocked, so here the normal
				// element is shown and the locked element is hidden.
				if (srcScript != null && srcScript.itemHide != null)
				{
					if (srcScript.itemHide.gameObject.activeInHierarchy)
					{
						NGUITools.SetActive(element.gameObject, !bLocked);
					}
					else if(element.m_Button != null)
					{
						UIShopElementBackground tBackground = element.m_Button.GetComponent<UIShopElementBackground>();
				
						if(tBackground && tBackground.m_Discount && tBackground.m_DiscountLabel)
							NGUITools.SetActive(tBackground.m_Discount.gameObject, false);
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


				if (StoreManager.Instance.GetConsumable(element.m_ConsumableType) != null)
				{
					bMoneyBuy = true;
					bJewelsBuy = true;

					// A price of zero or less turns off buying with that currency. For example,
					// 500 credits and 0 jewels leaves only the credit button enabled.
					if (tConsumable.CreditPrice <= 0.0f)
					{
						bMoneyBuy = false;
					}

					if (tConsumable.JewelPrice <= 0.0f)
					{
						bJewelsBuy = false;
					}
					
					if (bJewelsBuy || bMoneyBuy)
					{
						// Once the player holds 99 or more, both buttons turn off and both price
						// labels are zeroed. The stack size is capped at 99 by this check.
						if (SaveGameManager.Instance.PlayerSlot.GetConsumableAmount(element.m_ConsumableType) >= 99)
						{
							bMoneyBuy = false;
							bJewelsBuy = false;
							element.SetCreditsPriceLabel(0.0f);
							element.SetJewelsPriceLabel(0.0f);
						}
					}
				}
				else
				{
					Debug.LogWarning("OnConsumableClicked - consumable " +element.m_ConsumableType+" not found in the store!");
				}
			}

			element.EnableBuyButtons(bMoneyBuy, bJewelsBuy, false);
		}
		else
		{
			// A consumable missing from the store shows only the locked element, with its button,
			// and hides the normal one.
			NGUITools.SetActive(element.gameObject, bLocked);
			if (element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, bLocked);
			}
		}
	}

	private void UpgradeRefresh(UIShopElement element, bool bLocked)
	{
		// Despite its name, tMaxLevel holds the player's current level for this upgrade.
		PlayerProfile tPlayerProfile = SaveGameManager.Instance.PlayerSlot;

		int tMaxLevel = 0;

		tMaxLevel = tPlayerProfile.GetUpgradeLevel(element.m_UpgradeType);

		Upgrade.EType  tType =	element.m_UpgradeType;
		Upgrade upgrade = StoreManager.Instance.GetUpgrade(tType);

		element.SetJewelsPriceLabel (0.0f);
        element.SetCreditsPriceLabel(0.0f);
        element.SetDiscounted(false, string.Empty);

		if(upgrade != null)
		{
			// SetLevelFromInt changes the store's Upgrade object, so NextLevel and the prices
			// below follow the profile's level. BuyUpgrade later reads the same object.
			upgrade.SetLevelFromInt(tMaxLevel);
			// Shows level over maximum; for example, level 2 of 5 reads "2/5".
			element.m_Quantity.text = tMaxLevel.ToString() + "/" + upgrade.GetMaxLevel().ToString();
		
			// Lights one indicator per owned level. At level 2 of 5, indicators 0 and 1 are on and
			// 2 to 4 are off. Indexes beyond the m_UpgradeLevel array or null entries are skipped.
			for (int i = 0; i < upgrade.GetMaxLevel(); i++)
			{
				if (i < element.m_UpgradeLevel.Length && element.m_UpgradeLevel[i] != null)
				{
					if (i+1 <= tMaxLevel)
					{
						element.m_UpgradeLevel[i].SetActive(true);        
				    }
					else
					{
						element.m_UpgradeLevel[i].SetActive(false);
					}
				}
			}

		
			element.SetCreditsPriceLabel(upgrade.GetCreditPrice(upgrade.NextLevel));
			element.SetJewelsPriceLabel(upgrade.GetJewelsPrice(upgrade.NextLevel));
            element.SetDiscounted(upgrade.GetOnDiscount(upgrade.NextLevel), upgrade.GetDiscountText(upgrade.NextLevel));
			SRC_FlipItemStore srcScript = element.GetComponent<SRC_FlipItemStore>();
			bool bStoreCredits = false;
			bool bStoreGems = false;			
			bool isLocked = false;
			
			// An upgrade's lock state comes from a related consumable: MagnetBoost follows
			// CreditMagnet and DropZoneUpgrade follows DropZone. Every other upgrade counts as
			// unlocked.
			switch (upgrade.Type)
			{
				case Upgrade.EType.MagnetBoost :
					isLocked = tPlayerProfile.IsConsumableLocked(Consumable.EType.CreditMagnet);
				 break;

				case Upgrade.EType.DropZoneUpgrade:
					isLocked = tPlayerProfile.IsConsumableLocked(Consumable.EType.DropZone);
				break;

				default	:isLocked = false; break;		
			}

			// Visibility works the same way as in ConsumableRefresh. A locked upgrade keeps both
			// buy flags false.
			if (isLocked)
			{
				if (srcScript != null && srcScript.itemHide != null)
				{
					if (srcScript.itemHide.gameObject.activeInHierarchy)
					{
						NGUITools.SetActive(element.gameObject, bLocked);
					}
					else if(element.m_Button != null)
					{
						UIShopElementBackground tBackground = element.m_Button.GetComponent<UIShopElementBackground>();
				
						if(tBackground && tBackground.m_Discount && tBackground.m_DiscountLabel)
							NGUITools.SetActive(tBackground.m_Discount.gameObject, false);
					}
				}
				else
				{
					NGUITools.SetActive(element.gameObject, bLocked);
				}
				if (element.m_Button != null)
				{
					NGUITools.SetActive(element.m_Button.gameObject, bLocked);
				}
			}
			else
			{
				if (srcScript != null && srcScript.itemHide != null)
				{
					if (srcScript.itemHide.gameObject.activeInHierarchy)
					{
						NGUITools.SetActive(element.gameObject, !bLocked);
					}
					else if(element.m_Button != null)
					{
						UIShopElementBackground tBackground = element.m_Button.GetComponent<UIShopElementBackground>();
				
						if(tBackground && tBackground.m_Discount && tBackground.m_DiscountLabel)
							NGUITools.SetActive(tBackground.m_Discount.gameObject, false);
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
				bStoreGems = true;

				bStoreCredits = true;
				// Each currency is offered only when its price for the next level is above zero.
				if (upgrade.GetCreditPrice(upgrade.NextLevel) <= 0.0f)
				{
					bStoreCredits = false;
				}

				if (upgrade.GetJewelsPrice(upgrade.NextLevel) <= 0.0f)
				{
					bStoreGems = false;
				}

				if (bStoreCredits || bStoreGems)
				{
					// Per-type level caps: DropZoneUpgrade stops at 2, SmallHealth at 3, SlideRoll
					// and GlideJump at 1, CutlassDamage at 4, MagnetBoost at 3 and Meditation at
					// 5. At or above its cap both buttons turn off, but unlike the consumable cap,
					// the price labels keep the next-level prices. Types not listed have no cap
					// here.
					switch (element.m_UpgradeType)
					{
					case Upgrade.EType.DropZoneUpgrade:
						if (SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(tType) >= 2)
						{
							bStoreCredits = false;
							bStoreGems = false;
						}
					    break;
						
					case Upgrade.EType.SmallHealth:
						if (SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.SmallHealth) >= 3)
						{
							bStoreCredits = false;
							bStoreGems = false;
						}
					    break;
						
					case Upgrade.EType.SlideRoll:
						if (SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.SlideRoll) >= 1)
						{
							bStoreCredits = false;
							bStoreGems = false;
						}
					    break;
						
					case Upgrade.EType.GlideJump:
						if (SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.GlideJump) >= 1)
						{
							bStoreCredits = false;
							bStoreGems = false;
						}
					    break;	
						
					case Upgrade.EType.CutlassDamage:
						if (SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.CutlassDamage) >= 4)
						{
							bStoreCredits = false;
							bStoreGems = false;
						}
					    break;	
						
					case Upgrade.EType.MagnetBoost:
						if (SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.MagnetBoost) >= 3)
						{
							bStoreCredits = false;
							bStoreGems = false;
						}
					    break;	
						
					case Upgrade.EType.Meditation:
						if (SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.Meditation) >= 5)
						{
							bStoreCredits = false;
							bStoreGems = false;
						}
					    break;					
					}
				}
			}

			element.EnableBuyButtons(bStoreCredits, bStoreGems, false);
		}
		else
		{
			// An upgrade missing from the store shows "0" and only the locked element.
			element.m_Quantity.text = "0";
			NGUITools.SetActive(element.gameObject, bLocked);
			if (element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, bLocked);
			}
		}
	}

	/// <summary>
	/// Unlocks have no locked state from the profile. The normal element is shown whenever the
	/// unlock exists in the store, and the owned count drives the indicators and the buy buttons.
	/// </summary>
	private void UnlockRefresh(UIShopElement element, bool bLocked)
	{
		PlayerProfile tPlayerProfile = SaveGameManager.Instance.PlayerSlot;

		int tAmount = 0;
		tAmount = tPlayerProfile.GetUnlockAmount(element.m_UnlockType);

		element.m_Quantity.text = tAmount.ToString();

        element.SetCreditsPriceLabel(0.0f);
        element.SetJewelsPriceLabel(0.0f);
        element.SetDiscounted(false, string.Empty);
        
        Unlock	tUnlock	=	StoreManager.Instance.GetUnlock(element.m_UnlockType);
		if (tUnlock != null)
		{
			element.SetCreditsPriceLabel(tUnlock.CreditPrice);
			element.SetJewelsPriceLabel(tUnlock.JewelPrice);
            element.SetDiscounted(tUnlock.OnDiscount, tUnlock.DiscountText);
			
			// The indicators span the whole m_UpgradeLevel array; for example, an owned count of 1
			// lights only the first one.
			for (int i = 0; i < element.m_UpgradeLevel.Length; i++)
			{
				if (element.m_UpgradeLevel[i] != null)
				{
					if (i+1 <= tAmount)
					{
						element.m_UpgradeLevel[i].SetActive(true);        
				    }
					else
					{
						element.m_UpgradeLevel[i].SetActive(false);
					}
				}
			}
			bool bJewelsBuy = false;
			bool bMoneyBuy = false;
			SRC_FlipItemStore srcScript = element.GetComponent<SRC_FlipItemStore>();
			
			if (srcScript != null && srcScript.itemHide != null)
			{
				if (srcScript.itemHide.gameObject.activeInHierarchy)
				{
					NGUITools.SetActive(element.gameObject, !bLocked);
				}
				else if(element.m_Button != null)
				{
					UIShopElementBackground tBackground = element.m_Button.GetComponent<UIShopElementBackground>();
				
					if(tBackground && tBackground.m_Discount && tBackground.m_DiscountLabel)
						NGUITools.SetActive(tBackground.m_Discount.gameObject, false);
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
			
			{	
				if (StoreManager.Instance.GetUnlock(element.m_UnlockType) != null)
				{
					bMoneyBuy = true;
					bJewelsBuy = true;
					if (tUnlock.CreditPrice <= 0.0f)
					{
						bMoneyBuy = false;
					}

					if (tUnlock.JewelPrice <= 0.0f)
					{
						bJewelsBuy = false;
					}

					if (bJewelsBuy || bMoneyBuy)
					{
						// Unlocks are bought only once. With an amount of 1 or more, both buttons
						// turn off and the price labels and discount are cleared.
						if (SaveGameManager.Instance.PlayerSlot.GetUnlockAmount(element.m_UnlockType) >= 1)
						{
							bMoneyBuy = false;
							bJewelsBuy = false;
							element.SetCreditsPriceLabel(0.0f);
							element.SetJewelsPriceLabel(0.0f);
				            element.SetDiscounted(false, string.Empty);
						}
					}
				}
				else
				{
					Debug.LogWarning("OnUnlockClicked - Unlock "+element.m_UnlockType+" not found in the store!");
				}
			}

			element.EnableBuyButtons(bMoneyBuy, bJewelsBuy, false);
		}
		else
		{
			NGUITools.SetActive(element.gameObject, bLocked);
			if (element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, bLocked);
			}
		}
	}

	
	/// <summary>
	/// Works the same way as UnlockRefresh but uses premium data. Owning one or more also disables
	/// buying and clears the prices.
	/// </summary>
	private void PremiumRefresh(UIShopElement element, bool bLocked)
	{
		PlayerProfile tPlayerProfile = SaveGameManager.Instance.PlayerSlot;

		int tAmount = 0;
		tAmount = tPlayerProfile.GetPremiumAmount(element.m_PremiumType);

		element.m_Quantity.text = tAmount.ToString();

        element.SetCreditsPriceLabel(0.0f);
        element.SetJewelsPriceLabel(0.0f);
        element.SetDiscounted(false, string.Empty);
        
        Premium	tPremium	=	StoreManager.Instance.GetPremium(element.m_PremiumType);
		if (tPremium != null)
		{
			element.SetCreditsPriceLabel(tPremium.CreditPrice);
			element.SetJewelsPriceLabel(tPremium.JewelPrice);
            element.SetDiscounted(tPremium.OnDiscount, tPremium.DiscountText);
			
			for (int i = 0; i < element.m_UpgradeLevel.Length; i++)
			{
				if (element.m_UpgradeLevel[i] != null)
				{
					if (i+1 <= tAmount)
					{
						element.m_UpgradeLevel[i].SetActive(true);        
				    }
					else
					{
						element.m_UpgradeLevel[i].SetActive(false);
					}
				}
			}
			bool bJewelsBuy = false;
			bool bMoneyBuy = false;
			SRC_FlipItemStore srcScript = element.GetComponent<SRC_FlipItemStore>();
			
			if (srcScript != null && srcScript.itemHide != null)
			{
				if (srcScript.itemHide.gameObject.activeInHierarchy)
				{
					NGUITools.SetActive(element.gameObject, !bLocked);
				}
				else if(element.m_Button != null)
				{
					UIShopElementBackground tBackground = element.m_Button.GetComponent<UIShopElementBackground>();
				
					if(tBackground && tBackground.m_Discount && tBackground.m_DiscountLabel)
						NGUITools.SetActive(tBackground.m_Discount.gameObject, false);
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
			
			{	
				if (StoreManager.Instance.GetPremium(element.m_PremiumType) != null)
				{
					bMoneyBuy = true;
					bJewelsBuy = true;
					if (tPremium.CreditPrice <= 0.0f)
					{
						bMoneyBuy = false;
					}

					if (tPremium.JewelPrice <= 0.0f)
					{
						bJewelsBuy = false;
					}

					if (bJewelsBuy || bMoneyBuy)
					{
						if (SaveGameManager.Instance.PlayerSlot.GetPremiumAmount(element.m_PremiumType) >= 1)
						{
							bMoneyBuy = false;
							bJewelsBuy = false;
							element.SetCreditsPriceLabel(0.0f);
							element.SetJewelsPriceLabel(0.0f);
				            element.SetDiscounted(false, string.Empty);
						}
					}
				}
				else
				{
					Debug.LogWarning("OnPremiumClicked - Premium "+element.m_PremiumType+" not found in the store!");
				}
			}

			element.EnableBuyButtons(bMoneyBuy, bJewelsBuy, false);
		}
		else
		{
			NGUITools.SetActive(element.gameObject, bLocked);
			if (element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, bLocked);
			}
		}
	}

	private void GemsPackRefresh(UIShopElement element, bool bLocked)
    {
		// A missing pack asks StoreManager for its data through GetDataOnWifiEnable, and this
		// refresh then shows the no-connection state. The pack appears on a later refresh if that
		// data has arrived by then.
		GemsPack	tGemsPack	=	StoreManager.Instance.GetGemsPack(element.m_GemsPackType);

		if(tGemsPack == null)
			StoreManager.Instance.GetDataOnWifiEnable();
			
        element.SetDiscounted(false, string.Empty);
        
		if (tGemsPack != null)
		{
            element.SetDiscounted(tGemsPack.OnDiscount, tGemsPack.DiscountText);
			SRC_FlipItemStore srcScript = element.GetComponent<SRC_FlipItemStore>();

			if (srcScript != null && srcScript.itemHide != null)
			{
				if (srcScript.itemHide.gameObject.activeInHierarchy)
				{
					NGUITools.SetActive(element.gameObject, !bLocked);
				}
				else if(element.m_Button != null)
				{
					UIShopElementBackground tBackground = element.m_Button.GetComponent<UIShopElementBackground>();
				
					if(tBackground && tBackground.m_Discount && tBackground.m_DiscountLabel)
						NGUITools.SetActive(tBackground.m_Discount.gameObject, false);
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
			// Gem packs are priced in money with the store's currency symbol. Only the third flag
			// of EnableBuyButtons is set, so the credit and jewel buttons stay off.
			element.SetMoneyPriceLabel(tGemsPack.Price, tGemsPack.CurrencySymbol);
			element.EnableBuyButtons(false, false, true);

			if (element.m_Quantity != null)
			{
				element.m_Quantity.text = tGemsPack.Quantity.ToString();
			}

			if(element.m_DescriptionText != null && element.m_LocalizerKey != null)
			{
				// The localized description is used as a format string, with the pack quantity as
				// argument 0. Both description labels need m_LocalizerKey to be set.
				element.m_DescriptionText.text = string.Format(Localization.Localize(element.m_LocalizerKey), tGemsPack.Quantity);
			}
			if(element.m_DescriptionLockText != null && element.m_LocalizerKey != null)
			{
				element.m_DescriptionLockText.text = string.Format(Localization.Localize(element.m_LocalizerKey), tGemsPack.Quantity);
			}
			
		}
		else
		{
			// Without pack data the locked element is shown, every buy button is off, and the
			// price and quantity are blank. Both descriptions show the no-connection text.
			NGUITools.SetActive(element.gameObject, bLocked);
			if (element.m_Button != null)
			{
				NGUITools.SetActive(element.m_Button.gameObject, bLocked);
			}

			element.SetMoneyPriceLabel(string.Empty, string.Empty);
			element.EnableBuyButtons(false, false, false);
			if (element.m_Quantity != null)
			{
				element.m_Quantity.text = string.Empty;
			}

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

	/// <summary>
	/// Writes the profile's raw credit and jewel amounts with default formatting. OnBuyButtonClick
	/// calls this after every click and Refresh calls it first.
	/// </summary>
	public void UpdateBalance()
	{
		PlayerProfile tPlayerProfile = SaveGameManager.Instance.PlayerSlot;
		
		if (Credits_Amount_Label != null)
		{
			Credits_Amount_Label.text = tPlayerProfile.CreditsAmount.ToString();
		}
		
		if (Jewels_Amount_Label != null)
		{
			Jewels_Amount_Label.text = tPlayerProfile.JewelsAmount.ToString();
		}
	}

	/* Update all elements according to players resources */
	public void UpdateElements()
	{
		// Each element is dispatched by its m_Type. Normal elements get bLocked false and locked
		// elements get true, which decides which of the pair each refresh shows. Before Initialize
		// has built the lists, only the discount badges below are updated.
		if (m_Elements != null)
		{
			foreach (UIShopElement tElement in m_Elements)
			{
				if (tElement.m_Type == EStoreElementType.Consumable)
				{
					ConsumableRefresh(tElement, false);
				}
	
				if (tElement.m_Type == EStoreElementType.Premium)
				{
					PremiumRefresh(tElement, false);
				}

				if (tElement.m_Type == EStoreElementType.Upgrade)
				{
					UpgradeRefresh(tElement, false);
				}
					
				if (tElement.m_Type == EStoreElementType.Unlock)
				{    
					UnlockRefresh(tElement, false);
				}
					
				if (tElement.m_Type == EStoreElementType.GemsPack)
				{    
					GemsPackRefresh(tElement, false);
				}
			}
		}

		if (m_LockedElements != null)
		{
			foreach (UIShopElement tElement in m_LockedElements)
			{
				if (tElement.m_Type == EStoreElementType.Consumable)
				{
					ConsumableRefresh(tElement, true);
				}
	
				if (tElement.m_Type == EStoreElementType.Premium)
				{
					PremiumRefresh(tElement, true);
				}

				if (tElement.m_Type == EStoreElementType.Upgrade)
				{
					UpgradeRefresh(tElement, true);
				}
					
				if (tElement.m_Type == EStoreElementType.Unlock)
				{    
					UnlockRefresh(tElement, true);
				}
					
				if (tElement.m_Type == EStoreElementType.GemsPack)
				{    
					GemsPackRefresh(tElement, true);
				}
			}
		}
		
		UpdateDiscountCountLabel(EStoreElementType.Consumable, m_ConsumableDiscountsAmount);
		UpdateDiscountCountLabel(EStoreElementType.Upgrade, m_UpgradesDiscountsAmount);
		// The premium badge is given the discount count that StoreManager returns for Unlock
		// items.
		UpdateDiscountCountLabel(EStoreElementType.Unlock, m_PremiumDiscountsAmount);
		UpdateDiscountCountLabel(EStoreElementType.GemsPack, m_GemsPackDiscountsAmount);
	}
	
	void UpdateDiscountCountLabel(EStoreElementType eType, GameObject notification)
	{
		// StoreManager is queried even when no badge is assigned. A count of zero or less hides
		// the badge, and a positive count shows it with the number. If the badge has no child
		// label, it is hidden rather than shown without a number.
		int amount = StoreManager.Instance.GetItemsOnDiscount(eType);

		if (notification != null)
		{
			if (amount > 0)
			{
				NGUITools.SetActive(notification, true);
				UILabel label = notification.GetComponentInChildren<UILabel>();
				if (label != null)
					label.text = amount.ToString();
				else
					NGUITools.SetActive(notification, false);
			}
			else
				NGUITools.SetActive(notification, false);
		}
	}
}
