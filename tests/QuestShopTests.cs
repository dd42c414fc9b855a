using Xunit;

/// <summary>
/// The full game against the server stand-in: quests, mailbox, shop, reset, resume and
/// the server's flags, each from the start's commands.
/// </summary>
public class QuestShopTests
{
	// The resources panel's Credit: the shop.
	static readonly string ToShop = GameRun.Steps("click FlashGUI_QuickMenuHandler/ResourcesPanel/Credit", "wait 1");

	// The shop's coin packs, then the pack of the given number bought.
	static string BuyCoins(int pack)
	{
		return GameRun.Steps("click FlashGUI_QuickMenuHandler/main/getMore", "wait 1",
			"click FlashGUI_QuickMenuHandler/main/buy" + pack, "wait 1");
	}

	[Fact]
	public void AnUpgradeCountsDownAQuestAndItsRewardBringsTheNextQuest()
	{
		string[] screens = GameRun.Screens(GameRun.Play(true,
			"wait 70",
			"click FlashGUI_QuickMenuHandler/main/quest/buttonCatcher",
			"wait 2",
			"show",
			"wait 200",
			"show",
			"click FlashGUI_QuickMenuHandler/main/quest1/getButton",
			"wait 11",
			"show"));
		Assert.Equal(3, screens.Length);
		// The server's quests, each with its reward; the crystal mine's upgrade is still running.
		Assert.Contains("quest1 \"reward0\"", screens[0]);
		Assert.Contains("mission: \"Raise the crystal mine by one level.\"", screens[0]);
		Assert.Contains("quest2 \"reward3\"", screens[0]);
		Assert.Contains("mission: \"Build five light fighters.\"", screens[0]);
		// The upgrade's end finishes the quest.
		Assert.Contains("quest1 \"getReward0\"", screens[1]);
		Assert.Contains("quest2 \"reward3\"", screens[1]);
		// Its 500 metal, and completeQuest's next quest at the end of the list.
		int gained = int.Parse(GameRun.Resource(screens[2], "Metall")) - int.Parse(GameRun.Resource(screens[1], "Metall"));
		Assert.InRange(gained, 500, 510);
		Assert.DoesNotContain("Raise the crystal mine by one level.", screens[2]);
		Assert.Contains("mission: \"Raise the solar plant and the crystal mine.\"", screens[2]);
	}

	[Fact]
	public void MailboxOpensWithItsTabsSlotsAndDetails()
	{
		string[] screens = GameRun.Screens(GameRun.Play(true,
			"wait 70",
			"click FlashGUI_QuickMenuHandler/main/mailbox",
			"wait 1",
			"show",
			"click FlashGUI_QuickMenuHandler/main/slot0/short/detailBtn",
			"wait 1",
			"show",
			"click FlashGUI_QuickMenuHandler/main/warnings",
			"wait 1",
			"show"));
		Assert.Equal(3, screens.Length);
		Assert.Contains("count: \"(5)\"", screens[0]);
		Assert.Contains("count: \"(4)\"", screens[0]);
		Assert.Contains("count: \"(0)\"", screens[0]);
		Assert.Contains("target: \"fleet4\"", screens[0]);
		Assert.Contains("short \"shortInfo\"", screens[0]);
		Assert.DoesNotContain("long \"", screens[0]);
		Assert.Contains("long \"attack\"", screens[1]);
		Assert.Contains("target: \"warning3\"", screens[2]);
		Assert.Contains("short \"attackWarning\"", screens[2]);
		Assert.Contains("slot4 \"idle\"", screens[2]);
	}

	[Fact]
	public void CreditOpensTheShopAndACoinPackAddsItsCoins()
	{
		string output = GameRun.Play(true,
			"wait 70",
			ToShop,
			"show",
			"click FlashGUI_QuickMenuHandler/main/block0/buttonFinish",
			BuyCoins(2),
			"show");
		string[] screens = GameRun.Screens(output);
		Assert.Equal(2, screens.Length);
		Assert.Contains("nameBlock: \"Additional worker\"", screens[0]);
		Assert.Contains("icon \"fleet\"", screens[0]);
		Assert.Contains("boost: \"5000\"", screens[0]);
		// The item's button only names the item.
		Assert.Contains("\nAdditional worker", output);
		Assert.Equal("500", GameRun.Resource(screens[0], "Credit"));
		Assert.Equal("5500", GameRun.Resource(screens[1], "Credit"));
		Assert.Matches("setUserReward/-?[0-9]+/0/0/0/5000", output);
	}

	[Fact]
	public void ResetReloadsThePlayerFromTheServerThroughAdapter()
	{
		string[] screens = GameRun.Screens(GameRun.Play(true,
			"wait 70",
			ToShop,
			BuyCoins(0),
			"show",
			"gui Reset",
			"wait 1",
			"show",
			"wait 70",
			"show"));
		Assert.Equal(3, screens.Length);
		Assert.Equal("600", GameRun.Resource(screens[0], "Credit"));
		Assert.StartsWith("scene: Adapter", screens[1]);
		Assert.StartsWith("scene: Base", screens[2]);
		// The server's player as it was first: the bought coins are gone.
		Assert.Equal("500", GameRun.Resource(screens[2], "Credit"));
	}

	[Fact]
	public void ResumeFetchesTheStateAgainAndBaseTakesIt()
	{
		string[] screens = GameRun.Screens(GameRun.Play(true,
			"wait 670",
			"show",
			"pause",
			"wait 11",
			"show"));
		Assert.Equal(2, screens.Length);
		// The mines produced on the client; the server keeps the amounts it has.
		Assert.NotEqual("20000", GameRun.Resource(screens[0], "Metall"));
		Assert.Equal("20000", GameRun.Resource(screens[1], "Metall"));
		Assert.Equal("6000", GameRun.Resource(screens[1], "Deuteriumm"));
	}

	[Fact]
	public void BaseAsksTheServersFlags()
	{
		// The KickStarter link, hidden at Start, shows when the server says it is available.
		Assert.Contains("object KickStarter at", GameRun.Play(true, "wait 70", "show KickStarter"));
	}
}
