/*
 * Completes a marathon unlock from the buy popup. The credits and money buttons hand their
 * currency to OnUnlockBought and close the popup. The jewels button does the same only when the
 * popup reports enough gems; otherwise it sets a PlayerPrefs flag, swaps CurrentMenu and
 * PreviousMenu back to the store, and shows the store's cannot-buy popup.
 */
using UnityEngine;

public class UIUnlockLevelButton : MonoBehaviour {
	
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
	
	public SRC_PopUpMarathonUnlocked m_RelatedPopUp;
	
	public void OnClick ()
	{
		if (m_RelatedPopUp == null)
		{
			Debug.LogError("UIUnlockLevelButton"+ name +"does not have a related PopUp!");
			return;
		}
		
		// Play effect
		MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuDefaultOnClickAudio);		
		
		PlayerProfile profile = SaveGameManager.Instance.PlayerSlot;
		
		bool bCanBuy = false;
		
		if(m_Type == EType.BuyWithJewels)
		{
			if(m_RelatedPopUp.bHasGems)
			{
				m_RelatedPopUp.OnUnlockBought(m_Type);
				m_RelatedPopUp.gameObject.SetActive(false);
				
				return;
			}
			else
			{
				PlayerPrefs.SetInt("NoGemsMarathonGUI", 1);
				
				m_RelatedPopUp.gameObject.SetActive(false);

				// Relies on UIMenuMarathonButton.OnClick having set these menus; here the marathon
				// menu is hidden and the store shown.
				MonoSingleton<MenusGOHelper>.Instance.CurrentMenu.SetActive(false);
				MonoSingleton<MenusGOHelper>.Instance.PreviousMenu.SetActive(true);

				HudShopsManager.Instance.Initialize(HudShopsManager.EShopType.HudMenuShop);
				MonoSingleton<HudShop>.Instance.ShowCantBuyPopUpMarathon();
			}
		}
		else
		{
			m_RelatedPopUp.OnUnlockBought(m_Type);
			m_RelatedPopUp.gameObject.SetActive(false);
		}
	}
	
	#endregion
}
