/*
 * Picks the first screen: while the PlayerPrefs flag is 0 or missing, the tutorial plays;
 * otherwise the loading scene opens and the static fromsplash flag is raised.
 */
using UnityEngine;

public class UIPlayTutorial : MonoBehaviour {
	
	public static bool fromsplash = false;
	
	public void OnClick ()
	{
		if (PlayerPrefs.GetInt("IsUserNotFirstTime", 0) == 0) {
			Debug.Log("==in the loading of tutorial first time user coming");
			SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime=false;

			UIButtonManager.Instance.OnClick(EUIButtonFunctions.playTutorial, "menu");
		} else {
			Debug.Log("==in the loading of menu no need to play tutorail");
			SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime=true;
			
			Application.LoadLevel("loading");
			fromsplash=true;
		}
	}
	
	
}
