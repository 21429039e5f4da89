// Jobs 9-11: the chapter wheel and mission brief, starting a story mission, endless unlocks.
using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	public class ChaptersTests
	{
		// Job 9: the wheel turns by swipe and by button, locks a chapter by rank and progress, shows the briefs.
		[Fact]
		public void WheelTurnsBySwipeAndButtonLocksChaptersByRankAndShowsBriefs()
		{
			// Chapter 2 won, rank Recruit: the wheel opens on chapter 3, locked for want of rank.
			string output = Ranger(8).Run(ToMenu("tap Story", "wait 2", "look", "swipe up", "wait 1", "tap 02 Button Lvl/Normal", "look",
				"tap Chapter3", "wait 2", "look"));
			string ch3 = Look(output, 0), ch2 = Look(output, 1), back = Look(output, 2);
			Assert.Contains("Brief/Text: Chapter 3 briefing", ch3);
			Assert.Contains("Unlock/Hint: Finish chapter 2 to unlock", ch3);
			Assert.DoesNotContain("button UI Root/Story/01 Button Lvl", ch3);
			Assert.Contains("Brief/Text: Chapter 2 - Mission 2", ch2);
			Assert.DoesNotContain("Story/Unlock/", ch2);
			Assert.Contains("button UI Root/Story/04 Button Lvl/Normal", ch2);
			Assert.Contains("Chapter: Chapter 3", back);
			Assert.DoesNotContain("button UI Root/Story/01 Button Lvl", back);

			// The same progress at rank Ranger 1st class opens chapter 3's first mission (picked at once).
			string ranked = Look(Ranger(8, Key("RangerRank", "i", 2)).Run(ToMenu("tap Story", "wait 2", "look")), 0);
			Assert.Contains("Brief/Text: Chapter 3 - Mission 1", ranked);
			Assert.DoesNotContain("Finish chapter 2 to unlock", ranked);
			Assert.Contains("button UI Root/Story/01 Button Lvl/Selected", ranked);

			// The last mission won, at rank Lieutenant: the wheel opens on chapter 5, whose missions start.
			output = Ranger(20, Key("RangerRank", "i", 4)).Run(ToMenu("tap Story", "wait 2", "look", "tap 02 Button Lvl/Normal",
				"tap 02 Button Lvl/Selected", "wait 3", "look"));
			Assert.Contains("Brief/Text: Chapter 5 - Mission 1", Look(output, 0));
			Assert.Contains("scene: Iphitos_lab_L2", Look(output, 1));
		}

		// Job 10: a story mission started from the wheel saves the selection and loads its scene.
		[Fact]
		public void StartingChapter1Mission1SavesTheSelectionAndLoadsItsScene()
		{
			HostRun run = Ranger();
			string output = run.Run(ToMenu(Mission(1, "wait 3", "look")));
			Assert.Equal("1", run.Pref("SelectedChapter"));
			Assert.Equal("NovaPrime_Ranger_L1", run.Pref("CurrentScene"));
			Assert.Contains("scene: NovaPrime_Ranger_L1", Look(output, 0));
		}

		// Job 11: an endless level is opened by progress, bought with coins, refused for want of gems.
		[Fact]
		public void EndlessLevelIsBoughtWithCoinsAndKeptButRefusedForWantOfGems()
		{
			// Chapter 1 mission 2 won: endless 1 is open, endless 2 locked; 12000 coins, 3 gems.
			HostRun run = Ranger(2, Key("Credits", "f", 12000));
			string output = run.Run(ToMenu("tap Endless", "wait 1", "look", "tap Endless 2", "look", "tap BuyWithCoins", "wait 1", "look"));
			Assert.Contains("Endless 1/Button/Title: Endless 1", Look(output, 0));
			Assert.Contains("Endless 2/Lock/Title: Unlock endless level 2.", Look(output, 0));
			Assert.Contains("BuyWithCoins/Price: 10000", Look(output, 1));
			Assert.Contains("Endless 2/Button/Title: Endless 2", Look(output, 2));
			Assert.Equal("2000", run.Pref("Credits"));
			Assert.Equal("1", run.Pref("MarathonLvl2"));

			// After a restart endless 2 stays open; endless 3 (150 gems) is refused and the store opens.
			output = run.Run(ToMenu("tap Endless", "wait 1", "look", "tap Endless 3", "tap BuyWithGems", "wait 1", "look"));
			Assert.Contains("Endless 2/Button/Title: Endless 2", Look(output, 0));
			Assert.Contains("Store/PopUp Purchase/Message: Not enough gems.", Look(output, 1));
			Assert.DoesNotContain("UI Root/Endless/", Look(output, 1));
			Assert.Equal("1", run.Pref("NoGemsMarathonGUI"));
			Assert.Equal("3", run.Pref("Jewels"));
			Assert.Equal("0", run.Pref("MarathonLvl3"));
		}
	}
}
