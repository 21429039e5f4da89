// The first scene: the two logos, the expansion-file check, the start-up (SDK) objects, the
// persistent managers the later scenes expect, and the menu music asset.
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
				a.CNLogo = Build.Label(root, "CNLogo", "CN logo").gameObject;
				a.RalletecLogo = Build.Label(root, "RalletecLogo", "Ralletec logo").gameObject;
				a.CNLogo.SetActive(false);
				a.RalletecLogo.SetActive(false);
			});

			GameObject startUp = Build.Go("StartUp");
			Build.Add<GenericActivator>(startUp, g => g.m_entitiesToActivate = new GenericActivator.Entity[0]);
			Build.Add<Init_Resolution>(startUp);
			Build.Add<QualitySettingsManager>(startUp);
			// These three keep themselves (DontDestroyOnLoad), so each is a root of its own.
			Build.Add<CharBoostScripts>(Build.Go("CharBoost"));
			Build.Add<TapJoyScripts>(Build.Go("TapJoy"));
			Build.Add<AdMobManagerScript>(Build.Go("AdMob"));

			// MenuMusic.Instance makes the track from this asset.
			Resources.Register("Prefabs/MenuMusic", Engine.Prefab("MenuMusic", go =>
			{
				Build.Add<AudioSource>(go, s => s.loop = true);
				Build.Add<MenuMusic>(go);
			}));

			ShopManagers(Build.Go("ShopManagers"));
			ProgressManagers(Build.Go("ProgressManagers"));
		}
	}
}
