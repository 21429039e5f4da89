// Jobs 21-23 and 27: an endless run with its objectives, the tutorial for a new player, the
// in-level inventory and in-game shop, and an upgrade bought in the shop at work in a run.
using System.Linq;
using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	public class RunModesTests
	{
		static readonly string[] ToEndless = ToMenu("tap Endless", "tap Endless 1", "wait 3");

		// Job 21: endless level 1 from the menu; after 400 m a power-up is due; the left lane's
		// barriers kill; the objective screen shows the objectives' counts; skip goes to the tally.
		[Fact]
		public void EndlessRunEndsOnTheObjectiveScreenThenTheTally()
		{
			HostRun run = Ranger();
			string output = run.Run(ToEndless.Concat(new[] { "look", "wait 22", "swipe left", "wait 35", "look", "tap Skip", "wait 3", "look" }).ToArray());
			string start = Look(output, 0), dead = Look(output, 1);
			Assert.Contains("scene: Nova Prime_Ranger_T", start);
			Assert.Contains("HUD/DistanceMultiplier: X1", start);
			Assert.Contains("ObjectiveScreen/2X Name: 1X", dead);
			Assert.Contains("ObjectiveScreen/00_Buttons/Task: Collect 50 coins", dead);
			Assert.Contains("ObjectiveScreen/00_Buttons/Needed: 50", dead);
			Assert.Contains("ObjectiveScreen/01_Buttons/Task: Jump 10 times", dead);
			Assert.Contains("scene: tally", Look(output, 2));
			Assert.Equal("1", run.Pref("GameMode"));
			Assert.Equal("1", run.Pref("PlayerDead"));
			Assert.Equal("C_COINS", run.Pref("Challenges_0_tasktype"));
			Assert.True(run.FloatPref("Challenges_0_lastPlayCount") > 0);
			Assert.Contains("!!!! Poweup Spawing Time has arrived", output);
		}

		// Job 22: a new player's Play starts the tutorial; a death shows "Try again!" and starts it
		// over; running it to the end goes to the tutorial tally (job 24), which banks the run's coins
		// and skill points (a quarter of the score);
		// its store popup offers the coin magnet's price (300 coins), added on Accept, which also makes
		// the player a returning one; then on to the main menu.
		[Fact]
		public void TutorialRetriesAfterADeathAndEndsOnTheTutorialTally()
		{
			HostRun run = new HostRun();
			string output = run.Run("wait 5", "tap Play", "wait 8", "swipe left", "wait 12", "look", "wait 3.5", "look", "wait 30", "look",
				"tap Accept", "tap Continue", "wait 5", "look");
			string dead = Look(output, 0), again = Look(output, 1);
			Assert.Contains("scene: Tutorial", dead);
			Assert.Contains("TryAgain/Message: Try again!", dead);
			Assert.Contains("scene: Tutorial", again);
			Assert.DoesNotContain("Try again!", again);
			Assert.Contains("Tutorials/Hint:", again);
			Assert.Contains("HUD/Distance: 1509m", again);
			Assert.Contains("scene: tally_tutorial", Look(output, 2));
			Assert.Contains("label UI Root/PopUpFTUEStore/Coins: 300", Look(output, 2));
			Assert.Contains("label UI Root/XPGained: " + run.FloatPref("SkillPoints").ToString("0000"), Look(output, 2));
			Assert.Equal(int.Parse(run.Pref("Score")) * 0.25f, run.FloatPref("SkillPoints"));
			Assert.DoesNotContain("Exception", output);
			Assert.Contains("scene: menu", Look(output, 3));
			Assert.Contains("Main/Name: Ranger", Look(output, 3));
			Assert.Equal("0", run.Pref("PlayerDead"));
			Assert.Equal("1", run.Pref("IsUserNotFirstTime"));
			Assert.Equal(int.Parse(run.Pref("Coins")) + 300, run.FloatPref("Credits"));
		}

		// Job 23: the inventory pauses the run, a consumable is used (its count drops, the magnet
		// shows), the in-game shop buys one with coins; closing the inventory resumes.
		[Fact]
		public void InventoryUsesAConsumableAndTheInGameShopBuysOne()
		{
			HostRun run = Ranger(1, Key("CreditMagnet", "i", 2) + Key("HealthGel", "i", 1) + Key("Credits", "f", 5000));
			string output = run.Run(ToEndless.Concat(new[] { "wait 2", "tap InventoryButton", "look", "tap CreditMagnet", "look",
				"tap Store", "tap HealthGel/BuyCoins", "look", "tap OK", "tap Back", "look", "tap InventoryButton", "wait 4", "look" }).ToArray());
			string open = Look(output, 0), used = Look(output, 1), bought = Look(output, 2), back = Look(output, 3), resumed = Look(output, 4);
			Assert.Contains("Inventory/CreditMagnet/Count: 2", open);
			Assert.Contains("button UI Root (HUD)/Inventory/CreditMagnet", open);
			Assert.DoesNotContain("button UI Root (HUD)/Inventory/HealthGel", open);
			Assert.DoesNotContain("HUD/Distance:", open);
			Assert.Contains("Inventory/CreditMagnet/Count: 1", used);
			Assert.Contains("HUD/CreditMagnetOn: Magnet", used);
			Assert.Contains("PopUp Purchase/Message: You bought", bought);
			Assert.Contains("InGameShop/Coins: 4600", bought);
			Assert.Contains("Inventory/HealthGel/Count: 2", back);
			Assert.Contains("HUD/Distance:", resumed);
			Assert.Equal("1", run.Pref("CreditMagnet"));
			Assert.Equal("2", run.Pref("HealthGel"));
			Assert.Equal("4600", run.Pref("Credits"));
		}

		// Job 27: upgrades bought in the menu's shop work in a run: a health level lets the hero
		// live through chapter 1 mission 1's three barriers; magnet boost level 2 makes the magnet
		// last 2 x 40 s (on after 50 s).
		[Fact]
		public void UpgradesBoughtInTheShopWorkInARun()
		{
			string[] toUpgrades = ToMenu("tap Store", "wait 1", "tap 02 Upgrades");
			HostRun health = Ranger(1, Key("Credits", "f", 5000));
			health.Run(toUpgrades.Concat(new[] { "tap SmallHealth/BuyCoins", "tap OK", "tap Back" }).Concat(Mission(1, "wait 8", "swipe left", "wait 30")).ToArray());
			Assert.Equal("3", health.Pref("MaxHealth"));
			Assert.Equal("NovaPrime_Ranger_L1", health.Pref("CurrentScene"));
			Assert.Equal("0", health.Pref("PlayerDead"));

			HostRun magnet = Ranger(1, Key("CreditMagnet", "i", 1) + Key("MagnetBoost", "i", 1) + Key("Credits", "f", 5000));
			string output = magnet.Run(toUpgrades.Concat(new[] { "tap MagnetBoost/BuyCoins", "tap OK", "tap Back", "tap Endless", "tap Endless 1",
				"wait 5", "tap InventoryButton", "tap CreditMagnet", "tap InventoryButton", "wait 50", "look" }).ToArray());
			Assert.Equal("2", magnet.Pref("MagnetBoost"));
			Assert.Contains("HUD/CreditMagnetOn: Magnet", Look(output, 0));
		}
	}
}
