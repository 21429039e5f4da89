/*
 * Holds the data of one purchasable consumable: credit and jewel prices, type, amount and
 * duration, plus a server id and a discount flag and text that are set after construction. Type
 * and prices are fixed once the object is built, while amount, duration, server id and the
 * discount fields can be changed through their setters.
 */
using UnityEngine;

public class Consumable
{

    public enum EType
    {
        /// <summary>
        /// The values are explicit and not contiguous, so any code that stores or compares them
        /// depends on these numbers and not on declaration order.
        /// </summary>
        CreditMagnet = 3,
        FenixWings = 6,
        FenixShield = 7,
        HealthGel=9,
        DropZone = 13,
        SecondChance = 14,
        PsychGel = 15
    }

    private float m_fCreditPrice = 0.0f;
    private float m_fJewelPrice = 0.0f;
    private Consumable.EType m_eType = EType.CreditMagnet;
    private int m_iAmount = 0;
    private int m_iServerId = 0;
    private float m_fDuration = 0;
    private bool m_bOnDiscount = false;     // is the consumable on discount
    /// <summary>
    /// Null until DiscountText is assigned.
    /// </summary>
    private string m_strDiscountText;     // how much of discount do we have text

    public Consumable(float fCreditPrice, float fJewelPrice, Consumable.EType eType, int iAmount, float fDuration)
    {
        m_fCreditPrice = fCreditPrice;
        m_fJewelPrice = fJewelPrice;
        m_eType = eType;
        m_iAmount = iAmount;
        m_fDuration = fDuration;
    }


    /// <summary>
    /// This constructor leaves both prices at zero and ServerId at 0.
    /// </summary>
    public Consumable(EType eType, int iAmount, float fDuration) {
        m_eType = eType;
        m_iAmount = iAmount;
        m_fDuration = fDuration;
    }
    public float CreditPrice 
    {
        get { return m_fCreditPrice; }
    }

    public float JewelPrice
    {
        get { return m_fJewelPrice; }
    }

    public Consumable.EType Type
    {
        get { return m_eType; }
    }

    public int Amount
    {
        get { return m_iAmount; }
        set { m_iAmount = value; }
    }

    public int ServerId
    {
        get { return m_iServerId; }
        set { m_iServerId = value; }
    }

    public float Duration
    {
        get { return m_fDuration; }
        set { m_fDuration = value; }
    }

    public bool OnDiscount
    {
        get { return m_bOnDiscount; }
        set{ m_bOnDiscount = value; }
    }
    public string DiscountText
    {
        get { return m_strDiscountText; }
        set{ m_strDiscountText = value; }
    }
}
