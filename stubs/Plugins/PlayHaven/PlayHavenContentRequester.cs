// Stand-in for PlayHaven's content-request component (outside plug-in, not in the repository): receives the game's "RequestPlayHavenContent" message and asks the manager for its placement.
using UnityEngine;

namespace PlayHaven
{
	public class PlayHavenContentRequester : MonoBehaviour
	{
		public string placement = string.Empty;

		public void RequestPlayHavenContent()
		{
			PlayHavenManager.instance.ContentRequest(placement);
		}
	}
}
