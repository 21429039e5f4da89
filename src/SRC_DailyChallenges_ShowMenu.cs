/*
 * Writes today's daily challenge text into a label from OnGUI. In main-menu mode the text is
 * written only until the profile's message-displayed flag is set, which happens on the first
 * write. Otherwise it is rewritten on every OnGUI call.
 */
using UnityEngine;

public class SRC_DailyChallenges_ShowMenu : MonoBehaviour {

	public UILabel dailyChallenge;
	public bool mainMenu;

	void OnGUI () 
	{
		if(mainMenu)
		{
			if (!DailyChallengesManager.Instance.IsNewDailyChallengeMessageDisplayed())
			{			
				EDailyChallengeType type = DailyChallengesManager.Instance.TodayChallengeType;
				int valueToBeat = (int)SaveGameManager.Instance.PlayerSlot.GetDailyChallengeValueToBeat( type );
				// The key is DailyChallenges_0 followed by the type's integer, so type 2 gives
				// DailyChallenges_02; valueToBeat fills its {0} placeholder.
				dailyChallenge.text = string.Format(Localization.Localize("DailyChallenges_0" + (int)type), valueToBeat);
				// Setting and saving the flag makes later OnGUI calls skip this block.
				SaveGameManager.Instance.PlayerSlot.SetNewDailyChallengeMessageDisplayed(true);
				SaveGameManager.Instance.Save();
			}
		}
		else
		{
			EDailyChallengeType type = DailyChallengesManager.Instance.TodayChallengeType;
			int valueToBeat = (int)SaveGameManager.Instance.PlayerSlot.GetDailyChallengeValueToBeat( type );
			dailyChallenge.text = string.Format(Localization.Localize("DailyChallenges_0" + (int)type), valueToBeat);
		}
	}
}
