// Stand-in for the Chartboost Android plug-in (outside plug-in, not in the repository): no ad network here, so interstitials never load and nothing is shown.
using UnityEngine;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature)
	{
		Debug.Log("[ads] Chartboost init reached the stand-in: no ad network");
	}

	public static void onStart()
	{
		Debug.Log("[ads] Chartboost onStart reached the stand-in");
	}

	public static void cacheInterstitial(string location)
	{
		Debug.Log("[ads] Chartboost cache interstitial '" + location + "' reached the stand-in: nothing to load");
		ChartBoostAndroidManager.RaiseDidFailToLoadInterstitial(location);
	}

	public static void showInterstitial(string location)
	{
		Debug.Log("[ads] Chartboost show interstitial '" + location + "' reached the stand-in: nothing shown");
		ChartBoostAndroidManager.RaiseDidFailToLoadInterstitial(location);
	}
}
