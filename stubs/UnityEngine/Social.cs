// Stand-in for the Unity engine's Social API and Game Center: a local sign-in service (works while online); a report succeeds while signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	internal sealed class LocalUser : ILocalUser
	{
		internal bool m_Authenticated;
		public bool authenticated { get { return m_Authenticated; } }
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
			if (callback != null) callback(Social.localUser.authenticated);
		}
	}
}

namespace UnityEngine
{
	public static partial class Social
	{
		static readonly LocalUser s_User = new LocalUser();

		public static ILocalUser localUser { get { return s_User; } }

		/// <summary>
		/// The stub drops the id and progress and answers with the sign-in state; Unity sends the
		/// report to the active social platform.
		/// </summary>
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null) callback(s_User.authenticated);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (callback != null) callback(s_User.authenticated);
		}
	}
}
