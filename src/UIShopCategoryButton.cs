/*
 * Refreshes the shop's displayed elements on click, playing the click sound only when the current
 * shop is the menu shop.
 */
using UnityEngine;

public class UIShopCategoryButton : MonoBehaviour {
	
	public EStoreElementType m_Type;
	
	#region Public Methods
	
	public void OnClick ()
	{
		HudShopsManager.Instance.UpdateElements();
		
		if (HudShopsManager.Instance.CurrentShop == HudShopsManager.EShopType.HudMenuShop)
		{
			// Play effect
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuDefaultOnClickAudio);
		}
	}
	
	#endregion
}
