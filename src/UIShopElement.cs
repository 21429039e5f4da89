/*
 * Describes one shop entry. The hidden serialized m_Type selects which of the typed fields
 * (consumable, upgrade, unlock, premium) UIShopButton reads to price the item. Awake locates up to
 * two child UIShopButtons and keeps them by currency, and the setters then write price labels, the
 * discount badge and collider states onto those buttons.
 */
using UnityEngine;

public class UIShopElement : MonoBehaviour {
	
	public UILabel m_Quantity;
	/// <summary>
	/// Holds one object per upgrade level.
	/// </summary>
	public GameObject[] m_UpgradeLevel;
	
	public GameObject m_Button;

	public UILabel m_DescriptionText;
	public UILabel m_DescriptionLockText;

	public string m_LocalizerKey;
	
	[SerializeField]
	[HideInInspector]
	public EStoreElementType m_Type;
	
	[SerializeField]
	[HideInInspector]
	public Consumable.EType m_ConsumableType = Consumable.EType.CreditMagnet;
	
	[SerializeField]
	[HideInInspector]
	public Upgrade.EType m_UpgradeType = Upgrade.EType.CutlassDamage;
	
	[HideInInspector]
	[SerializeField]
	public Unlock.EType m_UnlockType = Unlock.EType.NaviBandLvl1;
	
	[HideInInspector]
	[SerializeField]
	public Premium.EType m_PremiumType = Premium.EType.CypherSkin;
	
	[HideInInspector]
	[SerializeField]
	public GemsPack.EType m_GemsPackType = GemsPack.EType.gems10;
	
	[SerializeField]
	[HideInInspector]
	public bool m_LockedGUI = false;
	
	private UIShopButton m_BuyWithCredits;
	private UIShopButton m_BuyWithJewels;
	private UIShopButton m_BuyWithMoney;
	
	#region MonoBehaviour Methods
	
	private void Awake ()
	{
		// Only the first two UIShopButtons found are examined; if both have the same currency
		// type, the second overwrites the first and the other slot stays null.
		UIShopButton[] buttons = GetComponentsInChildren<UIShopButton>();
		
		if (buttons.Length > 0)
		{
			switch (buttons[0].m_Type)
			{
			case UIShopButton.EType.BuyWithCredits:
				m_BuyWithCredits = buttons[0];
				break;
			case UIShopButton.EType.BuyWithJewels:
				m_BuyWithJewels = buttons[0];
				break;
			case UIShopButton.EType.BuyWithMoney:
				m_BuyWithMoney = buttons[0];
				break;	
			}
		}

		if (buttons.Length > 1)
		{
			switch (buttons[1].m_Type)
			{
			case UIShopButton.EType.BuyWithCredits:
				m_BuyWithCredits = buttons[1];
				break;
			case UIShopButton.EType.BuyWithJewels:
				m_BuyWithJewels = buttons[1];
				break;
			case UIShopButton.EType.BuyWithMoney:
				m_BuyWithMoney = buttons[1];
				break;	
			}
		}
	}
	
	#endregion
	
	#region UIShopElement Methods
	
	public void SetCreditsPriceLabel (float fPrice)
	{
		if (m_BuyWithCredits != null)
		{
			UILabel label = m_BuyWithCredits.GetComponentInChildren<UILabel>();

			if (label)
			{
				// The format "0" rounds to a whole number, so 12.6 shows as "13"; zero or negative
				// prices show " - ".
				if (fPrice > 0)
				{
					label.text = fPrice.ToString("0");
				}
				else
				{
					label.text = " - ";
				}
			}
		}
	}
	
	public void SetJewelsPriceLabel (float fPrice)
	{
		if (m_BuyWithJewels != null)
		{
			UILabel label = m_BuyWithJewels.GetComponentInChildren<UILabel>();

			if (label)
			{
				if (fPrice > 0)
				{
					label.text = fPrice.ToString("0");
				}
				else
				{
					label.text = " - ";
				}
			}
		}
	}

	public void SetMoneyPriceLabel (string sPrice, string currencySymbol)
	{
		if (m_BuyWithMoney != null)
		{
			UILabel label = m_BuyWithMoney.GetComponentInChildren<UILabel>();
			
			if (label)
			{
				// The symbol is placed before the price with a space, for example "$ 0.99"; a null
				// or empty price shows " - ".
				if (!string.IsNullOrEmpty(sPrice))
				{
					label.text = currencySymbol + " " + sPrice;
				}
				else
				{
					label.text = " - ";
				}
			}
		}
	}

	/// <summary>
	/// The badge lives on a UIShopElementBackground attached to m_Button. Being on discount with
	/// empty text still hides the badge rather than showing it blank.
	/// </summary>
	public void SetDiscounted (bool bOnDiscount, string text)
	{
		if( m_Button != null)
		{
			UIShopElementBackground back = m_Button.GetComponent<UIShopElementBackground>();
		
			if(back && back.m_Discount && back.m_DiscountLabel)
			{
				if(bOnDiscount)
				{
					if(!string.IsNullOrEmpty(text))
					{
						back.m_DiscountLabel.text = text;
						NGUITools.SetActive(back.m_Discount.gameObject, true);
					}
					else
					{
						back.m_DiscountLabel.text = string.Empty;
						NGUITools.SetActive(back.m_Discount.gameObject, false);
					}
				}
				else
				{
					NGUITools.SetActive(back.m_Discount.gameObject, false);
				}
			}
		}
	}
	
	/// <summary>
	/// Turning a button's BoxCollider off stops NGUI from delivering clicks to it, while leaving
	/// the button visible.
	/// </summary>
	public void EnableBuyButtons (bool bWithCredits, bool bWithJewels, bool bWithMoney)
	{
		if (m_BuyWithCredits != null)
		{
			BoxCollider col = m_BuyWithCredits.GetComponent<BoxCollider>();
			if (col)
			{
				col.enabled = bWithCredits;
			}
		}
		
		if (m_BuyWithJewels != null)
		{
			BoxCollider col = m_BuyWithJewels.GetComponent<BoxCollider>();
			if (col)
			{
				col.enabled = bWithJewels;
			}
		}
		
		if (m_BuyWithMoney != null)
		{
			BoxCollider col = m_BuyWithMoney.GetComponent<BoxCollider>();
			if (col)
			{
				col.enabled = bWithMoney;
			}
		}
	}
	
	#endregion
}
