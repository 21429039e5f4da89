/*
 * Sets up one bottom-centred ad banner at startup, sized from the screen, and forwards show and
 * hide calls to AdMobManager. m_initialized is set only after the banner is set up.
 */
using UnityEngine;

public class AdMobManagerScript : MonoBehaviour
{
	private Rect addMobArea = new Rect (0, 0, 50, 50);
	
	public static bool m_initialized = false;
	void Start () {
	
		DontDestroyOnLoad (this);
		addMobArea.x = 0;
		addMobArea.y = 0;
		addMobArea.width = Screen.width / 2;
		// The banner is half the screen wide, and its height scales 120 px per 1080 rows using
		// integer math. A 1280x720 screen gives 640x80, since 720*120/1080 = 80.
		addMobArea.height = Screen.height * 120 / 1080;
		
		if (Debug.isDebugBuild) {
			Debug.Log ("#### screewidth:" + Screen.width + ",screenheight:" + Screen.height);
			Debug.Log ("#### width:" + (int)addMobArea.width + ",height:" + (int)addMobArea.height);
		}
		
		AdMobManager.initializeAdMob ("YOUR_ADMOB_PUBLISHER_ID", (int)addMobArea.width, (int)addMobArea.height, 0, 0, AdMobManager.Alignment.BOTTOM_CENTER);
		m_initialized = true;
	}
	
	public void showAdmobAd()
	{
		AdMobManager.showAds ();
	}
	
	public void hideAdmobAds()
	{
		AdMobManager.hideAds();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
