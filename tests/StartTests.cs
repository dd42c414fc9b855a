/*
 * Each test plays the game from its start for 70 s and checks the last screen: the full game
 * reaches Base with the server's player, the demo reaches Demo Kick.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void FullGameLoadsThePlayersStateAndReachesBase()
	{
		string screen = GameRun.LastScreen(GameRun.Play(true, "wait 70", "show"));
		Assert.Contains("scene: Base", screen);
		Assert.Contains("resourceAmount: \"20000\"", screen);
		Assert.Contains("resourceAmount: \"12000\"", screen);
		Assert.Contains("btnText: \"500\"", screen);
		Assert.Contains("allQuest: \"3\"", screen);
	}

	[Fact]
	public void DemoReachesDemoKick()
	{
		// Play's false flag plays the demo instead of the full game.
		string screen = GameRun.LastScreen(GameRun.Play(false, "wait 70", "show"));
		Assert.Contains("scene: Demo Kick", screen);
		Assert.Contains("stage FlashGUI_QuickMenuHandler:", screen);
	}
}
