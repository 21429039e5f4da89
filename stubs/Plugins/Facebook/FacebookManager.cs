// Stand-in for Prime31's FacebookManager (outside plug-in, not in the repository): the session events, raised by the FacebookAndroid stand-in.
using System;

public class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<string> reauthorizationFailedEvent;

	internal static void RaiseSessionOpened()
	{
		if (sessionOpenedEvent != null) sessionOpenedEvent();
	}

	internal static void RaiseReauthorizationSucceeded()
	{
		if (reauthorizationSucceededEvent != null) reauthorizationSucceededEvent();
	}

	internal static void RaiseReauthorizationFailed(string error)
	{
		if (reauthorizationFailedEvent != null) reauthorizationFailedEvent(error);
	}
}
