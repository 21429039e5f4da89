/*
 * Runs the unlock-purchase popup for either a marathon level button or a story chapter's secret
 * level. The two caller properties exclude each other, and OnUnlockBought branches on whichever is
 * set. The label setters only fill in text, while EnableBuyButton records whether jewels can be
 * used and toggles the credits button's collider. On purchase the price is deducted from the
 * profile and reported to the store manager. Then either the marathon button is unlocked and
 * refreshed, or the chapter's level 4 is recorded and its bonus level loaded.
 */
using UnityEngine;


public class SRC_PopUpMarathonUnlocked : MonoSingleton<SRC_PopUpMarathonUnlocked>
{
	// =====================================================================
	// Public members
	public GameObject	m_ButtonCredits;
	public GameObject	m_ButtonJewels;
	public UILabel		m_JewelPriceLabel;
	public UILabel		m_CreditPriceLabel;
	public UILocalize	m_ChapterName;
	public bool 		bHasGems;

	

	// =====================================================================
	// Properties

	public UIMenuMarathonButton CallerButton
	{
		get { return m_CallerButton; }
		// Setting either caller clears the other, so at most one branch of OnUnlockBought applies.
		set { m_CallerButton = value; m_StoryCallerButton = null; }
	}

	public SRC_LevelSectionLoadLevel StoryCallerButton
	{
		get { return m_StoryCallerButton; }
		set { m_StoryCallerButton = value; m_CallerButton = null; }
	}

	// =====================================================================
	// Public methods
	public void SetJewelsPriceLabel(float fPrice)
	{
		if( m_ButtonJewels != null && m_JewelPriceLabel != null )
		{
			if( fPrice > 0 )
			{
				// The "0" format rounds to a whole number, so 12.6 shows "13". A zero or negative
				// price shows " - ".
				m_JewelPriceLabel.text = fPrice.ToString("0");
			}
			else
			{
				m_JewelPriceLabel.text = " - ";
			}
		}
	}

	public void SetCreditsPriceLabel(float fPrice)
	{
		if( m_ButtonCredits != null && m_CreditPriceLabel != null )
		{
			if( fPrice > 0 )
			{
				m_CreditPriceLabel.text = fPrice.ToString("0");
			}
			else
			{
				m_CreditPriceLabel.text = " - ";
			}
		}
	}

	public void SetChapterTitle(string localizerKey)
	{
		if( m_ChapterName != null )
		{
			m_ChapterName.key = localizerKey;
			m_ChapterName.Localize();
		}
	}

	public void EnableBuyButton(bool bWithJewels, bool bWithCredits)
	{
		if( m_ButtonJewels != null )
		{
			// Only records jewel availability in bHasGems. Unlike the credits button, the jewels
			// button's collider is not toggled here.
			bHasGems = bWithJewels;
		}
			
		if( m_ButtonCredits != null )
		{
			BoxCollider box = m_ButtonCredits.GetComponent<BoxCollider>();
			if( box )
			{
				box.enabled = bWithCredits;
			}
		}
		
	}

	public float GetGemPrice()
	{
		// Requires CallerButton to be set, since the price comes from the unlock for its m_Level.
		return MonoSingleton<StoreManager>.Instance.GetUnlock( m_CallerButton.m_Level ).JewelPrice;
	}

	public void OnUnlockBought( UIUnlockLevelButton.EType eType )
	{
		if( m_CallerButton != null )
		{
			PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
			float price = 0;
			string buyType = string.Empty;

			switch( eType )
			{
				case UIUnlockLevelButton.EType.BuyWithCredits:
				{
					price = MonoSingleton<StoreManager>.Instance.GetUnlock( m_CallerButton.m_Level ).CreditPrice;
					// The credit price of the caller's level unlock is taken from the profile.
					// buyType names the currency for the store report.
					player.CreditsAmount -= price;
					buyType = "Coins";
					break;
				}
				case UIUnlockLevelButton.EType.BuyWithJewels:
				{
					price = MonoSingleton<StoreManager>.Instance.GetUnlock( m_CallerButton.m_Level ).JewelPrice;
					player.JewelsAmount -= price;
					buyType = "Gems";
					break;
				}
			}

			// The price is truncated when reported, so 49.9 is sent as 49.
			MonoSingleton<StoreManager>.Instance.OnUnlockBought( m_CallerButton.m_Level, (int)price, buyType );

			m_CallerButton.SetLocked( false );
			m_CallerButton.CheckStatus();
		}
		else if( m_StoryCallerButton != null )
		{
			// MI2 story chapter level translation
			Unlock.EType eChapterType = Unlock.EType.NaviBandLvl1;
			// These defaults equal chapter 1, so an unexpected chapter logs a warning and then
			// falls back to chapter 1's unlock, level and bonus scene.
			ELevels eChapterLevel = ELevels.eChapter1Level4;
			string miLevel = "NovaPrime_Ranger_LBonus1";
			switch( SRC_LevelSectionLoadLevel.selectedChapter )
			{
				case 1:
					eChapterType = Unlock.EType.NaviBandLvl1;
					eChapterLevel = ELevels.eChapter1Level4;
					miLevel = "NovaPrime_Ranger_LBonus1";
					break;
				case 2:
					eChapterType = Unlock.EType.NaviBandLvl2;
					eChapterLevel = ELevels.eChapter2Level4;
					miLevel = "NovaPrime_City_LBonus1";
					break;
				case 3:
					eChapterType = Unlock.EType.NaviBandLvl3;
					eChapterLevel = ELevels.eChapter3Level4;
					miLevel = "Nova_Tangredi_LBonus1";
					break;
				case 4:
					eChapterType = Unlock.EType.NaviBandLvl4;
					eChapterLevel = ELevels.eChapter4Level4;
					miLevel = "Iphitos_Wildland_LBonus1";
					break;
				case 5:
					eChapterType = Unlock.EType.NaviBandLvl5;
					eChapterLevel = ELevels.eChapter5Level4;
					miLevel = "Iphitos_lab_LBonus1";
					break;
				default:
					Debug.LogWarning("SRC_PopUpMarathonUnlocked - Secret level was not set correctly!");
					break;
			};

			PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
			float price = 0;
			string buyType = string.Empty;
			// Same deduction as the marathon branch, but the price comes from the chapter's unlock
			// type.
			switch( eType )
			{
				case UIUnlockLevelButton.EType.BuyWithCredits:
				{
					price = MonoSingleton<StoreManager>.Instance.GetUnlock( eChapterType ).CreditPrice;
					player.CreditsAmount -= price;
					buyType = "Coins";
					break;
				}
				case UIUnlockLevelButton.EType.BuyWithJewels:
				{
					price = MonoSingleton<StoreManager>.Instance.GetUnlock( eChapterType ).JewelPrice;
					player.JewelsAmount -= price;
					buyType = "Gems";
					break;
				}
			}

			MonoSingleton<StoreManager>.Instance.OnUnlockBought( eChapterType, (int)price, buyType );
			
			// Records the chapter's level 4 as the last level played before loading the bonus
			// scene.
			SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = eChapterLevel;
			UIButtonManager.Instance.LoadLevel(miLevel);
		}
	}

	// =====================================================================
	// Private members

	private UIMenuMarathonButton m_CallerButton;
	private SRC_LevelSectionLoadLevel m_StoryCallerButton;
}
