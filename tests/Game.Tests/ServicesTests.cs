using System.IO;
using System.Linq;
using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	// Jobs 31-35: Facebook, ads, rate us and links, cheats, analytics; driven from the menu.
	public class ServicesTests
	{
		// A saved ranger with no level won yet (120 coins, 3 gems, last score 1234); the tests wait 3 s after Play for the menu.
		static HostRun Player(string more = "") { return Ranger(0, Key("Credits", "f", 120) + Key("Jewels", "f", 3) + Key("Score", "i", 1234) + more); }

		// Job 31: a login is rewarded once, the score is submitted and shown in the friends' board, then
		// logged out; the panel closed and opened again, a second login pays nothing.
		[Fact]
		public void FacebookLoginPaysOnceSubmitsTheScoreShowsItAndLogsOut()
		{
			HostRun run = Player();
			string output = run.Run(ToMenu(3, "tap FacebookButton", "look", "tap Yes", "wait 1", "look", "tap Logout", "tap Back",
				"tap FacebookButton", "tap Yes", "wait 1", "tap Logout"));
			Assert.DoesNotContain("no clickable object", output);
			Assert.Equal(3, output.Split("[facebook] session opened").Length);
			Assert.Contains("label UI Root/Facebook/FacebookPopup/Text: Connect to Facebook?", output);
			Assert.Contains("Table/FriendRow(Clone)/Score: 1234", output);
			Assert.Equal("170", run.Pref("Credits"));
			Assert.Equal("1", run.Pref("loginReward"));
			Assert.Null(run.Pref("FB_USER_LOGGEDIN"));
		}

		// Job 31: signed in from the menu, mission 4 is started; a finished level's hand-off
		// (LoadingFromLevel) sends the loading screen to the tally, which asks PlayHaven for its
		// placement (job 32). Four shares were paid today already: the fifth share is paid, the
		// sixth is posted for nothing.
		[Fact]
		public void SharingFromTheTallyPostsAndPaysWithinTheDailyCap()
		{
			HostRun run = Ranger(3, Key("LoadingFromLevel", "s", "yes") + Key("PlayerDead", "i", 0) + Key("NextLevelSkillPoints", "f", 12000) +
				Key("FacebookPostsToday", "i", 4) + Key("LastPlayingDate", "s", System.DateTimeOffset.Now));
			string output = run.Run(ToMenu(3, new[] { "tap FacebookButton", "tap Yes", "wait 1", "tap Back" }.Concat(Mission(4, "wait 3",
				"tap Share", "tap Yes", "wait 1", "look", "tap Close", "tap Share", "tap Yes", "wait 1")).ToArray()));
			Assert.Contains("[ads] PlayHaven content request 'level_completed'", output);
			Assert.Contains("I finished Chapter 1, mission 4, in ", output);
			Assert.Contains("label UI Root/FacebookTally/SharePopup/Text: Posted!", output);
			Assert.Contains("Added 50 credits for Facebook Posting, times today: 5", output);
			Assert.Contains("MAX POSTING REACHED", output);
			Assert.Equal("5", run.Pref("FacebookPostsToday"));
			Assert.Equal(3, File.ReadAllText(Path.Combine(run.Dir, "prefs.facebook.json")).Split("\"message\"").Length); // both shares posted
		}

		// Job 32: free gems without a video add a gem; the offers, the store's placement and interstitials reach their stand-ins.
		[Fact]
		public void FreeGemsWithoutVideoAddsAGemAndAdsReachTheirStandIns()
		{
			HostRun run = Player();
			string output = run.Run(ToMenu(3, "tap FreeGems", "wait 1", "look", "tap Offers", "tap MoreGames", "tap Store"));
			Assert.Contains("FreeGemsPopup/Message: No free video right now.", output);
			Assert.Contains("label UI Root/Main/Gems: 4", output);
			Assert.Equal("4", run.Pref("Jewels"));
			Assert.Equal("120", run.Pref("Credits"));
			foreach (string ad in new[] { "PlayHaven content request 'menu_offers'", "PlayHaven content request 'more_games'", "PlayHaven content request 'store'",
				"Chartboost show interstitial", "Vserv interstitial", "AdMob showAds", "Tapjoy connect" })
				Assert.Contains("[ads] " + ad, output);
		}

		// Job 33: rate us and the website open their links; the notifications panel opens and closes.
		[Fact]
		public void RateUsWebsiteAndNotificationsButtons()
		{
			string output = Player().Run(ToMenu(3, "tap RateUs", "tap Website", "tap Notifications", "wait 1", "tap Notifications"));
			Assert.Contains("[OpenURL] market://details?id=com.seldetro.cb1", output);
			Assert.Contains("[OpenURL] https://website.example/game", output);
			Assert.DoesNotContain("could not be played", output);
		}

		// Job 34: the cheat buttons hide themselves at start, so no cheat is reached.
		[Fact]
		public void CheatButtonsHideThemselvesSoNoCheatIsReached()
		{
			HostRun run = Player(Key("Invincibility", "i", 1));
			string output = run.Run(ToMenu(3, "tap Cheat eGodMode", "tap Cheat eUnlockLevels"));
			Assert.Contains("no clickable object: Cheat eGodMode", output);
			Assert.Equal("0", run.Pref("Invincibility"));
		}

		// Job 35: the menu's events are printed by the analytics stand-in.
		[Fact]
		public void AnalyticsEventsArePrinted()
		{
			string output = Player().Run(ToMenu(3, "tap RateUs", "tap FacebookButton"));
			Assert.Contains("[analytics] Stats | ", output);
			Assert.Contains("[analytics] Main_Menu | Rate_Us", output);
			Assert.Contains("[analytics] Main_Menu | Facebook", output);
		}
	}
}
