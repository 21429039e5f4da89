using System.IO;
using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	// Jobs 31-35: Facebook, ads, rate us and links, cheats, analytics; driven from the menu.
	public class ServicesTests
	{
		// A returning player (120 coins, 3 gems, last score 1234); the tests wait 3 s after Play for the menu.
		static HostRun Player(string extra = "")
		{
			return new HostRun("{\"ProfileCreated\":[\"i\",\"1\"],\"RangerName\":[\"s\",\"Ace\"],\"RangerSex\":[\"i\",\"0\"]," +
				"\"IsUserNotFirstTime\":[\"i\",\"1\"],\"Credits\":[\"f\",\"120\"],\"Jewels\":[\"f\",\"3\"],\"Score\":[\"i\",\"1234\"]" + extra + "}");
		}

		[Fact]
		public void FacebookLoginPaysOnceSubmitsTheScoreShowsItAndLogsOut()
		{
			HostRun run = Player();
			string output = run.Run(ToMenu(3, "tap FacebookButton", "look", "tap Yes", "wait 1", "look", "tap Logout",
				"tap FacebookButton", "tap Yes", "wait 1", "tap Logout"));
			Assert.Contains("label UI Root/Facebook/FacebookPopup/Text: Connect to Facebook?", output);
			Assert.Contains("Table/FriendRow(Clone)/Score: 1234", output);
			Assert.Equal("170", run.Pref("Credits"));
			Assert.Equal("1", run.Pref("loginReward"));
			Assert.Null(run.Pref("FB_USER_LOGGEDIN"));
		}

		// Signs in from the menu, then starts a mission; a finished level's hand-off (LoadingFromLevel)
		// sends the loading screen to the tally; there the result is shared twice.
		static string ShareTwiceOnTheTally(HostRun run)
		{
			return run.Run(ToMenu(3, "tap FacebookButton", "tap Yes", "wait 1", "tap Back", "tap Story", "wait 2",
				"tap 01 Button Lvl/Normal", "tap 01 Button Lvl/Selected", "wait 3", "tap Share", "tap Yes", "wait 1", "look",
				"tap Close", "tap Share", "tap Yes", "wait 1"));
		}

		static HostRun SharedToday(int posts)
		{
			return Player(",\"LastLevelUnlocked\":[\"i\",\"1\"],\"LoadingFromLevel\":[\"s\",\"yes\"],\"FacebookPostsToday\":[\"i\",\"" + posts +
				"\"],\"LastPlayingDate\":[\"s\",\"" + System.DateTimeOffset.Now + "\"]");
		}

		[Fact]
		public void SharingFromTheTallyPostsAndPaysWithinTheDailyCap()
		{
			HostRun run = SharedToday(4);
			string output = ShareTwiceOnTheTally(run);
			Assert.Contains("label UI Root/FacebookTally/SharePopup/Text: Posted!", output);
			Assert.Contains("Added 50 credits for Facebook Posting, times today: 5", output);
			Assert.Contains("MAX POSTING REACHED", output);
			Assert.Equal("5", run.Pref("FacebookPostsToday"));
			Assert.Equal(3, File.ReadAllText(Path.Combine(run.Dir, "prefs.facebook.json")).Split("\"message\"").Length); // both shares posted
		}

		[Fact]
		public void ASixthShareInADayPaysNothing()
		{
			HostRun run = SharedToday(5);
			string output = ShareTwiceOnTheTally(run);
			Assert.Contains("Posted!", output);
			Assert.DoesNotContain("for Facebook Posting", output);
			Assert.Equal("5", run.Pref("FacebookPostsToday"));
		}

		[Fact]
		public void FreeGemsWithoutVideoAddsAGemAndAdsReachTheirStandIns()
		{
			HostRun run = Player();
			string output = run.Run(ToMenu(3, "tap FreeGems", "wait 1", "look", "tap Offers", "tap MoreGames"));
			Assert.Contains("FreeGemsPopup/Message: No free video right now.", output);
			Assert.Contains("label UI Root/Main/Gems: 4", output);
			Assert.Equal("4", run.Pref("Jewels"));
			Assert.Equal("120", run.Pref("Credits"));
			foreach (string ad in new[] { "PlayHaven content request 'menu_offers'", "PlayHaven content request 'more_games'",
				"Chartboost show interstitial", "Vserv interstitial", "AdMob showAds", "Tapjoy connect" })
				Assert.Contains("[ads] " + ad, output);
		}

		[Fact]
		public void RateUsWebsiteAndNotificationsButtons()
		{
			string output = Player().Run(ToMenu(3, "tap RateUs", "tap Website", "tap Notifications", "wait 1", "tap Notifications"));
			Assert.Contains("[OpenURL] market://details?id=com.seldetro.cb1", output);
			Assert.Contains("[OpenURL] https://website.example/game", output);
			Assert.DoesNotContain("could not be played", output);
		}

		[Fact]
		public void CheatButtonsHideThemselvesSoNoCheatIsReached()
		{
			HostRun run = Player(",\"Invincibility\":[\"i\",\"1\"]");
			string output = run.Run(ToMenu(3, "tap Cheat eGodMode", "tap Cheat eUnlockLevels"));
			Assert.Contains("no clickable object: Cheat eGodMode", output);
			Assert.Equal("0", run.Pref("Invincibility"));
		}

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
