/*
 * Plays the click sound, opens the rate-us prompt and, when an analytics manager exists, sends a
 * Main_Menu event.
 */
using UnityEngine;

public class UIRateUsButton : MonoBehaviour {
	
	public void OnClick ()
	{
		MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuDefaultOnClickAudio);
		
		RateUs.Instance.Open();

		if(RalletecMobileAnalyticsManager.getInstance())
		{
			RalletecMobileAnalyticsManager.getInstance().SendEvent("Main_Menu", "Rate_Us");
		}		
	}
	
}
