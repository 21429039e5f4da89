/*
 * Unity component that describes one store entry: item ids for each store, two names, and hidden
 * serialized fields that say which consumable, upgrade, unlock, gem pack or premium type it sells.
 * Up to two prices are set at runtime through SetPrice1 and SetPrice2, each tagged with a
 * currency, and the getters search both slots for the wanted currency. A price of -1 means there
 * is no price in that currency.
 */
using UnityEngine;

public class StoreItem : MonoBehaviour
{
    public int m_ItemID = 0;
    public int m_AndroidItemID = 0;
    public int m_AmazonItemID = 0;
    public int m_CarrierItemID = 0;

    public string m_Name1;
    public string m_Name2;

    /// <summary>
    /// These fields are hidden from the Inspector but still serialized, so their values are saved
    /// with the object without showing as plain fields.
    /// </summary>
    [HideInInspector]
    [SerializeField]//used internally
    public Consumable.EType m_ConsumableType = Consumable.EType.CreditMagnet;

    [HideInInspector]
    [SerializeField]//used internally
    public EStoreElementType m_Type;

    [SerializeField]//used internally
    [HideInInspector]
    public Upgrade.EType m_UpgradeType = Upgrade.EType.CutlassDamage;
    [HideInInspector]
    [SerializeField]
    public Upgrade.ELevel m_UpgradeLevel = Upgrade.ELevel.Level1;

    [HideInInspector]
    [SerializeField]//used internally
    public Unlock.EType m_UnlockType = Unlock.EType.NaviBandLvl1;

    [HideInInspector]
    [SerializeField]//used internally
    public GemsPack.EType m_GemsPackType;

    [SerializeField]//used internally
    [HideInInspector]
    public Premium.EType m_PremiumType = Premium.EType.CypherSkin;

    [SerializeField]//used internally
    [HideInInspector]
    public bool m_Rebuyable = true;

    /// <summary>
    /// Both slots start with no currency and a price of 0 until SetPrice1 or SetPrice2 runs.
    /// </summary>
    private ECurrencyType m_eCurrency1 = ECurrencyType.NoCurrency;
    private float m_fPrice1 = 0.0f;
    private ECurrencyType m_eCurrency2 = ECurrencyType.NoCurrency;
    private float m_fPrice2 = 0.0f;

    private bool m_bIsOnDiscount = false;//is the item on discount
    private string m_sDiscountText = string.Empty;//how much of discount do we have text
    
    
    private string m_ServerName; //localization key in server

    private int m_Quantity = 0;

    /// <summary>
    /// Premium here tags the jewel currency that GetJewelsPrice looks for.
    /// </summary>
    public enum ECurrencyType
    {
        NoCurrency = 0,
        Credits = 1,
        Premium = 2 
    }

    public ECurrencyType Currency1 { get { return m_eCurrency1; } }
    public float Price1 { get { return m_fPrice1; } }
    public ECurrencyType Currency2 { get { return m_eCurrency2; } }

    public bool IsOnDiscount
    {
        get { return m_bIsOnDiscount; }
        set { m_bIsOnDiscount = value; }
    }
    public string DiscountText
    {
        get { return m_sDiscountText; }
        set { m_sDiscountText = value; }
    }

    public string ServerName
    {
        get { return m_ServerName;  }
        set { m_ServerName = value; }
    }

    public int Quantity
    {
        get { return m_Quantity; }
        set { m_Quantity = value; }
    }

    /// <summary>
    /// A zero or negative price is stored as -1, the same value the getters return when no slot
    /// matches; for example, SetPrice1(0, Credits) makes GetCreditsPrice return -1.
    /// </summary>
    public void SetPrice1(float fPrice, ECurrencyType eCurrency)
    {
        m_eCurrency1 = eCurrency;
        if (fPrice <= 0)
        {
            m_fPrice1 = -1;
        }
        else
        {
            m_fPrice1 = fPrice;
        }
    }

    public void SetPrice2(float fPrice, ECurrencyType eCurrency)
    {
        m_eCurrency2 = eCurrency;
        if (fPrice <= 0)
        {
            m_fPrice2 = -1;
        }
        else
        {
            m_fPrice2 = fPrice;
        }
    }

    /// <summary>
    /// Slot 1 is checked before slot 2, so if both slots carry Credits, the first price wins.
    /// </summary>
    public float GetCreditsPrice()
    {
        if (m_eCurrency1 == ECurrencyType.Credits)
            return m_fPrice1;
        else if (m_eCurrency2 == ECurrencyType.Credits)
            return m_fPrice2;
        else
            return -1;
    }

    public float GetJewelsPrice()
    {
        if (m_eCurrency1 == ECurrencyType.Premium)
            return m_fPrice1;
        else if (m_eCurrency2 == ECurrencyType.Premium)
            return m_fPrice2;
        else
            return -1;
    }

    public float GetMoneyPrice()
    {
        if (m_eCurrency1 == ECurrencyType.Premium)
            return m_fPrice1;
        else if (m_eCurrency2 == ECurrencyType.Premium)
            return m_fPrice2;
        else
            return -1;
    }
}
