// Jobs 24-26, 28-30: the tally, the shop, gems for money, achievements, the daily challenge and the
// free daily supply, driven through the host as a player would.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	public class EconomyTests
	{
		static readonly string[] ToStore = ToMenu("tap Store", "wait 1");
		static readonly string[] PlayMission1 = Mission(1, "wait 50");

		// A saved ranger with no level won yet, the next rank at 12000 skill points, plus more keys.
		static HostRun Ranger(string more = "") { return HostRun.Ranger(0, Key("NextLevelSkillPoints", "f", 12000) + more); }

		static string[] Cmds(params string[][] parts) { return parts.SelectMany(p => p).ToArray(); }

		// Job 24: a won mission is counted up and banked (coins, skill points to a rank-up with its
		// reward, consumables unlocked, the chapter counter); continue opens the menu's story panel,
		// where the won mission has opened the next one (job 9), which starts.
		[Fact]
		public void TallyBanksTheRunRanksUpAndOpensTheNextMission()
		{
			HostRun run = Ranger(Key("SkillPoints", "f", 11990) + Key("Credits", "f", 1000));
			string output = run.Run(ToMenu(Cmds(PlayMission1, new[] { "wait 10", "look", "tap Continue", "wait 5", "look",
				"tap 02 Button Lvl/Selected", "wait 3", "look" })));
			string tally = Look(output, 0), menu = Look(output, 1);
			int coins = int.Parse(run.Pref("Coins"));
			Assert.True(coins > 0);
			Assert.Contains("scene: tally", tally);
			Assert.Contains("label UI Root/Coins: " + coins.ToString("0000"), tally);
			Assert.Contains("label UI Root/XPGained: " + run.FloatPref("SkillPointsGained").ToString("0000"), tally);
			Assert.Contains("label UI Root/Rank: Cadet", tally);
			Assert.Contains("button UI Root/RankUp/Logo", tally);
			Assert.Contains("[ads] PlayHaven content request 'level_up'", output);
			Assert.Equal(1000 + coins + 1000, run.FloatPref("Credits"));
			Assert.Equal("1", run.Pref("RangerRank"));
			Assert.Equal("4", run.Pref("Jewels"));
			Assert.Equal("1", run.Pref("LastLevelUnlocked"));
			Assert.Equal("0", run.Pref("CreditMagnet"));
			Assert.Contains("scene: menu", menu);
			Assert.Contains("button UI Root/Story/01 Button Lvl/Normal", menu);
			Assert.Contains("button UI Root/Story/02 Button Lvl/Selected", menu);
			Assert.Contains("scene: NovaPrime_Ranger_L2", Look(output, 2));
			Assert.Contains("label UI Root/Main/Rank: Cadet", Look(run.Run(ToMenu("look")), 0));
		}

		// Job 25: buy a consumable, an upgrade level, an unlock and a premium; too few coins and a
		// capped upgrade get the code's answers; the purchases are kept after a restart.
		[Fact]
		public void ShopBuysWithCoinsAndGemsAndRefusesWhatCannotBeBought()
		{
			HostRun run = Ranger(Key("Credits", "f", 5000) + Key("Jewels", "f", 300) + Key("CreditMagnet", "i", 0));
			string output = run.Run(Cmds(ToStore, new[] { "tap CreditMagnet/BuyCoins", "look", "tap OK", "tap 02 Upgrades",
				"tap GlideJump/BuyGems", "tap OK", "tap GlideJump/BuyGems", "tap 03 Premiums", "tap NaviBandLvl1/BuyCoins", "tap OK",
				"tap CreditBooster/BuyGems", "tap OK", "tap KitaiSkin/BuyCoins", "look" }));
			Assert.Contains("label UI Root/Store/PopUp Purchase/Message: You bought Coin Magnet.", Look(output, 0));
			Assert.Contains("label UI Root/Store/Coins: 4700", Look(output, 0));
			Assert.Contains("no clickable object: GlideJump/BuyGems", output);
			Assert.Contains("label UI Root/Store/PopUp Purchase/Message: Not enough coins.", Look(output, 1));
			Assert.Contains("label UI Root/Store/Coins: 2700", Look(output, 1));
			Assert.Contains("label UI Root/Store/Gems: 190", Look(output, 1));
			Assert.Equal("1", run.Pref("CreditMagnet"));
			Assert.Equal("1", run.Pref("GlideJump"));
			Assert.Equal("1", run.Pref("NaviBandLvl1"));
			Assert.Equal("1", run.Pref("CreditBooster"));
			Assert.Equal("0", run.Pref("KitaiSkin"));
			string again = Look(run.Run(Cmds(ToStore, new[] { "look" })), 0);
			Assert.Contains("label UI Root/Store/Coins: 2700", again);
			Assert.Contains("label UI Root/Store/Consumables/CreditMagnet/Quantity: 1", again);
		}

		// Job 26: gems for money go to the billing stand-in, which answers unpaid: the failure popup.
		[Fact]
		public void BuyingGemsWithMoneyFailsUnpaid()
		{
			HostRun run = Ranger(Key("Jewels", "f", 50));
			string output = run.Run(Cmds(ToStore, new[] { "tap 04 Gems", "tap gems100/Buy", "wait 1", "look" }));
			Assert.Contains("[billing] purchaseProduct: com.seldetro.cb1.gems100", output);
			Assert.Contains("label UI Root/Popups/ServerDown/Description: The server is not available.", Look(output, 0));
			Assert.Contains("label UI Root/Store/Gems: 50", Look(output, 0));
			Assert.Equal("50", run.Pref("Jewels"));
		}

		// Job 28: upgrades bought move EverythingCounts on, its completion is reported to the signed-in
		// Social service and saved in the profile, and reported again after a restart.
		[Fact]
		public void AchievementIsCountedReportedAndSaved()
		{
			HostRun run = Ranger(Key("Credits", "f", 5000));
			string output = run.Run(Cmds(ToStore, new[] { "tap 02 Upgrades", "tap GlideJump/BuyCoins", "tap OK", "tap SlideRoll/BuyCoins" }));
			Assert.Contains("SplashScreen::ProcessAuthentication> authenticated", output);
			Assert.Contains("Try to upload achievement progress: EverythingCounts (50%)", output);
			Assert.Contains("Try to upload achievement completed: EverythingCounts", output);
			Assert.Contains("GenericAchievementCallback >> success", output);
			Assert.Equal('1', run.Pref("AchievementsCompleted")[(int)EAchievementType.EverythingCounts]);
			Assert.Contains("Report achievement completed: EverythingCounts", run.Run("wait 5", "tap Play", "wait 1"));
		}

		// Job 29: a challenge is picked on a new day and shown; today's challenge moves on in a run,
		// is rewarded at the tally with its box, and the next target is saved.
		[Fact]
		public void DailyChallengeIsPickedProgressesAndIsRewarded()
		{
			HostRun fresh = Ranger();
			string picked = fresh.Run(ToMenu("wait 1", "look"));
			Assert.Contains("New Day! Daily challenge chosen is:", picked);
			Assert.Contains("label UI Root/Main/DailyChallenge: ", Look(picked, 0));
			Assert.NotEqual("0", fresh.Pref("CurrentDailyChallenge"));

			HostRun run = Ranger(Key("CurrentDailyChallenge", "i", (int)EDailyChallengeType.CollectNumberOfCredits) +
				Key("CollectNumberOfCredits", "f", 10) + Key("LastPlayingDate", "s", "12/31/2099 00:00:00 +00:00"));
			string output = run.Run(ToMenu(Cmds(PlayMission1, new[] { "wait 3", "look" })));
			Assert.Contains("Daily challenge CollectNumberOfCredits completed!", output);
			Assert.Contains("label UI Root/DailyChallenge/Text: Collect 10 coins", Look(output, 0));
			Assert.Equal(int.Parse(run.Pref("Coins")) + 100, run.FloatPref("Credits"));
			Assert.Equal("15", run.Pref("CollectNumberOfCredits"));
		}

		// Job 30: with the server's time (a local server answering with a Date header, through
		// http_proxy) a new day gives three crates, shown in the popup; not again the same day, and
		// not at all without server time.
		[Fact]
		public void FreeDailySupplyComesOnceADayByServerTime()
		{
			TcpListener server = new TcpListener(IPAddress.Loopback, 0);
			server.Start();
			Task.Run(() => AnswerWithDate(server));
			try
			{
				string unlocked = string.Concat(new[] { "CreditMagnet", "FenixWings", "FenixShield", "HealthGel", "DropZone", "SecondChance", "PsychGel" }.Select(c => Key(c, "i", 0)));
				HostRun run = Ranger(unlocked);
				run.Env["http_proxy"] = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
				string output = run.Run(ToMenu("wait 5", "look"));
				Assert.Equal(3, output.Split("New FreeDaily Supply").Length - 1);
				Assert.Contains("label UI Root/Popups/PopUpCrates/Crate2/Name: ", Look(output, 0));
				string[] kinds = { "CreditMagnet", "FenixWings", "FenixShield", "HealthGel", "DropZone", "SecondChance", "PsychGel" };
				Assert.True(kinds.Sum(k => int.Parse(run.Pref(k))) >= 3);
				Assert.Equal("3", run.Pref("FreeSupplyCrates"));
				Assert.DoesNotContain("New FreeDaily Supply", run.Run(ToMenu("wait 5")));

				HostRun offline = Ranger(unlocked);
				string local = offline.Run(ToMenu("wait 5"));
				Assert.Contains("InitializeRequestForDateTime - Try Parse fail!", local);
				Assert.DoesNotContain("New FreeDaily Supply", local);
			}
			finally { server.Stop(); }
		}

		// The date server: every request gets an empty answer with the current Date header.
		static void AnswerWithDate(TcpListener server)
		{
			try
			{
				while (true)
					using (TcpClient c = server.AcceptTcpClient())
					{
						NetworkStream s = c.GetStream();
						StreamReader r = new StreamReader(s);
						while (!string.IsNullOrEmpty(r.ReadLine())) { }
						byte[] a = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: " + DateTime.UtcNow.ToString("r") + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
						s.Write(a, 0, a.Length);
					}
			}
			catch (Exception) { }
		}
	}
}
