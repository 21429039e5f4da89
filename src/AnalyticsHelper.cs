/*
 * Maps the saved last-played level to chapter and mission numbers and builds analytics event names
 * from them. Story levels give chapters 1–5 with missions 1–4. Marathon levels give chapter 99
 * with the mission equal to the marathon number. Any other level gives -1 for both. Test runs the
 * mapping only when the analytics manager instance check passes, and logs the two names it builds.
 */
using UnityEngine;


static class AnalyticsHelper
{
	/// <summary>
	/// Both out values are assigned on every path; the default branch covers any level not listed.
	/// </summary>
	public static void SetChapterAndMission(out int chapter, out int mission)
	{
		switch (SaveGameManager.Instance.PlayerSlot.LastLevelPlayed)
		{
		case ELevels.eChapter1Level1:
			chapter = 1;
			mission = 1;
			break;
			
		case ELevels.eChapter1Level2:
			chapter = 1;
			mission = 2;
			break;
			
		case ELevels.eChapter1Level3:
			chapter = 1;
			mission = 3;
			break;

		case ELevels.eChapter1Level4:
			chapter = 1;
			mission = 4;
			break;

		case ELevels.eChapter2Level1:
			chapter = 2;
			mission = 1;
			break;

		case ELevels.eChapter2Level2:
			chapter = 2;
			mission = 2;
			break;

		case ELevels.eChapter2Level3:
			chapter = 2;
			mission = 3;
			break;

		case ELevels.eChapter2Level4:
			chapter = 2;
			mission = 4;
			break;

		case ELevels.eChapter3Level1:
			chapter = 3;
			mission = 1;
			break;

		case ELevels.eChapter3Level2:
			chapter = 3;
			mission = 2;
			break;
		case ELevels.eChapter3Level3:
			chapter = 3;
			mission = 3;
			break;

		case ELevels.eChapter3Level4:
			chapter = 3;
			mission = 4;
			break;

		case ELevels.eChapter4Level1:
			chapter = 4;
			mission = 1;
			break;

		case ELevels.eChapter4Level2:
			chapter = 4;
			mission = 2;
			break;

		case ELevels.eChapter4Level3:
			chapter = 4;
			mission = 3;
			break;

		case ELevels.eChapter4Level4:
			chapter = 4;
			mission = 4;
			break;

		case ELevels.eChapter5Level1:
			chapter = 5;
			mission = 1;
			break;

		case ELevels.eChapter5Level2:
			chapter = 5;
			mission = 2;
			break;

		case ELevels.eChapter5Level3:
			chapter = 5;
			mission = 3;
			break;

		case ELevels.eChapter5Level4:
			chapter = 5;
			mission = 4;
			break;
			
		case ELevels.eMarathonChapter1:
			// 99 is the marker that Test checks to switch to the marathon name format.
			chapter = 99;
			mission = 1;
			break;
			
		case ELevels.eMarathonChapter2:
			chapter = 99;
			mission = 2;
			break;
			
		case ELevels.eMarathonChapter3:
			chapter = 99;
			mission = 3;
			break;

		case ELevels.eMarathonChapter4:
			chapter = 99;
			mission = 4;
			break;
			
		case ELevels.eMarathonChapter5:
			chapter = 99;
			mission = 5;
			break;

			default:
			chapter = -1;
			mission = -1;
			break;
		}
	}
	public static void Test()
	{
		
       
		// Nothing runs unless the getInstance result evaluates as true.
		if(RalletecMobileAnalyticsManager.getInstance())
		{         
			int chapter = 0;
			int mission = 0;
			AnalyticsHelper.SetChapterAndMission( out chapter, out mission );
			
			// -1 comes only from the default branch, so an unlisted level logs nothing.
			if (chapter != -1 && mission != -1)
			{
				string textFinished = string.Empty;
				string textContinued = string.Empty;
				
				if (chapter == 99)
				{
					// Example: eMarathonChapter4 yields "M_Chapter_4_End" and
					// "M_Chapter_4_Continue".
					textFinished = "M_Chapter_" + mission + "_End";
					textContinued = "M_Chapter_" + mission + "_Continue";
				}
				else
				{
					// The mission number is placed before "Mission" and the chapter before
					// "Level"; chapter 2, mission 3 yields "C_3_Mission_2_Level_End".
					textFinished = "C_" + mission + "_Mission_"+ chapter + "_Level_End";
					textContinued = "C_" + mission + "_Mission_"+ chapter + "_Continue";
				}
				
				UnityEngine.Debug.Log(textFinished);
				UnityEngine.Debug.Log(textContinued);
			}
		}		
	}
}
