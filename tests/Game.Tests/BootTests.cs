using Xunit;

namespace Game.Tests
{
	public class BootTests
	{
		// Job 1: the first scene starts the SDK objects, finds the expansion file, shows both logos, loads "splash".
		[Fact]
		public void BootShowsBothLogosAndLoadsSplash()
		{
			string output = new HostRun().Run("wait 1", "look", "wait 2", "look", "wait 2", "look");
			Assert.Contains("downloading file://", output);
			Assert.Contains("[ads] Chartboost init", output);
			Assert.Contains("[ads] AdMob init", output);
			Assert.Contains("Tapjoy connect", output);
			Assert.Contains("label Logos/CNLogo: CN logo", output);
			Assert.Contains("label Logos/RalletecLogo: Ralletec logo", output);
			Assert.Contains("scene: splash", output);
		}
	}
}
