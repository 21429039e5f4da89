/*
 * On click, saves FromTally 1, so SCR_Loading then loads the menu.
 */
using UnityEngine;

public class SRC_ContinueNextLevel : MonoBehaviour {
	
	void OnClick() 
	{
		PlayerPrefs.SetInt("FromTally", 1);
		PlayerPrefs.Save();

		Application.LoadLevel("loading");
	}
}
