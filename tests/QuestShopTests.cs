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
			"click FlashGUI_QuickMenuHandler/main/quest1/getButton",
			"wait 2",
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
		// The bar now holds the unfinished light fighters' quest: its button is gone, nothing more is paid.
		Assert.Contains("mission: \"Build five light fighters.\"", screens[2]);
		Assert.Equal("500", GameRun.Resource(screens[2], "Credit"));
	}

	[Fact]
	public void TheRewardThatOpensTheWarningStillBringsTheNextQuest()
	{
		// The combustion drive's research finishes quest 3, whose 300 coins open the attack warning.
		string screen = GameRun.LastScreen(GameRun.Play(true,
			"wait 70",
			"click FlashGUI_QuickMenuHandler/main/btn1", "wait 4",
			"click FlashGUI/LeftMenuThreeButtons/button1", "wait 1",
			"click FlashGUI/RightMenuFiveButtons/button3", "wait 4",
			"click FlashGUI/BuildMenu/buttonActiveGrade", "wait 1500",
			"click FlashGUI_QuickMenuHandler/main/quest/buttonCatcher", "wait 2",
			"click FlashGUI_QuickMenuHandler/main/quest3/getButton", "wait 3",
			"click WarningFlashGUI/main/skip", "wait 3",
			"click WarningFlashGUI/report/btnClose", "wait 2",
			"click FlashGUI_QuickMenuHandler/main/quest/buttonCatcher", "wait 2",
			"show"));
		Assert.Equal("800", GameRun.Resource(screen, "Credit"));
		Assert.Contains("mission: \"Raise the solar plant and the crystal mine.\"", screen);
	}

	[Fact]
	public void MailboxListsTheGamesMessagesAndBlinksWhenAMissionsReportJoinsThem()
	{
		// Fleet 1's attack reaches its target after 120 s: its report joins the server's message.
		string[] screens = GameRun.Screens(GameRun.Play(true,
			"wait 70",
			GameRun.SendFleetOne,
			"wait 120",
			"show",
			"click FlashGUI_QuickMenuHandler/main/mailbox",
			"wait 1",
			"show",
			"click FlashGUI_QuickMenuHandler/main/slot0/short/detailBtn",
			"wait 1",
			"show",
			"click FlashGUI_QuickMenuHandler/main/warnings",
			"wait 1",
			"show"));
		Assert.Equal(4, screens.Length);
		Assert.Contains("main \"blink\"", screens[0]);
		Assert.Contains("count: \"(2)\"", screens[1]);
		Assert.Contains("count: \"(4)\"", screens[1]);
		Assert.Contains("count: \"(0)\"", screens[1]);
		Assert.Matches("slot1 \"short\" 2/2(\n      .*)*\n      target: \"Attack\"", screens[1]);
		Assert.Contains("slot2 \"idle\"", screens[1]);
		Assert.Contains("short \"shortInfo\"", screens[1]);
		Assert.DoesNotContain("long \"", screens[1]);
		Assert.Contains("long \"attack\"", screens[2]);
		Assert.Contains("target: \"warning3\"", screens[3]);
		Assert.Contains("short \"attackWarning\"", screens[3]);
		Assert.Contains("slot4 \"idle\"", screens[3]);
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
	public void ResumeTakesTheServersStateAfterAnUpgradeAndAWait()
	{
		// The metal mine's upgrade, finished at once for 10 coins; 300 s on, the device pauses; the overview.
		string screen = GameRun.LastScreen(GameRun.Play(true,
			"wait 70",
			"click FlashGUI/LeftMenuFourButtons/button1", "wait 1",
			"click FlashGUI/RightMenuSixButtons/button1", "wait 4",
			"click FlashGUI/BuildMenu/buttonActiveGrade", "wait 2",
			"click FlashGUI/BuildMenu/buttonFinish",
			"wait 300",
			"pause",
			"wait 11",
			"click FlashGUI_QuickMenuHandler/main/btn4", "wait 3",
			"show"));
		// The server took the upgrade's price and the coins, and on the game's clock finished the crystal mine
		// (what the mines produced on the client it does not keep).
		Assert.Equal("19545", GameRun.Resource(screen, "Metall"));
		Assert.Equal("490", GameRun.Resource(screen, "Credit"));
		Assert.Matches("ResBase2 \"start\" 2/3\\s+Text 1/1\\s+lvl: \"5\"", screen);
	}

	[Fact]
	public void BaseAsksTheServersFlags()
	{
		// The KickStarter link, hidden at Start, shows when the server says it is available.
		Assert.Contains("object KickStarter at", GameRun.Play(true, "wait 70", "show KickStarter"));
	}
}
