/*
 * Shows a More Games badge with PlayHaven's badge text when that text is non-empty, and hides it
 * otherwise. On click it plays the menu click sound, requests PlayHaven's "more_games" content,
 * and sends a Main_Menu event to analytics.
 */
using UnityEngine;
using PlayHaven;

public class SRC_MoreGames : MonoBehaviour {

	public GameObject MoreGamesNotification;

	void Start () {
		if(MoreGamesNotification) {
			if (PlayHavenManager.instance && PlayHavenManager.instance.Badge != string.Empty)
			{
				MoreGamesNotification.SetActive(true);
				MoreGamesNotification.GetComponentInChildren<UILabel>().text = PlayHavenManager.instance.Badge;
			}
			else
			{
				MoreGamesNotification.SetActive(false);
			}
		}
	}

	public void OnClick()
	{
		// Relies on SRC_MainMenu having loaded its SoundFX book in Start.
		MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe( Recipe.ERecipeName.eMenuDefaultOnClickAudio );
		
		if (PlayHavenManager.instance)
		{
			PlayHavenManager.instance.ContentRequest("more_games");
		}

		if (RalletecMobileAnalyticsManager.getInstance())
		{
			RalletecMobileAnalyticsManager.getInstance().SendEvent("Main_Menu", "More_Games", null, null, null);
		}
	}

	void Update () {
	
	}
}
