/*
 * Clicking opens the leaderboard via the menu handler, then logs a main-menu analytics event if
 * available.
 */
using UnityEngine;

public class FacebookShowLeaderboard : MonoBehaviour {

	void OnClick()
	{
		Debug.Log("FacebookShowLeaderboard OnClick");
		MonoSingleton<FacebookMenuHandler>.Instance.OnIconClick();

		if(RalletecMobileAnalyticsManager.getInstance() != null)
		{
			RalletecMobileAnalyticsManager.getInstance().SendEvent("Main_Menu", "Facebook");
		}
	}
}
