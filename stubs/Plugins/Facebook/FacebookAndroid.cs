// Stand-in for Prime31's Facebook Android plug-in (outside plug-in, not in the repository): a sign-in stand-in that opens a session for the local user when asked and grants the permissions asked for.
using System.Collections.Generic;
using UnityEngine;

public enum FacebookSessionDefaultAudience
{
	Everyone
}

public static class FacebookAndroid
{
	public static void init()
	{
		Debug.Log("[facebook] init: local sign-in stand-in, session file " + FacebookLocalStore.Path);
	}

	public static bool isSessionValid()
	{
		return FacebookLocalStore.State.sessionOpen;
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		// A session opens at once for the machine's user, with every permission asked for granted,
		// instead of showing Facebook's login dialog; no login failure is ever raised.
		FacebookLocalStore.Data state = FacebookLocalStore.State;
		if (string.IsNullOrEmpty(state.userId))
		{
			state.userName = System.Environment.UserName;
			state.userId = "local." + state.userName;
		}
		state.sessionOpen = true;
		Grant(state, permissions);
		FacebookLocalStore.Save();
		Debug.Log("[facebook] session opened for local user " + state.userName);
		Prime31.NextFrame.Run(FacebookManager.RaiseSessionOpened);
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience audience)
	{
		FacebookLocalStore.Data state = FacebookLocalStore.State;
		if (!state.sessionOpen)
		{
			Prime31.NextFrame.Run(delegate { FacebookManager.RaiseReauthorizationFailed("no open session"); });
			return;
		}
		Grant(state, permissions);
		FacebookLocalStore.Save();
		Prime31.NextFrame.Run(FacebookManager.RaiseReauthorizationSucceeded);
	}

	public static List<object> getSessionPermissions()
	{
		FacebookLocalStore.Data state = FacebookLocalStore.State;
		List<object> granted = new List<object>();
		if (state.sessionOpen)
			granted.AddRange(state.permissions);
		return granted;
	}

	public static void logout()
	{
		FacebookLocalStore.Data state = FacebookLocalStore.State;
		state.sessionOpen = false;
		state.permissions.Clear();
		FacebookLocalStore.Save();
	}

	static void Grant(FacebookLocalStore.Data state, string[] permissions)
	{
		foreach (string permission in permissions)
			if (!state.permissions.Contains(permission))
				state.permissions.Add(permission);
	}
}
