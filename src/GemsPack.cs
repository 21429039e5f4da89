/*
 * Holds one gem-pack offer as shown in a store: the price as ready-made text with its currency
 * symbol kept apart, a type, a name, a quantity, a description and a title, plus a discount flag
 * and text. All of these except quantity and the discount fields are fixed by the constructor.
 */
using UnityEngine;

public class GemsPack
{
    
    public enum EType
    {
        /// <summary>
        /// Each value is an explicit number, and the offer and starter entries are numbered above
        /// 1000, so they stay distinct from the plain pack values.
        /// </summary>
        None = 0,
        gems10 = 10,
        gems20 = 20,
        gems50 = 50,
        gems100 = 100,
        gems1000 = 1000,
        offergems20 = 1020,
        offergems50 = 1050,
        offergems100 = 1100,
        starterpack = 1200,
    }

	private string m_Name;
    /// <summary>
    /// Kept as text, so no arithmetic is done on the price here.
    /// </summary>
    private string m_sPrice = string.Empty;
    private EType m_eType = EType.gems1000;
    private string m_CurrencySymbol = string.Empty;
    private int m_Quantity = 0;
    private string m_strDescription;
    private string m_strTitle;
    private bool m_bOnDiscount = false;     // is the consumable on discount
    /// <summary>
    /// Null until DiscountText is assigned.
    /// </summary>
    private string m_strDiscountText;     // how much of discount do we have text

	public GemsPack(string sPrice, EType eType, string name, string currencySymbol, int quantity, string description, string title)
    {
        m_sPrice = sPrice;
        m_eType = eType;
		m_Name = name;
        m_strDescription = description;
        m_strTitle = title;
        m_CurrencySymbol = currencySymbol;
        m_Quantity = quantity;
    }

    public string Price
    {
        get { return m_sPrice; }
    }

    public EType Type
    {
        get { return m_eType; }
    }

	public string Name
	{
		get { return m_Name; }
	}

    public string CurrencySymbol
    {
        get { return m_CurrencySymbol;  }
    }
	
    public int Quantity
    {
        get { return m_Quantity; }
        set { m_Quantity = value; }
    }

    public string Description
    {
        get { return m_strDescription; }
    }

    public string Title
    {
        get { return m_strTitle; }
    }

    public bool OnDiscount
    {
        get { return m_bOnDiscount; }
        set { m_bOnDiscount = value; }
    }
    public string DiscountText
    {
        get { return m_strDiscountText; }
        set { m_strDiscountText = value; }
    }
}
