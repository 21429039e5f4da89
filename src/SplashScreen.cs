using UnityEngine;

public class SplashScreen : MonoBehaviour {
//
// REUSABLE MEMBERS
// 

	VservPlugin vservPlugin;

	void Start() {
		Social.localUser.Authenticate(ProcessAuthentication);
        SaveGameManager.Instance.Load();
		
		MenuMusic.Instance.PlayMusic();
	}
	
	void Update()
	{
		// Check if 'Back' has been selected.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			#if UNITY_ANDROID
			Debug.Log("Back Key Implemented");
			Application.Quit();
			#endif
		}	
		
		if( Debug.isDebugBuild && Input.GetKeyDown( KeyCode.Space ) )
        {
		    PlayerPrefs.DeleteAll();
        }
      
	}
 	
//
// REUSABLE FUNCTIONS
// 
	private void ProcessAuthentication (bool success) 
	{
		if (success) 
		{
			Debug.Log ("SplashScreen::ProcessAuthentication> authenticated");
			
		} else {
			Debug.Log ("SplashScreen::ProcessAuthentication> fail");
		}
	}
}
