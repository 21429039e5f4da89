using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	// Jobs 2-8: splash, loading, ranger creation, main menu, Ranger HQ, settings, language.
	public class MenuTests
	{
		// A player past the tutorial (the tutorial level is another job), with no ranger yet.
		static HostRun Returning() { return new HostRun(Key("IsUserNotFirstTime", "i", 1)); }

		// Job 2: the save is loaded, the music made from its asset; a first-time player goes to the tutorial.
		[Fact]
		public void SplashSendsFirstTimePlayerToTheTutorial()
		{
			HostRun run = new HostRun();
			string output = run.Run("wait 5", "look", "tap Play", "wait 1");
			Assert.Contains("SaveGameManager> Load", output);
			Assert.Contains("creating one!", output);
			Assert.DoesNotContain("LoadResource: Prefabs/MenuMusic.prefab not found", output);
			Assert.Contains("button Splash/Play", output);
			Assert.Equal("Tutorial", run.Pref("CurrentScene"));
			Assert.Equal("Ranger", run.Pref("RangerName"));
		}

		// Job 3: a returning player goes from the splash through "loading" (its tip drawn) to the menu.
		[Fact]
		public void LoadingRoutesAReturningPlayerToTheMenu()
		{
			string output = Returning().Run("wait 5", "tap Play", "look", "wait 1", "look");
			Assert.Contains("scene: loading", output);
			Assert.Matches("index = [0-9]+", output);
			Assert.Contains("SCR_Loading loading Menu", output);
			Assert.Contains("scene: menu", output.Substring(output.LastIndexOf("> look")));
		}

		// Job 4: with no ranger, Story opens character selection; the female ranger is saved and shown.
		[Fact]
		public void CreateAFemaleRanger()
		{
			HostRun run = Returning();
			string output = run.Run(ToMenu("tap Story", "look", "tap Female", "tap OK", "look"));
			Assert.Contains("button UI Root/CharacterSelection/Female", output);
			Assert.Contains("label UI Root/Main/Name: Ranger", output);
			Assert.Contains("label UI Root/Main/Rank: Recruit", output);
			Assert.Equal("1", run.Pref("RangerSex"));
			Assert.Equal("Ranger", run.Pref("RangerName"));
			Assert.Equal("0", run.Pref("RangerRank"));
		}

		// Job 5: buttons follow the profile (none without one, all with a saved ranger); a panel opens
		// and the back key closes it.
		[Fact]
		public void MainMenuButtonsFollowTheProfileAndBackKeyClosesAPanel()
		{
			string before = Returning().Run(ToMenu("look", "tap Store", "look"));
			Assert.DoesNotContain("button UI Root/Main/Store", before);
			Assert.DoesNotContain("UI Root/Store", before.Substring(before.LastIndexOf("> look")));
			string output = Ranger().Run(ToMenu("look", "tap RangerHQ", "look", "key Escape", "look"));
			string[] looks = output.Split("> look");
			Assert.Contains("button UI Root/Main/Store", looks[1]);
			Assert.Contains("button UI Root/Main/RangerHQ", looks[1]);
			Assert.Contains("label UI Root/RangerHQ/NextRank: Cadet", looks[2]);
			Assert.Contains("button UI Root/Main/Story", looks[3]);
			Assert.DoesNotContain("UI Root/RangerHQ", looks[3]);
		}

		// Job 6: Ranger HQ shows the saved stats (time played in total hours); deleting the ranger resets them.
		[Fact]
		public void RangerHQShowsStatsAndDeleteResetsThem()
		{
			HostRun run = Ranger(0, Key("TotalDistance", "f", 1234) + Key("Credits", "f", 50) + Key("TotalTimePlayed", "f", 90000), 1);
			string output = run.Run(ToMenu("tap RangerHQ", "look", "tap Delete", "tap Yes", "look"));
			string[] looks = output.Split("> look");
			Assert.Contains("TotalDistance: 1234 m", looks[1]);
			Assert.Contains("Coins: 50", looks[1]);
			Assert.Contains("TimePlayed: 25:00:00", looks[1]); // days fold into hours
			Assert.Contains("SkinFemale: female ranger", looks[1]);
			Assert.Contains("NextRank: Cadet", looks[1]);
			Assert.Contains("TotalDistance: 000 m", looks[2]);
			Assert.Contains("SkinMale: male ranger", looks[2]);
			Assert.Equal("0", run.Pref("TotalDistance"));
		}

		// Job 7: the settings are saved by the Back button (SaveFlush) and come back after a restart;
		// the back key saves them too and returns to the main menu.
		[Fact]
		public void SettingsAreSavedAndKeptAfterARestart()
		{
			HostRun run = Returning();
			run.Run(ToMenu("tap Settings", "slide MusicVolume 0.25", "slide SFXVolume 0.5", "check InvertY on", "check UseTilt on",
				"slide TiltSensitivity 0.75", "tap Back"));
			Assert.Equal("0.25", run.Pref("MusicVolume"));
			Assert.Equal("0.5", run.Pref("SFXVolume"));
			Assert.Equal("1", run.Pref("InvertedYAxis"));
			Assert.Equal("1", run.Pref("UseTiltForRun"));
			Assert.Equal("0.75", run.Pref("TiltSensitivity"));
			string output = run.Run(ToMenu("tap Settings", "look", "check UseTilt off", "key Escape", "look"));
			Assert.Contains("button UI Root/Settings/TiltSensitivity", Look(output, 0));
			Assert.Contains("button UI Root/Main/Settings", Look(output, 1));
			Assert.DoesNotContain("UI Root/Settings/", Look(output, 1));
			Assert.Equal("0.25", run.Pref("MusicVolume"));
			Assert.Equal("0.75", run.Pref("TiltSensitivity"));
			Assert.Equal("0", run.Pref("UseTiltForRun"));
		}

		// Job 8: picking a language changes the labels and the picker's own; the choice is saved and
		// used at the next start.
		[Fact]
		public void LanguageChangesTheLabelsAndIsKept()
		{
			HostRun run = Returning();
			string output = run.Run(ToMenu("tap Settings", "pick Language German", "look", "pick Language French", "look", "tap Back", "look"));
			Assert.Contains("label UI Root/Settings/Language/Current: German", Look(output, 0));
			Assert.Contains("label UI Root/Settings/Language/Current: French", Look(output, 1));
			Assert.Contains("label UI Root/Main/Rank: Recrue", Look(output, 2));
			Assert.Equal("French", run.Pref("Language"));
			Assert.Contains("label UI Root/Main/Rank: Recrue", run.Run(ToMenu("look")));
		}
	}
}
