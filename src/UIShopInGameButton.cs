/*
 * Opens the in-game shop when the store is available, and otherwise shows the server-down popup if
 * one is assigned. Opening hides the inventory and HUD, shows the shop GUI, hides the radar panel
 * and the radar, and initializes HudShopsManager as the in-game shop before an analytics event is
 * sent.
 */
using UnityEngine;

public class UIShopInGameButton : MonoBehaviour
{
	public void OnClick()
	{
		if (MonoSingleton<StoreManager>.Instance.IsStoreAvailable)
		{
			NGUITools.SetActive(MonoSingleton<HudInventory>.Instance.gameObject, false);
			NGUITools.SetActive(MonoSingleton<HudManager>.Instance.gameObject, false);
			NGUITools.SetActive(MonoSingleton<HudManager>.Instance.guiInGameShop, true);
			
			if (MonoSingleton<RadarActivator>.Instance != null)
			{
				MonoSingleton<RadarActivator>.Instance.HideRadarPanel();
				if (MonoSingleton<RadarActivator>.Instance.isRadarActive)
				{
					MonoSingleton<RadarActivator>.Instance.HideRadar();			
				}
			}
			
			HudShopsManager.Instance.Initialize(HudShopsManager.EShopType.HudInGameShop);

			if(RalletecMobileAnalyticsManager.getInstance())
			{
				int iChapter = 0;
				int iMission = 0;
				
				AnalyticsHelper.SetChapterAndMission(out iChapter, out iMission);

				// A chapter or mission of -1 sends no event.
				if(iChapter != -1 && iMission != -1)
				{
					// A chapter value of 99 is reported under the marathon event with a fixed
					// Chapter_1 value instead of its mission.
					if(iChapter != 99)
					{
						Debug.Log("Level_Inventory_C_" + iChapter + "_Mission_" + iMission + ";Store");  
						RalletecMobileAnalyticsManager.getInstance().SendEvent("Level_Inventory", "C_" + iChapter + "_Mission_" + iMission + ";Store");
					}
					else
					{
						Debug.Log("Marathon_Inventory_Inventory - value: Store");
						RalletecMobileAnalyticsManager.getInstance().SendEvent("Marathon_Inventory", "Chapter_1;Store");					
					}
				}
			}			
		}
		else
		{
			if (MonoSingleton<HudManager>.Instance.m_PopUpServerDown != null)
			{
				MonoSingleton<HudManager>.Instance.m_PopUpServerDown.SetActive(true);
			}
		}
	}
}
