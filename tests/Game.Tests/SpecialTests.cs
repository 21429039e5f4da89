// Jobs 18-19: chapter 1 mission 3 (src/Resources/Levels/NovaPrime_Ranger_LBonus1.txt): a wall run
// on piece 3, then side view, action sequence, split path, free fall and zip line sections, and the
// boss at the BossEnd piece; after a death there the mission restarts on the short track in
// Levels/TutorialBoss.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	public class SpecialTests
	{
		// Mission 3 started from the menu by the tests' Ranger(3): mission 3 won, male, health 2.
		static readonly string[] ToMission3 = ToMenu(Mission(3, "wait 3"));
		// From the start of the mission to the boss, whose tutorial waits for a swipe to the right.
		static readonly string[] ToBoss = ToMission3.Concat(new[] { "wait 44", "look", "touch SwipeBase right", "wait 5", "look" }).ToArray();

		static int Count(string look, string part) { return Regex.Matches(look, Regex.Escape(part)).Count; }

		// Job 18: a swipe left into the left lane and another by the wall runs on it; the game goes
		// to side view and back to the run, the enemy of the action sequence goes through its phases,
		// the split path comes back to the run; the free fall and the zip line count their distance;
		// the hero comes back to the run after each and reaches the boss.
		[Fact]
		public void SpecialSectionsAreRunThroughToTheBoss()
		{
			string output = Ranger(3).Run(ToMission3.Concat(new[] { "swipe left", "wait 1.8", "swipe left", "wait 4", "look", "wait 3", "look",
				"wait 12", "look", "wait 4", "look", "wait 19", "look" }).ToArray());
			Assert.Contains("state GameLogic: SideView", Look(output, 0));
			Assert.Contains("state GameLogic: SimpleRun", Look(output, 1));
			Assert.Contains("state GameLogic: SplitPath", Look(output, 2));
			Assert.Contains("state GameLogic: SimpleRun", Look(output, 3));
			Assert.Contains("achievement progress: VerticalRunner", output);
			Assert.Matches("Enter State Entering\\s+==>>> Enemy Phase Phase1[\\s\\S]+Enter State Fighting\\s+==>>> Enemy Phase Phase2[\\s\\S]+Enter State Exiting[\\s\\S]+Enter State Idle", output);
			Assert.True(output.IndexOf("progress: BaseJumper") < output.IndexOf("progress: HangInThere") && output.Contains("progress: BaseJumper"));
			Assert.Contains("BossTutorial/Intro/Swipe: Swipe right", Look(output, 4));
			Assert.DoesNotContain("Exception", output);
		}

		// Job 19: the boss's sequence is shown on the boss HUD; tapping it back in order hits the
		// boss (1 + CutlassDamage 2 = its 3 points of health): it dies and the level ends at the tally.
		[Fact]
		public void BossBeatenByRepeatingItsSequenceEndsTheLevel()
		{
			string shown = Ranger(3, Key("CutlassDamage", "i", 2)).Run(ToBoss);
			string[] taps = Regex.Matches(shown.Substring(shown.IndexOf("> touch SwipeBase")), "Activating element ([0-9])").Take(3)
				.Select(m => m.Groups[1].Value == "3" ? "touch Swipe right" : "touch Tap" + (int.Parse(m.Groups[1].Value) + 1)).ToArray();
			HostRun run = Ranger(3, Key("CutlassDamage", "i", 2));
			string output = run.Run(ToBoss.Concat(taps).Concat(new[] { "wait 5", "look", "wait 8", "look" }).ToArray());
			string tutorial = Look(output, 0), fight = Look(output, 1), won = Look(output, 2);
			Assert.Contains("BossTutorial/Intro/Swipe: Swipe right", tutorial);
			Assert.Equal(3, Count(fight, "BossBattle/BossHealth/"));
			Assert.Equal(2, Count(fight, "BossBattle/PlayerHealth/"));
			Assert.Contains("BossBattle/Names/Boss: Chapter 1 Boss", fight);
			Assert.Equal(3, Count(fight, "/Area: "));
			Assert.Equal(0, Count(won, "BossBattle/BossHealth/"));
			Assert.Contains("scene: tally", Look(output, 3));
			Assert.Equal("1", run.Pref("PlayedBossBattle"));
			Assert.Equal("0", run.Pref("PlayerDead"));
		}

		// Job 19: no input: the boss dodges, then hits the hero through his defence until he dies;
		// the game is over and the mission starts again from the boss, the tutorial first.
		[Fact]
		public void BossBattleLostRestartsAtTheBoss()
		{
			HostRun run = Ranger(3);
			string output = run.Run(ToBoss.Concat(new[] { "wait 20", "look", "wait 11.5", "look", "wait 10", "look" }).ToArray());
			Assert.Equal(1, Count(Look(output, 2), "BossBattle/PlayerHealth/"));
			Assert.Contains("TryAgain/Message: Try again", Look(output, 3));
			string again = Look(output, 4);
			Assert.Contains("scene: NovaPrime_Ranger_LBonus1", again);
			Assert.Contains("BossTutorial/Intro/Swipe: Swipe right", again);
			Assert.Equal("0", run.Pref("BossBattleDeath"));
			Assert.Equal(4, Regex.Matches(output.Substring(output.LastIndexOf("> wait 10")), "split\\[0\\]").Count);
		}
	}
}
