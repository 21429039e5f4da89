/*
 * Sets the text of one purchase pop-up and records which kind of message it now shows. Each Set
 * method writes a localized string into m_Text and then stores an EType value that callers read
 * through MsgType. ShowCancelButton toggles the cancel button on its own and never touches that
 * value. Label writes are skipped when m_Text is unassigned, but the type is still recorded, so
 * MsgType reflects the last Set call even without a label.
 */
using UnityEngine;

public class SRC_PopUpPurchase : MonoSingleton<SRC_PopUpPurchase> {

	public GameObject m_CancelButton = null;
	public UILabel m_Text = null;
	
	/// <summary>
	/// Starts as 0, the first member OutOfCredits, so MsgType reports OutOfCredits before any Set
	/// method has run.
	/// </summary>
	private EType m_Type = 0;
	public EType	MsgType	{
		get{
			return m_Type;
		}
	}

	
	/// <summary>
	/// Both FTUE welcome setters record FTUEStoreWelcomeOk and both FTUE bought setters record
	/// FTUEStoreCompleted, so the stored value does not tell store step 1 from step 2.
	/// </summary>
	public enum EType {
		OutOfCredits,
		OutOfGems,
		BoughtSomething,
		FTUEStoreWelcomeOk,
		FTUEStoreCompleted,
	}
	
	/// <summary>
	/// Only changes the button's active state; with no button assigned the call has no effect.
	/// </summary>
	public void ShowCancelButton(bool bValue)
	{
		if(m_CancelButton != null)
		{
			Debug.Log("ShowCancelButton");
			m_CancelButton.SetActive(bValue);
		}
	}

	public void 	SetCantBuyWithCreditsText()
	{
		if(m_Text != null)
		{
			Debug.Log("SetCantBuyWithCreditsText");
			m_Text.text = Localization.Localize("StoreItem_Description_NotEnoughCoins");
		}
		m_Type = EType.OutOfCredits;
	}
	
	public void 	SetCantBuyWithGemsText()
	{
		if(m_Text != null)
		{
			Debug.Log("SetCantBuyWithGemsText");
			m_Text.text = Localization.Localize("StoreItem_Description_NotEnoughGems");
		}
		m_Type = EType.OutOfGems;
	}

	/// <summary>
	/// Builds the localized item title from the element's category and subtype, then passes it as
	/// argument 0 to the localized purchase message. The element is read only when m_Text is
	/// assigned, so a null element fails only in that case.
	/// </summary>
	public void 	SetYouBoughtText(UIShopElement element)
	{
		if(m_Text != null)
		{
			string itemLocalizationKey = string.Empty;
			// A category or subtype missing from these switches keeps the empty key, which is
			// still passed to Localize below.
			switch(element.m_Type)
			{
			case EStoreElementType.Consumable:
				switch(element.m_ConsumableType)
				{
				case Consumable.EType.CreditMagnet : itemLocalizationKey = "StoreItem_Cons_CreditMagnet_Title"; break;
				case Consumable.EType.DropZone: itemLocalizationKey = "StoreItem_Cons_DropZone_Title"; break;
				case Consumable.EType.FenixShield: itemLocalizationKey = "StoreItem_Cons_FenixShield_Title"; break;
				case Consumable.EType.FenixWings: itemLocalizationKey = "StoreItem_Cons_FenixWings_Title"; break;
				case Consumable.EType.HealthGel: itemLocalizationKey = "StoreItem_Cons_HealthGel_Title"; break;
				case Consumable.EType.PsychGel: itemLocalizationKey = "StoreItem_Cons_CreditBooster_Title"; break;
				case Consumable.EType.SecondChance: itemLocalizationKey = "StoreItem_Cons_SecondChance_Title"; break;
				}
				break;
			case EStoreElementType.Upgrade:
				switch(element.m_UpgradeType)
				{
				case Upgrade.EType.CutlassDamage : itemLocalizationKey = "StoreItem_Upgr_CutlassDamage_Title"; break;
				case Upgrade.EType.DropZoneUpgrade : itemLocalizationKey = "StoreItem_Upgr_DropZone_Title"; break;
				case Upgrade.EType.GlideJump : itemLocalizationKey = "StoreItem_Upgr_GlideJump_Title"; break;
				case Upgrade.EType.MagnetBoost : itemLocalizationKey = "StoreItem_Upgr_MagnetBooster_Title"; break;
				case Upgrade.EType.Meditation : itemLocalizationKey = "StoreItem_Upgr_Meditation_Title"; break;
				case Upgrade.EType.SlideRoll : itemLocalizationKey = "StoreItem_Upgr_SlideRoll_Title"; break;
				case Upgrade.EType.SmallHealth : itemLocalizationKey = "StoreItem_Upgr_SmallHealth_Title"; break;
				}
				break;
			case EStoreElementType.Unlock:
				switch(element.m_UnlockType)
				{
				case Unlock.EType.NaviBandLvl1 : itemLocalizationKey = "StoreItem_Unlo_NaviBandLvl1_Title"; break;
				case Unlock.EType.NaviBandLvl2 : itemLocalizationKey = "StoreItem_Unlo_NaviBandLvl2_Title"; break;
				case Unlock.EType.NaviBandLvl3 : itemLocalizationKey = "StoreItem_Unlo_NaviBandLvl3_Title"; break;
				case Unlock.EType.NaviBandLvl4 : itemLocalizationKey = "StoreItem_Unlo_NaviBandLvl4_Title"; break;
				case Unlock.EType.NaviBandLvl5 : itemLocalizationKey = "StoreItem_Unlo_NaviBandLvl5_Title"; break;
				}
				break;
			case EStoreElementType.Premium:
				switch(element.m_PremiumType)
				{
				case Premium.EType.KitaiSkin : itemLocalizationKey = "StoreItem_Prem_KitaiSkin_Title"; break;
				case Premium.EType.CreditBooster : itemLocalizationKey = "StoreItem_Prem_CreditBooster_Title"; break;
				}
				break;
			}
			
			string itemName = Localization.Localize(itemLocalizationKey);
			// For example, with a HealthGel consumable the translated HealthGel title is inserted
			// wherever the purchase message has its {0} placeholder.
			m_Text.text = string.Format(Localization.Localize("PopUp_Text_Purchase_ItemBought"), itemName);
		}
		Debug.Log("SetYouBoughtText");
		m_Type = EType.BoughtSomething;
	}

	/// <summary>
	/// Shows the first store tutorial's completion text; the four FTUE setters differ only in the
	/// key used and the type recorded.
	/// </summary>
	public void SetFTUEStore1Text()
	{
		if(m_Text != null)
		{
			Debug.Log("SetFTUEStore1Text");
			m_Text.text = Localization.Localize("Tutorial_Store_01_Bought");
		}
		m_Type = EType.FTUEStoreCompleted;
	}
	
	public void SetFTUEStore2Text()
	{
		if(m_Text != null)
		{
			Debug.Log("SetFTUEStore2Text");
			m_Text.text = Localization.Localize("Tutorial_Store_02_Bought");
		}
		m_Type = EType.FTUEStoreCompleted;
	}

	public void SetFTUE1WelcomeText()
	{
		if(m_Text != null)
		{
			Debug.Log("SetFTUE1WelcomeText");
			m_Text.text = Localization.Localize("Tutorial_Store_01_Welcome");
		}
		m_Type = EType.FTUEStoreWelcomeOk;
	}
	
	public void SetFTUE2WelcomeText()
	{
		if(m_Text != null)
		{
			Debug.Log("SetFTUE2WelcomeText");
			m_Text.text = Localization.Localize("Tutorial_Store_02_Welcome");
		}
		m_Type = EType.FTUEStoreWelcomeOk;
	}

}
