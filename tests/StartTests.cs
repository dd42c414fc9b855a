using Xunit;

public class StartTests
{
	[Fact]
	public void FullGameLoadsThePlayersStateAndReachesBase()
	{
		string screen = GameRun.LastScreen(GameRun.Play(true, "wait 70", "show"));
		Assert.Contains("scene: Base", screen);
	}

	[Fact]
	public void DemoReachesDemoKick()
	{
		string screen = GameRun.LastScreen(GameRun.Play(false, "wait 70", "show"));
		Assert.Contains("scene: Demo Kick", screen);
	}
}
