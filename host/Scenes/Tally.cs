// The "tally" scene (the results after a level: TallyHudManager counts up and banks the run, the
// rank-up, the daily challenge box, continue/retry/menu) and "tally_tutorial", the same screen with
// the store tutorial popup open for a first-time player.
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		static void RegisterTally()
		{
			// The same builder serves both scene names; the flag only decides whether the store
			// tutorial popup starts open.
			Engine.RegisterScene("tally", () => Tally(false));
			Engine.RegisterScene("tally_tutorial", () => Tally(true));
		}

		static void Tally(bool tutorial)
		{
			GameObject ui = Build.Go("UI Root");
			GameObject time = Build.Go("TimeGroup", ui), distance = Build.Go("DistanceGroup", ui);
			GameObject rankUp = Build.Go("RankUp", ui);
			// Of the three rank-up clips, the text starts active while the logo and the rewards
			// start inactive.
			Animation logo = TallyAnimation(rankUp, "Logo", "Tally_RankUp_Logo", false);
			Animation text = TallyAnimation(rankUp, "Text", "Tally_RankUp", true);
			Animation items = TallyAnimation(rankUp, "Rewards", "PopUp_DailySupplyCrate_Items", false);
			Build.LocLabel(logo.gameObject, "Title", "Tally_RankUp");
			// NGUI sends touches only to objects with a collider, so the logo can be tapped.
			logo.gameObject.AddComponent<BoxCollider>();
			// SRC_TallyRankUp and TallyHudManager (further down) get the same three animations, so
			// both drive one set of objects.
			Build.Add<SRC_TallyRankUp>(logo.gameObject, r => { r.logoRankUp = logo; r.blackTextRankUp = text; r.itemsRankUp = items; });

			// The third argument is the popup's starting active state: open in "tally_tutorial",
			// hidden in "tally".
			GameObject popup = Build.Go("PopUpFTUEStore", ui, tutorial);
			SRC_PopUpTallyFTUEStore ftue = Build.Add<SRC_PopUpTallyFTUEStore>(popup, p =>
			{
				p.m_CoinsQuantityLabel = Build.Label(popup, "Coins");
				p.m_DescriptionLabel = Build.LocLabel(popup, "Description");
				// Only the first tutorial step's description key is set here.
				p.m_FTUE1_DescriptionLocalizerKey = "Tutorial_Store_01_Welcome";
			});
			Build.Button<UIButtonOnClick>(popup, "Accept", b => b.function = EUIButtonFunctions.AcceptFTUEStore);
			Build.Button<UIButtonOnClick>(popup, "Cancel", b => b.function = EUIButtonFunctions.CancelFTUEStore);

			Build.Add<TallyHudManager>(ui, t =>
			{
				t.rankLabel = Build.LocLabel(ui, "Rank");
				t.nextRankTitle = Build.LocLabel(ui, "NextRankTitle", "Tally_NextRank");
				t.nextRank = Build.LocLabel(ui, "NextRank");
				// This label lives on the rank-up text animation's object, not on the UI root.
				t.nextRankAnim = Build.LocLabel(text.gameObject, "Rank");
				t.nickNameLabel = Build.Label(ui, "Name");
				// The time and distance labels go inside the groups that are also handed over as
				// timeGroup and distanceGroup; every other label sits directly under the UI root.
				t.timeLabel = Build.Label(time, "Time");
				t.distanceLabel = Build.Label(distance, "Distance");
				t.creditsLabel = Build.Label(ui, "Coins");
				t.enemiesLabel = Build.Label(ui, "Enemies");
				t.scoreLabel = Build.Label(ui, "Score");
				t.expLabel = Build.Label(ui, "XPGained");
				t.xpOwned = Build.Label(ui, "XP");
				t.xpNeeded = Build.Label(ui, "XPNeeded");
				t.levelSlider = Build.Add<UISlider>(Build.Go("LevelBar", ui));
				t.timeGroup = time;
				t.distanceGroup = distance;
				t.skinMale = Build.Label(ui, "SkinMale", "male ranger").gameObject;
				t.skinFemale = Build.Label(ui, "SkinFemale", "female ranger").gameObject;
				t.logoRankUp = logo; t.blackTextRankUp = text; t.itemsRankUp = items;
				t.timeForAnimations = 1f;
				// Skill points at which each rank starts, Recruit to Prime Commander (the last caps the total).
				t.m_RankProgressionValues = new float[] { 0f, 12000f, 30000f, 55000f, 90000f, 135000f, 190000f, 260000f, 350000f };
				t.m_PopUpFTUEStore = ftue;
				t.continueBut = TallyButton<SRC_ContinueNextLevel>(ui, "Continue");
				// Retry and main menu differ only in the LoadLevel parameter: empty for retry,
				// "menu" for the main menu.
				t.retryBut = TallyButton<UIButtonOnClick>(ui, "Retry", EUIButtonFunctions.LoadLevel, "");
				t.mainMenuBut = TallyButton<UIButtonOnClick>(ui, "MainMenu", EUIButtonFunctions.LoadLevel, "menu");
				// TallySocial builds the whole Facebook part of the tally and returns just its
				// share button.
				t.facebookBut = TallySocial(ui);
				// One PlayHaven requester object per placement name, each a separate child of the
				// UI root.
				t.playHavenLevelUpAd = SocialPlayHaven(ui, "level_up");
				t.playHavenLevelCompletedAd = SocialPlayHaven(ui, "level_completed");
				t.playHavenLevelFailedAd = SocialPlayHaven(ui, "level_failed");
			});

			GameObject daily = Build.Go("DailyChallenge", ui);
			Build.Add<SRC_DailyChallenges_ShowTally>(daily, d =>
			{
				d.dailyChallenge = Build.Label(daily, "Text");
				// The daily challenge box clip starts active, like the rank-up text.
				d.anim = TallyAnimation(daily, "Box", "Tally_Box_DailyChallenges", true);
			});
		}

		static Animation TallyAnimation(GameObject parent, string name, string clip, bool active)
		{
			// Every tally clip is built with the same 0.5 passed to Build.Clips.
			return Build.Clips(Build.Go(name, parent, active), 0.5f, clip);
		}

		// A tally button (UIButton: the tally turns its collider on and off); an UIButtonOnClick is given its function.
		static GameObject TallyButton<T>(GameObject ui, string name, EUIButtonFunctions fn = EUIButtonFunctions.None, string param = "") where T : MonoBehaviour
		{
			T b = Build.Button<T>(ui, name);
			UIButtonOnClick click = b as UIButtonOnClick;
			// For any T other than UIButtonOnClick the cast yields null and fn and param are
			// ignored, as for Continue's SRC_ContinueNextLevel.
			if (click != null) { click.function = fn; click.parameter = param; }
			// The UIButton goes on the same object as the T component, after it.
			Build.Add<UIButton>(b.gameObject);
			return b.gameObject;
		}
	}
}
