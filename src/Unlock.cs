/*
 * Holds one purchasable unlock: its type, credit and jewel prices, amount, server id and discount
 * state. Prices and type are fixed by the constructor, while the other values can be changed
 * afterwards.
 */
using System;

public class Unlock
{
    #region Enums

    public enum EType
    {
        /// <summary>
        /// Values start at 1: five navi band levels, then five marathon levels numbered 6 to 10.
        /// </summary>
        NaviBandLvl1 = 1,
        NaviBandLvl2 = 2,
        NaviBandLvl3 = 3,
        NaviBandLvl4 = 4,
        NaviBandLvl5 = 5,

        MarathonLvl1 = 6,
        MarathonLvl2 = 7,
        MarathonLvl3 = 8,
        MarathonLvl4 = 9,
        MarathonLvl5 = 10
    }

    #endregion

    /// <summary>
    /// Not set by the constructor, so it reads 0 until ServerId is assigned.
    /// </summary>
    int m_iServerId;
    float m_fCreditPrice;
    float m_fJewelPrice;
    EType m_eType = Unlock.EType.NaviBandLvl1;
    int m_iAmount;
    bool m_bOnDiscount;
    /// <summary>
    /// Null until DiscountText is assigned.
    /// </summary>
    string m_strDiscountText;

    public Unlock(float fCreditPrice, float fJewelPrice, EType eType, int iAmount)
    {
        m_fCreditPrice = fCreditPrice;
        m_fJewelPrice = fJewelPrice;
        m_eType = eType;
        m_iAmount = iAmount;
    }

    #region Properties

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
    public EType Type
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

    #endregion
}
