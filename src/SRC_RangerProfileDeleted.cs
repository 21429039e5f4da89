/*
 * Replaces the current ranger with a fresh default one by clearing ranger data, creating a male
 * ranger with the localized default name and setting the first-time and FTUE store flags. It then
 * resets the selected chapter, saves and flushes, and refreshes both ranger displays.
 */
using UnityEngine;

public class SRC_RangerProfileDeleted : MonoBehaviour {
	
	public UILabel playerName;
	
	void OnClick()
	{
		SaveGameManager.Instance.ResetRangerInfo();
		SaveGameManager.Instance.CreateRanger( string.Format( Localization.Localize("RangerName") ),ERangerSex.eMale,12000.0f );		
		SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime = true;
		SaveGameManager.Instance.PlayerSlot.IsFTUEStoreEnable = true;
		
		SRC_LevelSectionLoadLevel.selectedChapter = 0;
		SaveGameManager.Instance.Save();
	   	SaveGameManager.Instance.Flush(); 
		MonoSingleton<HudRangerHQ>.Instance.UpdateRangerInfo();
		MonoSingleton<SRC_MainMenu>.Instance.UpdateRangerInfo();
		
		if( RalletecMobileAnalyticsManager.getInstance() )
		{
       		RalletecMobileAnalyticsManager.getInstance().SendEvent("Ranger_HQ", "Delete_Profile", null, null, null );
        }
	}
}
