// Stand-in for the maker's mobile analytics manager (outside library, not in the repository): logs each event instead of sending it.
using UnityEngine;

public class RalletecMobileAnalyticsManager
{
	static RalletecMobileAnalyticsManager theInstance = new RalletecMobileAnalyticsManager();

	public static RalletecMobileAnalyticsManager getInstance()
	{
		return theInstance;
	}

	public static implicit operator bool(RalletecMobileAnalyticsManager manager)
	{
		return !object.ReferenceEquals(manager, null);
	}

	public void SendEvent(string category, string action)
	{
		SendEvent(category, action, null, null, null);
	}

	public void SendEvent(string category, string action, string label, string value, string balance)
	{
		string line = "[analytics] " + category + " | " + action;
		if (label != null || value != null || balance != null)
			line += " | " + label + " | " + value + " | " + balance;
		Debug.Log(line);
	}
}
