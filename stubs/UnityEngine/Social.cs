// Stand-in for the Unity engine's Social API and Game Center: a local sign-in service (works while online) that records what is reported.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}

	internal sealed class LocalUser : ILocalUser
	{
		internal bool m_Authenticated;
		public bool authenticated { get { return m_Authenticated; } }
		public string userName { get { return m_Authenticated ? "Player" : ""; } }
		public string id { get { return m_Authenticated ? "local-player" : "0"; } }
		public void Authenticate(Action<bool> callback)
		{
			m_Authenticated = Application.internetReachability != NetworkReachability.NotReachable;
			if (callback != null) callback(m_Authenticated);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public partial class GameCenterPlatform
	{
		public static void ResetAllAchievements(Action<bool> callback)
		{
			bool ok = Social.localUser.authenticated;
			if (ok) Social.ReportedProgress.Clear();
			if (callback != null) callback(ok);
		}
	}
}

namespace UnityEngine
{
	public static partial class Social
	{
		static readonly LocalUser s_User = new LocalUser();

		// What the game reported while signed in: the last progress per achievement id, and each score.
		public static readonly Dictionary<string, double> ReportedProgress = new Dictionary<string, double>();
		public static readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();

		public static ILocalUser localUser { get { return s_User; } }

		// For the host: signs the local user out.
		public static void SignOut() { s_User.m_Authenticated = false; }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = s_User.m_Authenticated;
			if (ok) ReportedProgress[achievementID] = progress;
			if (callback != null) callback(ok);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = s_User.m_Authenticated;
			if (ok) ReportedScores.Add(new KeyValuePair<string, long>(board, score));
			if (callback != null) callback(ok);
		}
	}
}
