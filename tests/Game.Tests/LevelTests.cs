// Jobs 12-17 and 20: chapter 1 mission 1 started from the menu, run to death or to the tally.
// The level's track (src/Resources/Levels/NovaPrime_Ranger_L1.txt): the left lane is barred on
// pieces 9-11, an enemy stands in the middle lane on piece 12, the End is piece 15. Mission 2's
// track (NovaPrime_Ranger_L2.txt) turns left on piece 6; mission 4 runs mission 1's track.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	public class LevelTests
	{
		static readonly string[] ToLevel = ToMenu(Mission(1, "wait 3"));

		static string Play(HostRun run, params string[] commands) { return run.Run(ToLevel.Concat(commands).ToArray()); }

		static int Number(string look, string label) { return int.Parse(Regex.Match(look, label + ": ([0-9]+)").Groups[1].Value); }

		// The left lane's barriers: three hits kill (the first only breaks the calm).
		static readonly string[] DieInLeftLane = { "wait 5", "swipe left", "wait 14", "look" };

		// Job 12: a saved female ranger starts the mission: the hero is hers; the hero runs, the HUD
		// counts down the distance; swipes to the left lane and back leave the hero safe.
		[Fact]
		public void FemaleRangerRunsChapter1Mission1AndSwipes()
		{
			HostRun run = Ranger(sex: 1);
			string output = Play(run, "look", "wait 5", "look", "tap PauseButton", "look", "tap Resume", "wait 3",
				"swipe left", "wait 0.5", "swipe right", "swipe up", "wait 1", "swipe down", "wait 25", "look");
			string start = Look(output, 0), later = Look(output, 1);
			Assert.Contains("scene: NovaPrime_Ranger_L1", start);
			Assert.Contains("state GameLogic: SimpleRun", start);
			Assert.Contains("Pause/SkinFemale: female ranger", Look(output, 2));
			Assert.DoesNotContain("SkinMale", Look(output, 2));
			Assert.True(Number(later, "HUD/Distance") < Number(start, "HUD/Distance") - 50);
			Assert.DoesNotContain("Exception", output);
			Assert.Contains("scene: tally", Look(output, 3));
			Assert.Equal("0", run.Pref("PlayerDead"));
		}

		// Job 13: coins on the track are picked up and counted; a calmer hero (a psych gel from the
		// inventory: the HUD shows 2x) counts each coin twice until the enemy's hit. Each chapter's
		// mission 4 puts a gem on its End piece until it is won: it adds to the gems (Ranger HQ) once.
		// Power-ups are never placed in a story run (LevelGenerator: endless mode only).
		[Fact]
		public void CoinsAndTheGemArePickedUpAndCounted()
		{
			HostRun run = Ranger();
			string output = Play(run, "look", "wait 15", "look", "wait 15");
			Assert.Equal(0, Number(Look(output, 0), "Credits Text"));
			int coins = Number(Look(output, 1), "Credits Text");
			Assert.True(coins > 0);
			Assert.True(int.Parse(run.Pref("Coins")) >= coins);

			HostRun calm = Ranger(1, Key("PsychGel", "i", 1));
			string look = Look(Play(calm, "tap InventoryButton", "tap PsychGel", "tap InventoryButton", "wait 15", "look", "wait 20"), 0);
			Assert.Contains("HUD/Multiplier: 2x", look);
			Assert.True(Number(look, "Credits Text") > 0 && Number(look, "Credits Text") % 2 == 0);
			Assert.True(int.Parse(calm.Pref("Coins")) > int.Parse(run.Pref("Coins")));

			// Skill points far from the next rank: no rank-up reward (a gem) at the tally.
			HostRun gem = Ranger(4, Key("Jewels", "f", 3) + Key("NextLevelSkillPoints", "f", 30000));
			string[] mission4 = ToMenu(Mission(4, "wait 33", "tap Continue", "wait 5", "key Escape", "tap RangerHQ", "look"));
			Assert.Contains("RangerHQ/Gems: 4", Look(gem.Run(mission4), 0));
			Assert.Equal("1", gem.Pref("eChapter1Level4"));
			Assert.Contains("RangerHQ/Gems: 4", Look(gem.Run(mission4), 0));
		}

		// Job 14: barriers hurt; enough hits kill and the game goes over to the second chance.
		[Fact]
		public void HitsKillTheHeroAndTheGameIsOver()
		{
			string look = Look(Play(Ranger(), DieInLeftLane), 0);
			Assert.Contains("scene: NovaPrime_Ranger_L1", look);
			Assert.DoesNotContain("HUD/Distance", look);
			Assert.Contains("SecondChance/Description: Not enough gems.", look);
			Assert.Contains("button UI Root (HUD)/SecondChance/Cancel", look);
		}

		// Job 15: an owned revive is used, one is bought with gems, or the offer is cancelled or
		// runs out: then the tally shows a dead run (and asks PlayHaven for its placement).
		[Fact]
		public void SecondChanceUsedBoughtCancelledOrTimedOut()
		{
			HostRun owned = Ranger(1, Key("SecondChance", "i", 1));
			string output = Play(owned, DieInLeftLane.Concat(new[] { "tap SecondChanceButton", "wait 1", "look", "wait 2", "look" }).ToArray());
			Assert.Contains("SecondChanceButton/UseTitle: Use", Look(output, 0));
			Assert.True(Number(Look(output, 2), "HUD/Distance") < Number(Look(output, 1), "HUD/Distance"));
			Assert.Equal("0", owned.Pref("SecondChance"));

			HostRun bought = Ranger(1, Key("SecondChance", "i", 0) + Key("Jewels", "f", 50));
			output = Play(bought, DieInLeftLane.Concat(new[] { "tap SecondChanceButton", "wait 2", "look" }).ToArray());
			Assert.Contains("SecondChanceButton/GemsCost: 10", Look(output, 0));
			Assert.Contains("HUD/Distance", Look(output, 1));
			Assert.Equal("40", bought.Pref("Jewels"));

			HostRun cancelled = Ranger(1, Key("NextLevelSkillPoints", "f", 12000));
			output = Play(cancelled, DieInLeftLane.Concat(new[] { "tap Cancel", "wait 2", "look" }).ToArray());
			Assert.Contains("scene: tally", Look(output, 1));
			Assert.Equal("1", cancelled.Pref("PlayerDead"));
			Assert.DoesNotContain("BestTime", output);
			Assert.Contains("[ads] PlayHaven content request 'level_failed'", output);

			output = Play(Ranger(), DieInLeftLane.Concat(new[] { "wait 2", "look", "wait 4", "look" }).ToArray());
			Assert.Contains("scene: NovaPrime_Ranger_L1", Look(output, 1));
			Assert.Contains("scene: tally", Look(output, 2));
		}

		// Job 16: pause stops the run, resume counts down, quitting to the menu banks the coins.
		[Fact]
		public void PauseResumeAndQuitToTheMenu()
		{
			HostRun run = Ranger();
			string output = Play(run, "wait 15", "look", "tap PauseButton", "wait 2", "look", "tap Resume", "look", "wait 4", "look",
				"tap PauseButton", "tap MainMenu", "wait 3", "look");
			string running = Look(output, 0), paused = Look(output, 1), counting = Look(output, 2), resumed = Look(output, 3);
			Assert.Contains("button UI Root (HUD)/Pause/Buttons/Resume", paused);
			Assert.Contains("Pause/Name: Ann", paused);
			Assert.DoesNotContain("HUD/Distance", paused);
			Assert.Contains("Countdown/Count3: 3", counting);
			int stopped = Number(counting, "HUD/Distance");
			Assert.True(stopped >= Number(running, "HUD/Distance") - 5);
			Assert.True(Number(resumed, "HUD/Distance") < stopped);
			Assert.Contains("scene: menu", Look(output, 4));
			Assert.True(run.FloatPref("Credits") >= Number(running, "Credits Text"));
			Assert.True(run.FloatPref("TotalDistance") > 200);
		}

		// Job 17: taps swing the cutlass; the enemy in the middle lane dies and is counted.
		[Fact]
		public void TapsKillTheEnemy()
		{
			HostRun run = Ranger();
			var taps = Enumerable.Range(0, 15).SelectMany(i => new[] { "tap", "wait 0.3" });
			Play(run, new[] { "wait 14" }.Concat(taps).Concat(new[] { "wait 15" }).ToArray());
			Assert.Equal("1", run.Pref("EnemiesKilled"));
			Assert.Equal("0", run.Pref("PlayerDead"));
		}

		// Job 20: the End piece ends the level: the run's results are handed to the tally.
		[Fact]
		public void ReachingTheEndGoesToTheTallyWithTheResults()
		{
			HostRun run = Ranger();
			string output = Play(run, "wait 30", "look");
			Assert.Contains("index = ", output.Substring(output.IndexOf("> wait 30")));
			Assert.Contains("Leaderboard: com.seldetro.cb1.Story01BestTime", output);
			Assert.Contains("scene: tally", Look(output, 0));
			Assert.Equal("NovaPrime_Ranger_L1", run.Pref("CurrentScene"));
			Assert.Equal("0", run.Pref("PlayerDead"));
			Assert.Equal("0", run.Pref("GameMode"));
			Assert.True(run.FloatPref("Distance") > 350);
			Assert.True(run.FloatPref("Time") > 20);
			Assert.True(int.Parse(run.Pref("Coins")) > 0);
			Assert.True(int.Parse(run.Pref("Score")) >= int.Parse(run.Pref("Coins")) * 5);
		}

		// Job 12 (mission 2): a swipe left before the turn zone only changes lane, no turn; in the
		// zone a swipe right is no turn on a left corner, a swipe left then turns the hero left at
		// the corner, then a swipe right at the right turn, unhurt, and the run goes on to the tally.
		// A missed turn, left or right, is a hit.
		[Fact]
		public void TurnSwipeTurnsOnlyInTheTurnZoneAndAMissedTurnHits()
		{
			HostRun run = Ranger(1);
			string output = run.Run(ToMenu(Mission(2, "wait 3", "wait 5.5", "swipe left", "look", "wait 1", "swipe right", "wait 0.1", "swipe left", "wait 0.1",
				"look", "wait 6", "swipe right", "wait 0.1", "look", "wait 20", "look")));
			Assert.Contains("scene: NovaPrime_Ranger_L2", Look(output, 0));
			Assert.Contains("state PlayerMale: Run", Look(output, 0));
			Assert.Contains("state PlayerMale: Turn", Look(output, 1));
			Assert.Contains("state PlayerMale: Turn", Look(output, 2));
			Assert.Contains("scene: tally", Look(output, 3));
			Assert.DoesNotContain("SetInvulnerable", output);
			Assert.Equal("0", run.Pref("PlayerDead"));

			output = Ranger(1).Run(ToMenu(Mission(2, "wait 10", "look", "wait 10")));
			Assert.Contains("state PlayerMale: Damage", Look(output, 0));
			Assert.Equal(3, output.Split("SetInvulnerable").Length);
		}

		// A swipe while paused is refused: the hero is still in the middle lane after the resume.
		[Fact]
		public void SwipeWhilePausedIsRefused()
		{
			HostRun run = Ranger();
			Play(run, "wait 5", "tap PauseButton", "swipe left", "tap Resume", "wait 30");
			Assert.Equal("0", run.Pref("PlayerDead"));
			Assert.Equal("NovaPrime_Ranger_L1", run.Pref("CurrentScene"));
		}
	}
}
