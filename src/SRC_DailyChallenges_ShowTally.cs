/*
 * Shows the daily challenge result on the tally screen, at most once per component.
 */
using UnityEngine;

public class SRC_DailyChallenges_ShowTally : MonoBehaviour 
{
	public UILabel			dailyChallenge;
	public Animation		anim;

	private	bool			displayMessage;

	void Start()
	{
		displayMessage = false;
	}

	void OnGUI()
	{
		// displayMessage stops repeated OnGUI calls from handling the completion more than once.
		if( !displayMessage )
		{
			PlayerProfile myPlayerProfile = SaveGameManager.Instance.PlayerSlot;
			if( myPlayerProfile.IsDailyChallengeCompleted() )
			{
				// The profile flag keeps the message from being shown again in later tally
				// screens.
				if( !myPlayerProfile.IsDailyChallengeCompletedMessageDisplayed() )
				{
					displayMessage = true;
					EDailyChallengeType type = DailyChallengesManager.Instance.TodayChallengeType;
					// Read before SetNextValueToBeat, so the label shows the value that was just
					// beaten.
					int valueToBeat = (int)SaveGameManager.Instance.PlayerSlot.GetDailyChallengeValueToBeat(type);
					dailyChallenge.text = string.Format(Localization.Localize("DailyChallenges_0" + (int)type), valueToBeat);
						
					// Writes 2 to the completion state, moves to the next target and saves, then
					// plays the reveal animation.
					SaveGameManager.Instance.PlayerSlot.CurrentDailyChallengeCompleted = 2;
					DailyChallengesManager.Instance.SetNextValueToBeat(type);
					SaveGameManager.Instance.Save();

					ActiveAnimation.Play(anim, "Tally_Box_DailyChallenges", AnimationOrTween.Direction.Forward);
				}
			}
		}
	}
}
