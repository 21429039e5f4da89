/*
 * Handles a buy click on a shop item. It reads the price of the parent UIShopElement's item from
 * StoreManager according to the element's category, then compares the player's balance in this
 * button's currency. The purchase goes to HudShopsManager.OnBuyButtonClick when the player can
 * pay, and otherwise the cannot-buy popup is shown.
 */
using UnityEngine;

public class UIShopButton : MonoBehaviour {
	
	#region Enumerators/Constants
	
	public enum EType
	{
		BuyWithCredits,
		BuyWithJewels,
		BuyWithMoney,   
	}
	
	#endregion
	
	#region Public Variables

	public EType m_Type;
	
	#endregion
	
	public void OnClick ()
	{
		// The button must be a direct child of the GameObject that holds UIShopElement; deeper
		// nesting falls through to the error log.
		Transform parent = this.transform.parent;
		
		UIShopElement element = parent.gameObject.GetComponent<UIShopElement>();
		
		if (element != null)
		{
			float fCredits = 0.0f;
			float fJewels = 0.0f;

			switch (element.m_Type)
			{
				case EStoreElementType.Consumable:
				fCredits = MonoSingleton<StoreManager>.Instance.GetConsumable(element.m_ConsumableType).CreditPrice;
				fJewels = MonoSingleton<StoreManager>.Instance.GetConsumable(element.m_ConsumableType).JewelPrice;
				break;
			
				case EStoreElementType.Premium:
				fCredits = MonoSingleton<StoreManager>.Instance.GetPremium(element.m_PremiumType).CreditPrice;
				fJewels = MonoSingleton<StoreManager>.Instance.GetPremium(element.m_PremiumType).JewelPrice;
				break;
			
				case EStoreElementType.Unlock:
				fCredits = MonoSingleton<StoreManager>.Instance.GetUnlock(element.m_UnlockType).CreditPrice;
				fJewels = MonoSingleton<StoreManager>.Instance.GetUnlock(element.m_UnlockType).JewelPrice;
				break;
			
				case EStoreElementType.Upgrade:
				// Upgrades are priced at their next level, not at the level already owned.
				Upgrade upgrade = MonoSingleton<StoreManager>.Instance.GetUpgrade(element.m_UpgradeType);
				fCredits = upgrade.GetCreditPrice(upgrade.NextLevel);
				fJewels = upgrade.GetJewelsPrice(upgrade.NextLevel);
				break;
			}

			PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
			bool bCanBuy = false;
			switch (m_Type)
			{
			case EType.BuyWithCredits:
				bCanBuy = profile.CreditsAmount >= fCredits;
				break;
			case EType.BuyWithJewels:
				bCanBuy = profile.JewelsAmount >= fJewels;
				break;
			// Real-money purchases skip the balance check; the element's price fields are not
			// consulted for this type.
			case EType.BuyWithMoney:
				bCanBuy = true;
				break;	
			}
			
			if (bCanBuy)
			{
				HudShopsManager.Instance.OnBuyButtonClick(this, element);
			}
			else
			{
				HudShopsManager.Instance.ShowCantBuyPopUp(this, element);
			}
		}
		else
		{
			Debug.LogError("UISopButton: " + name + " does not have a parent with the script UIShopElement!");
		}

		// The click sound plays only in the menu shop, and it plays even when the parent element
		// was missing.
		if (HudShopsManager.Instance.CurrentShop == HudShopsManager.EShopType.HudMenuShop)
		{
			// Play effect
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuDefaultOnClickAudio);
		}
	}
}
