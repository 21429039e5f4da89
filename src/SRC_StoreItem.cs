/*
 * Opens a store item's detail pop-up and fills its title and description with localization keys
 * built from the clicked element's category and subtype.
 */
using UnityEngine;

public class SRC_StoreItem : MonoBehaviour {
	
	public GameObject ShowPopUp;
	
	public UILocalize localTitle;
	public UILocalize localDesc;
	
	void OnClick()
	{
		
		// The pop-up is activated before the element check, so it opens even when no UIShopElement
		// is found, and the labels then keep their previous keys.
		NGUITools.SetActive(ShowPopUp, true) ;
		
		UIShopElement uiShopElement = (UIShopElement)GetComponent<UIShopElement>();
		
		if( null != uiShopElement )
		{
			// Categories are checked in order; a type matching none of the four leaves both labels
			// as they were.
			if(EStoreElementType.Consumable == uiShopElement.m_Type)
			{
				Consumable.EType	eConsumableType = uiShopElement.m_ConsumableType;
				
				// Concatenating an enum uses its member name, so HealthGel yields
				// "StoreItem_Cons_HealthGel_Title", and the description key differs only in its
				// suffix.
				string strLocalizeKeyTitle = "StoreItem_Cons_" + eConsumableType + "_Title";
				
				localTitle.key = strLocalizeKeyTitle;
				// The key is set first, so Localize shows the new key's text.
				localTitle.Localize();
				
				string strLocalizeKeyDesc = "StoreItem_Cons_" + eConsumableType + "_Description";
				
				localDesc.key = strLocalizeKeyDesc;
				localDesc.Localize();
			}
			else if( EStoreElementType.Upgrade == uiShopElement.m_Type)
			{
				Upgrade.EType	eUpgradeType = uiShopElement.m_UpgradeType;
				
				string strLocalizeKeyTitle = "StoreItem_Upgr_" + eUpgradeType + "_Title";
				
		
				localTitle.key = strLocalizeKeyTitle;
				localTitle.Localize();
				
				string strLocalizeKeyDesc = "StoreItem_Upgr_" + eUpgradeType + "_Description";
				
				localDesc.key = strLocalizeKeyDesc;
				localDesc.Localize();
			} 
			else if( EStoreElementType.Unlock == uiShopElement.m_Type)
			{
				Unlock.EType	eUnlockType = uiShopElement.m_UnlockType;
				
				string strLocalizeKeyTitle = "StoreItem_Unlo_" + eUnlockType + "_Title";
				
				localTitle.key = strLocalizeKeyTitle;
				localTitle.Localize();
				
				string strLocalizeKeyDesc = "StoreItem_Unlo_" + eUnlockType + "_Description";
				
				localDesc.key = strLocalizeKeyDesc;
				localDesc.Localize();
			} 
			else if( EStoreElementType.Premium == uiShopElement.m_Type )
			{
				Premium.EType	eType = uiShopElement.m_PremiumType;
				
				string strLocalizeKeyTitle = "StoreItem_Prem_" + eType + "_Title";
				
				localTitle.key = strLocalizeKeyTitle;
				localTitle.Localize();
				
				string strLocalizeKeyDesc = "StoreItem_Prem_" + eType + "_Description";
				
				localDesc.key = strLocalizeKeyDesc;
				localDesc.Localize();
			}
		}
		else
		{
			Debug.LogWarning("SRC_StoreItem OnClick() - No UIShopElement script attached!");
		}
	}
}
