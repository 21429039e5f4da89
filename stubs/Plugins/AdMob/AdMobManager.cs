// Stand-in for the AdMob Android plug-in (outside plug-in, not in the repository): no ad network here, so the banner calls are logged and nothing is shown.
using UnityEngine;

public static class AdMobManager
{
	public enum Alignment
	{
		BOTTOM_CENTER
	}

	public static void initializeAdMob(string publisherId, int width, int height, int x, int y, Alignment alignment)
	{
		Debug.Log("[ads] AdMob init reached the stand-in (" + width + "x" + height + ", " + alignment + "): no ad network");
	}

	public static void showAds()
	{
		Debug.Log("[ads] AdMob showAds reached the stand-in: nothing shown");
	}

	public static void hideAds()
	{
		Debug.Log("[ads] AdMob hideAds reached the stand-in");
	}
}
