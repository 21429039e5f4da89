/*
 * Drives one marathon-level button in the main menu. CheckStatus decides whether the level is
 * locked, writing an unlock into the profile once story progress has reached that chapter's first
 * level, and it shows a discount badge only while the level is locked. SetLocked then swaps
 * between the normal and lock sprites. OnClick works from the profile's unlock amount: a locked
 * level opens the buy popup after UnlockRefresh fills in prices and buy-button states, and an
 * unlocked level records the marathon level and loads its scene. UnlockRefresh also registers this
 * button as the popup's CallerButton and sets the CurrentMenu and PreviousMenu that
 * UIUnlockLevelButton later swaps.
 */
using UnityEngine;

public class UIMenuMarathonButton : MonoBehaviour {
	
	public Unlock.EType m_Level = Unlock.EType.MarathonLvl1;
	
	public SRC_PopUpMarathonUnlocked m_BuyPopUp;
	
	public UISprite m_Button;
	
	public UISprite m_LockButton;
	
	public GameObject m_DiscountNotification;

	public UILabel m_DiscountLabel;
	
	private float m_fJewelsPrice = 0;
	public float JewelsPrice {
		get {
			return m_fJewelsPrice;	
		}
	}
	
	private float m_fCreditPrice = 0;
	
	public float CreditPrice {
		get {
			return m_fCreditPrice;	
		}	
	}
	
	public void CheckStatus ()
	{
		PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
		
		// True means locked; an m_Level outside the five marathon cases keeps this default, so
		// that button always shows as locked.
		bool bResult = true;
		
		switch (m_Level)
		{
		case Unlock.EType.MarathonLvl1:	
			// Locked while no unlock has been recorded. A recorded amount of 1 or more skips the
			// progress check and leaves the button unlocked.
			bResult = profile.GetUnlockAmount(Unlock.EType.MarathonLvl1) == 0;
			// Relies on ELevels order. For example, LastLevelUnlocked at or past
			// eChapter1Level1 unlocks MarathonLvl1.
			if (bResult && profile.LastLevelUnlocked >= ELevels.eChapter1Level1)
			{
				profile.SetUnlockAmount(Unlock.EType.MarathonLvl1, 1);//Unlock this level cause the user has completed this same level as Story Overall
				bResult = false;
			}
			break;
		case Unlock.EType.MarathonLvl2:
			bResult = profile.GetUnlockAmount(Unlock.EType.MarathonLvl2) == 0;
			if (bResult && profile.LastLevelUnlocked >= ELevels.eChapter2Level1)
			{
				profile.SetUnlockAmount(Unlock.EType.MarathonLvl2, 1);//Unlock this level cause the user has completed this same level as Story Overall
				bResult = false;
			}
			break;
		case Unlock.EType.MarathonLvl3:
			bResult = profile.GetUnlockAmount(Unlock.EType.MarathonLvl3) == 0;
			if (bResult && profile.LastLevelUnlocked >= ELevels.eChapter3Level1)
			{
				profile.SetUnlockAmount(Unlock.EType.MarathonLvl3, 1);//Unlock this level cause the user has completed this same level as Story Overall
				bResult = false;
			}
			break;
		case Unlock.EType.MarathonLvl4:
			bResult = profile.GetUnlockAmount(Unlock.EType.MarathonLvl4) == 0;
			if (bResult && profile.LastLevelUnlocked >= ELevels.eChapter4Level1)
			{
				profile.SetUnlockAmount(Unlock.EType.MarathonLvl4, 1);//Unlock this level cause the user has completed this same level as Story Overall
				bResult = false;
			}	
			break;
		case Unlock.EType.MarathonLvl5:
			bResult = profile.GetUnlockAmount(Unlock.EType.MarathonLvl5) == 0;
			if (bResult && profile.LastLevelUnlocked >= ELevels.eChapter5Level1)
			{
				profile.SetUnlockAmount(Unlock.EType.MarathonLvl5, 1);//Unlock this level cause the user has completed this same level as Story Overall
				bResult = false;
			}				
			break;
		}
		
		// Only a locked level advertises a discount, using the store's Unlock entry for m_Level;
		// unlocked levels always hide the badge.
		if (bResult)
		{
			Unlock item = MonoSingleton<StoreManager>.Instance.GetUnlock(m_Level);
	
			if (item != null && m_DiscountNotification != null && m_DiscountLabel != null)
			{
				if(item.OnDiscount)
				{
					m_DiscountLabel.text = item.DiscountText;
					NGUITools.SetActive(m_DiscountNotification, true);
				}
				else
				{
					m_DiscountLabel.text = string.Empty;
					NGUITools.SetActive(m_DiscountNotification, false);
				}
			}
			else
			{
				NGUITools.SetActive(m_DiscountNotification, false);
			}
		}
		else
		{
			if(m_DiscountNotification != null)
			{
				NGUITools.SetActive(m_DiscountNotification, false);
			}	
		}
		// Runs last, so the sprite state always matches the lock decision made above, including
		// the automatic unlock just written to the profile.
		SetLocked(bResult);
	}
	
	/// <summary>
	/// Exactly one of the two sprites is active afterwards; both m_Button and m_LockButton must be
	/// assigned, as neither is checked.
	/// </summary>
	public void SetLocked (bool bLocked)
	{
		if (bLocked)
		{
			NGUITools.SetActive(m_Button.gameObject, false);
			NGUITools.SetActive(m_LockButton.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(m_Button.gameObject, true);
			NGUITools.SetActive(m_LockButton.gameObject, false);	
		}
	}
	
	/// <summary>
	/// The switch maps m_Level to a scene name, a chapter title key for the popup, the marathon
	/// ELevels value and a 1 to 5 number for analytics. Any other type leaves level at -1, which
	/// suppresses the analytics event.
	/// </summary>
	public void OnClick ()
	{
		MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuDefaultOnClickAudio);
		
		PlayerProfile playerProfile = SaveGameManager.Instance.PlayerSlot;
		string sLevelName = System.String.Empty; 
		string chapterResume = System.String.Empty ;
		int level = -1;
		ELevels elevel = ELevels.eNoLevel;
		
		switch (m_Level)
		{
		case Unlock.EType.MarathonLvl1:	
			sLevelName = "Nova Prime_Ranger_T";
			chapterResume = "Endless_01";
			elevel = ELevels.eMarathonChapter1;
			level = 1;
			break;
		case Unlock.EType.MarathonLvl2:
			sLevelName = "Nova Prime_City";
			chapterResume = "Endless_02";
			elevel = ELevels.eMarathonChapter2;
			level = 2;
			break;
		case Unlock.EType.MarathonLvl3:
			sLevelName = "Nova Prime_Sector_B";
			chapterResume = "Endless_03";
			elevel = ELevels.eMarathonChapter3;
			level = 3;
			break;
		case Unlock.EType.MarathonLvl4:
			sLevelName = "Iphitos_Wildlands";
			chapterResume = "Endless_04";
			elevel = ELevels.eMarathonChapter4;
			level = 4;
			break;
		case Unlock.EType.MarathonLvl5:
			sLevelName = "Iphitos_Research_Facility";
			chapterResume = "Endless_05";
			elevel = ELevels.eMarathonChapter5;
			level = 5;
			break;
		}
		
		int iRetVal = playerProfile.GetUnlockAmount(m_Level);
		// Zero or a negative amount means not yet bought. Prices are refreshed before the popup is
		// shown, so the labels and enabled buttons reflect the player's current balances.
		if (iRetVal <= 0)
		{
			UnlockRefresh();
			m_BuyPopUp.SetChapterTitle(chapterResume);	
			m_BuyPopUp.gameObject.SetActive(true);
			
			if(MonoSingleton<MenusGOHelper>.Instance != null)
			{
				// Marks the marathon menu as current and the store as previous, so that
				// UIUnlockLevelButton can hide this menu and show the store when the player lacks
				// gems.
				MonoSingleton<MenusGOHelper>.Instance.CurrentMenu = MonoSingleton<MenusGOHelper>.Instance.MarathonModeMenu;
				MonoSingleton<MenusGOHelper>.Instance.PreviousMenu = MonoSingleton<MenusGOHelper>.Instance.StoreMenu;
			}
		}
		else
		{	
			if( RalletecMobileAnalyticsManager.getInstance() && level != -1)
			{
				Debug.Log("Stats: Sending Play_Chapter - value: M_Chapter_" + level + "_Unlock_No"); 
				RalletecMobileAnalyticsManager.getInstance().SendEvent("Play_Chapter", "M_Chapter_" + level + "_Unlock_No");
			}
			// Stored before the scene load is requested, so the loaded level can read which
			// marathon chapter was chosen.
			SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = elevel;
			UIButtonManager.Instance.OnClick(EUIButtonFunctions.LoadLevel, sLevelName);	
		}
	}

	/// <summary>
	/// Refresh the Unlock popUp information. Call this when you want to refresh the prices and enable/disable the control according to te Player Credit/Gems available amount.
	/// </summary>
	public void UnlockRefresh()
	{
		PlayerProfile playerProfile = SaveGameManager.Instance.PlayerSlot;
		
		Unlock unlockItem = MonoSingleton<StoreManager>.Instance.GetUnlock(m_Level);
		
		if (unlockItem != null && m_BuyPopUp != null)
		{
			m_BuyPopUp.SetJewelsPriceLabel(unlockItem.JewelPrice);
			m_BuyPopUp.SetCreditsPriceLabel(unlockItem.CreditPrice);
			m_BuyPopUp.CallerButton = this;
			
			bool bEnableGemsBuyButton = false;
			bool bEnableCreditBuyButton = false;
			
			// A buy option is enabled only for a positive price the player can cover; for example,
			// a price of 50 with 40 jewels stays disabled, and a price of 0 is never offered.
			if (unlockItem.JewelPrice > 0 && unlockItem.JewelPrice <= playerProfile.JewelsAmount)
			{
				bEnableGemsBuyButton = true;
			}

			if (unlockItem.CreditPrice > 0 && unlockItem.CreditPrice <= playerProfile.CreditsAmount)
			{
				bEnableCreditBuyButton = true;
			}
			
			m_BuyPopUp.EnableBuyButton(bEnableGemsBuyButton, bEnableCreditBuyButton);
		}
		else
		{
			// Without a store entry the popup still opens, showing zero prices and no enabled buy
			// option.
			if (m_BuyPopUp != null)
			{
				m_BuyPopUp.SetJewelsPriceLabel(0);
				m_BuyPopUp.SetCreditsPriceLabel(0);
				m_BuyPopUp.EnableBuyButton(false, false);
				m_BuyPopUp.CallerButton = this;
				Debug.LogWarning("UIMenuMarathonButton:" + m_Level + "item not present in the Store or PopUp is null");
			}
		}
	}
		
}
