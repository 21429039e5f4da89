using Xunit;

namespace Game.Tests
{
	public class BootTests
	{
		[Fact]
		public void FirstSceneFindsTheExpansionFileAndMovesOnToSplash()
		{
			string output = new HostRun().Run("wait 5", "look");
			Assert.Contains("downloading file://", output);
			Assert.Contains("Level 'splash'", output);
		}
	}
}
