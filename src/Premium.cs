/*
 * Holds one premium store item: credit and jewel prices, type and amount from the constructor,
 * plus a server id and a discount flag and text set later. Prices and type are read-only, while
 * amount, server id and the discount fields can change.
 */
using UnityEngine;

public class Premium
{
    public enum EType
    {
        KitaiSkin = 1,
        CypherSkin = 2,
        CreditBooster = 3
    }

    /// <summary>
    /// Stays 0 until ServerId is assigned, since the constructor does not take it.
    /// </summary>
    private int m_iServerId = 0;
    private float m_fCreditPrice = 0.0f;
    private float m_fJewelPrice = 0.0f;
    private Premium.EType m_eType = EType.KitaiSkin;
    private int m_iAmount = 0;
    private bool m_bOnDiscount = false;     // is the consumable on discount
    /// <summary>
    /// Null until DiscountText is assigned.
    /// </summary>
    private string m_strDiscountText;     // how much of discount do we have text

    public Premium(float fCreditPrice, float fJewelPrice, Premium.EType eType, int iAmount)
    {
        m_fCreditPrice = fCreditPrice;
        m_fJewelPrice = fJewelPrice;
        m_eType = eType;
        m_iAmount = iAmount;
    }

    public int ServerId      
    {
        get { return m_iServerId; }
        set { m_iServerId = value; }
    }

    public float CreditPrice
    {
        get { return m_fCreditPrice; }
    }

    public float JewelPrice
    {
        get { return m_fJewelPrice; }
    }

    public Premium.EType Type
    {
        get { return m_eType; }
    }

    public int Amount
    {
        get { return m_iAmount; }
        set { m_iAmount = value; }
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
