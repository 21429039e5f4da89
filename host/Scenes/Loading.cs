// The "loading" scene: SCR_Loading shows a tip under "Loading" and routes by the hand-off prefs.
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		static void Loading()
		{
			Resources.Register("GUI/LoadingBG/loadingBg_0", Engine.Prefab("loadingBg_0", null));
			GameObject loading = Build.Go("Loading");
			Build.LocLabel(loading, "loadingTipText");
			Build.Add<SCR_Loading>(loading);
		}
	}
}
