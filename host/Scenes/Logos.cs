// The first scene: the two logos, the expansion-file check and the start-up objects.
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		static void Logos()
		{
			GameObject root = Build.Go("Logos");
			Build.Add<GoogleDownloaderInit>(root);
			Build.Add<SRC_LogosAnimation>(root, a =>
			{
				a.logos = root;
				a.CNLogo = Build.Go("CNLogo", root, false);
				a.RalletecLogo = Build.Go("RalletecLogo", root, false);
			});
		}
	}
}
