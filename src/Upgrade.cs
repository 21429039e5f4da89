using System;
using System.Collections.Generic;
using UnityEngine;

public class Upgrade
{
    #region Enums

    /// <summary>
    /// Values are not contiguous and not in numeric order. Only the numbers matter, so do not
    /// renumber when adding entries.
    /// </summary>
    public enum EType
    {
        GlideJump = 0,
        SlideRoll = 1,
        SmallHealth = 3,
        CutlassDamage = 4,
        Meditation = 10,
        DropZoneUpgrade = 5,
        MagnetBoost = 8
    }

    public enum ELevel
    {
        NoLevel = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Level6 = 6
    }

    #endregion

    private Dictionary<Upgrade.ELevel, float> m_CreditPrices;
    private Dictionary<Upgrade.ELevel, float> m_JewelsPrices;
    private Dictionary<Upgrade.ELevel, string> m_DiscountText;
    private Dictionary<Upgrade.ELevel, bool> m_OnDiscount;

    private int m_iServerId;
    private ELevel m_eLevel;
    private EType m_eType = EType.SlideRoll;

    public Upgrade(EType eType)
    {
        m_eType = eType;
        m_eLevel = ELevel.NoLevel;

        m_CreditPrices = new Dictionary<Upgrade.ELevel, float>();
        m_JewelsPrices = new Dictionary<Upgrade.ELevel, float>();
        m_OnDiscount = new Dictionary<Upgrade.ELevel, bool>();
        m_DiscountText = new Dictionary<Upgrade.ELevel, string>();
    }

    #region Properties

    public int ServerId
    {
        get { return m_iServerId; }
        set { m_iServerId = value; }
    }

    public EType Type
    {
        get { return m_eType; }
    }

    public ELevel CurrentLevel
    {
        get { return m_eLevel; }
        set { m_eLevel = value; }
    }

    public int CurrentLevelAsInt
    {
        // The ELevel values equal their level numbers, so this yields 0 to 6.
        get { return (int)m_eLevel; }
    }

    /// <summary>
    /// Level6 is the top level and maps back to NoLevel. Callers must treat NoLevel as "no further
    /// level", not as a wrap to the start.
    /// </summary>
    public ELevel NextLevel
    {
        get { 
			switch (m_eLevel)
            {
                case ELevel.NoLevel:
					return ELevel.Level1;
				case ELevel.Level1:
                    return ELevel.Level2;
                case ELevel.Level2:
                    return ELevel.Level3;
                case ELevel.Level3:
                    return ELevel.Level4;
                case ELevel.Level4:
                    return ELevel.Level5;
                case ELevel.Level5:
                    return ELevel.Level6;
            }
			return ELevel.NoLevel;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Values outside 0 to 6 only log a warning and leave the current level unchanged.
    /// </summary>
    public void SetLevelFromInt(int iLevel)
    {
        switch(iLevel)
        {
            case 0:
                m_eLevel = ELevel.NoLevel;
                break;
            case 1:
                 m_eLevel = ELevel.Level1;
                break;
            case 2:
                 m_eLevel = ELevel.Level2;
                break;
            case 3:
                m_eLevel = ELevel.Level3;
                break;
            case 4:
                m_eLevel = ELevel.Level4;
                break;
            case 5:
                m_eLevel = ELevel.Level5;
                break;
            case 6:
                m_eLevel = ELevel.Level6;
                break;
            default:
                Debug.LogWarning("SetLevelFromInt : value " + iLevel + " is not valid");
                break;
        }
    }

    //This method is used to set the price of the upgraded item for a specific level
    //For example you can ser the price of the slide roll upgrade to level 1 to some gold
    public void SetCreditPrice(ELevel eLevel, float fPrice)
    {
        if (m_CreditPrices.ContainsKey(eLevel) == true)
        {
            m_CreditPrices[eLevel] = fPrice;
        }
        else
        {
            m_CreditPrices.Add(eLevel, fPrice);
        }
    }

    //This method is used to get the price of the upgraded item for a specific level
    public float GetCreditPrice(ELevel eLevel)
    {
        if (m_CreditPrices.ContainsKey(eLevel) == true)
        {
            return m_CreditPrices[eLevel];
        }

        return 0;
    }
    
    //This method is used to set the price of the upgraded item for a specific level
    //For example you can ser the price of the slide roll upgrade to level 1 to some gold
    public void SetJewelsPrice(ELevel eLevel, float fPrice)
    {
        if (m_JewelsPrices.ContainsKey(eLevel) == true)
        {
            m_JewelsPrices[eLevel] = fPrice;
        }
        else
        {
            m_JewelsPrices.Add(eLevel, fPrice);
        }
    }

    //This method is used to get the price of the upgraded item for a specific level
    public float GetJewelsPrice(ELevel eLevel)
    {
        if (m_JewelsPrices.ContainsKey(eLevel))
        {
            return m_JewelsPrices[eLevel];
        }

        return 0;
    }

    //This method is used to set the discount to an upralded item for a specific level
    //You can put some text and this text can be displayed independently for each level
    public void SetDiscount(ELevel eLevel, bool bOnDiscount, string text)
    {
        if (m_OnDiscount.ContainsKey(eLevel))
        {
            m_OnDiscount[eLevel] = bOnDiscount;
        }
        else
        {
            m_OnDiscount.Add(eLevel, bOnDiscount);
        }

        if (m_DiscountText.ContainsKey(eLevel))
        {
            m_DiscountText[eLevel] = text;
        }
        else
        {
            m_DiscountText.Add(eLevel, text);
        }
    }

    //Get true if an upgraded item is on discount for a specific level
    public bool GetOnDiscount(ELevel eLevel)
    {
        if (m_OnDiscount.ContainsKey(eLevel))
        {
            return m_OnDiscount[eLevel];
        }
        return false;
    }

    //This method is used to get the discount text of a level reached by an upgraded item
    public string GetDiscountText(ELevel eLevel)
    {
        if (m_DiscountText.ContainsKey(eLevel))
        {
            return m_DiscountText[eLevel];
        }
        return string.Empty;
    }

    //This method returns the number of upgrade levels that have a price for an item
    public int GetMaxLevel()
    {
        int iCreditCount = 0;
        // The constructor always creates both maps, so these checks only matter if that changes.
        if (m_CreditPrices != null)
        {
            iCreditCount = m_CreditPrices.Count;
        }
        int jewelsCount = 0;
        if (m_JewelsPrices != null)
        {
            jewelsCount = m_JewelsPrices.Count;
        }

        if (iCreditCount > jewelsCount)
            return iCreditCount;
        else
            return jewelsCount;
    }

    #endregion
}
