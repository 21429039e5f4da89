// Stand-in for the AppsFlyer tracking plug-in (outside plug-in, not in the repository): logs each event instead of sending it.
using UnityEngine;

public static class AppsFlyer
{
	public static void trackEvent(string eventName, string eventValue)
	{
		Debug.Log("[analytics] AppsFlyer " + eventName + " | " + eventValue);
	}
}
