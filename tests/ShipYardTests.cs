using Xunit;

/// <summary>
/// The ship yard (build ships, refusal) and the attack fleet (edit, recall), played from the start as the README
/// does: the full game against the server stand-in, on typed commands.
/// </summary>
public class ShipYardTests
{
	static readonly string ToShipYard = GameRun.Steps("wait 70", "click FlashGUI_QuickMenuHandler/main/btn2", "wait 8");

	[Fact]
	public void ShipsOrderedAtTheYardAreQueuedPaidAndJoinTheReserveOneAtATime()
	{
		string output = GameRun.Play(true, ToShipYard,
			"click FlashGUI/shipyardLeft3/button1", "wait 2", "show",
			"click FlashGUI/Shipyard_right/plus1", "click FlashGUI/Shipyard_right/buttonBuild", "wait 2", "show",
			"wait 330", "pause", "wait 11", "show", GameRun.EditFleetOne, "show");
		string[] screens = GameRun.Screens(output);
		string panel = screens[screens.Length - 4];
		string ordered = screens[screens.Length - 3];
		string later = screens[screens.Length - 2];
		string reserve = screens[screens.Length - 1];

		// The type with its price, time and requirements; the yard's queue holds the server's running order.
		Assert.Contains("NameTxt: \"LightFighter\"", panel);
		Assert.Matches("Price: \"3000\"\\s+Price2: \"1000\"\\s+Price3: \"0\"\\s+Price4: \"32m:0s\"", panel);
		Assert.Matches("queue1 \\d+/13\\s+time 1/1\\s+timer: \"2h:12m\"\\s+num 1/1\\s+amount: \"5\"", panel);

		// Two ordered: the request went to the server, the order waits behind the running one, the count resets.
		Assert.Contains("buildShip/", output);
		Assert.Contains("label: 2 LightFighter ordered", ordered);
		Assert.Matches("queue2 3/13\\s+time 1/1\\s+timer: \"1h:4m\"\\s+num 1/1\\s+amount: \"2\"", ordered);
		Assert.Contains("num: \"0\"", ordered);

		// 330 s on, after a resume: the server took the price (6000 metal), the running order's first ship is
		// done and the reserve counts it (fleet 0 of 21 light fighters).
		Assert.Equal("14000", GameRun.Resource(later, "Metall"));
		Assert.Matches("queue1 \\d+/13\\s+time 1/1\\s+timer: \"[^\"]+\"\\s+num 1/1\\s+amount: \"4\"", later);
		Assert.Contains("NameTxt: \"0/21\"", reserve);
	}

	[Fact]
	public void AnOrderWaitingBehindTheRunningOneKeepsItsTimeWhenAnotherIsOrdered()
	{
		// Two light fighters ordered behind the server's running order, one more 1000 s later; some 7970 s on the
		// running order is done and the first waiting one has run about 9 s of its 2 × 32 min.
		string output = GameRun.Play(true, ToShipYard, "click FlashGUI/shipyardLeft3/button1", "wait 2",
			"click FlashGUI/Shipyard_right/plus1", "click FlashGUI/Shipyard_right/buttonBuild", "wait 1000",
			"click FlashGUI/Shipyard_right/plus1", "click FlashGUI/Shipyard_right/buttonBuild", "wait 6972", "show");

		Assert.Matches("queue1 3/13\\s+time 1/1\\s+timer: \"1h:3m\"\\s+num 1/1\\s+amount: \"2\"", GameRun.LastScreen(output));
	}

	[Fact]
	public void BuildIsRefusedWhenRequirementsOrPriceFail()
	{
		string output = GameRun.Play(true, ToShipYard,
			"click FlashGUI/ShipYardTop/btn2", "wait 1", "click FlashGUI/shipyardLeft/button1", "wait 2",
			"click FlashGUI/Shipyard_right/buttonBuild", "wait 2", "show",
			"click FlashGUI/ShipYardTop/btn1", "wait 1", "click FlashGUI/shipyardLeft3/button1", "wait 2",
			"click FlashGUI/Shipyard_right/plus10", "click FlashGUI/Shipyard_right/buttonBuild", "wait 2", "show");
		string[] screens = GameRun.Screens(output);
		string requirements = screens[screens.Length - 2];
		string price = screens[screens.Length - 1];

		Assert.Contains("NameTxt: \"Battleship\"", requirements);
		Assert.Matches("buttonBuild 2/3\\s+text: \"Requiremens are not met\"", requirements);
		Assert.Contains("NameTxt: \"LightFighter\"", price);
		Assert.Contains("num: \"11\"", price);
		Assert.Matches("buttonBuild 2/3\\s+text: \"Not enough resourses\"", price);
		Assert.DoesNotContain("buildShip/", output);
	}

	[Fact]
	public void TheBaseBuildMenuFliesToTheShipYardAndHides()
	{
		string output = GameRun.Play(true, "wait 70", "gui Facilities", "wait 1", "show", "gui Shipyard", "wait 5", "show");
		string[] screens = GameRun.Screens(output);
		string menu = screens[screens.Length - 2];
		string flown = screens[screens.Length - 1];

		// The menu's Facilities category lists its buildings; its Shipyard flies the camera there and hides the menu.
		Assert.Contains("button: Shipyard", menu);
		Assert.Contains("camera: Main Camera at (3.415, 1.294, -9.415)", flown);
		Assert.DoesNotContain("button: Hide All", flown);
	}

	[Fact]
	public void EditingFleetOneMovesShipsFromTheReserveAndTheFleetMenuShowsThem()
	{
		string output = GameRun.Play(true, "wait 70", GameRun.EditFleetOne, "show",
			"click FlashGUI_QuickMenuHandler/main/scroll0", "drag 0 50",
			"click FlashGUI_QuickMenuHandler/main/scroll4", "drag 0 100", "show",
			"click FlashGUI_QuickMenuHandler/main/bar1/buttonActiveGrade", "wait 2", "show",
			GameRun.EditFleetOne, "click FlashGUI_QuickMenuHandler/main/bar1/buttonActiveGrade", "wait 2", "show");
		string[] screens = GameRun.Screens(output);
		string editing = screens[screens.Length - 4];
		string dragged = screens[screens.Length - 3];
		string done = screens[screens.Length - 2];
		string again = screens[screens.Length - 1];

		// In fleet / fleet + reserve: 20 light fighters and 5 heavy fighters, none in the fleet yet.
		Assert.Contains("btnText: \"Done\"", editing);
		Assert.Contains("NameTxt: \"0/20\"", editing);
		Assert.Contains("NameTxt: \"0/5\"", editing);
		// Three quarters of the light fighters' track, all of the heavy fighters' one.
		Assert.Contains("NameTxt: \"15/20\"", dragged);
		Assert.Contains("NameTxt: \"5/5\"", dragged);
		// Done: fleet 1 holds them and the menu lists them.
		Assert.Matches("bar1 \"editAndSend\" 2/3\\s+buttonActiveGrade \"click\" 2/2\\s+btnText: \"Edit fleet\"", done);
		Assert.Matches("slot0 \"ship0\" 2/23\\s+amount: \"15\"", done);
		Assert.Matches("slot1 \"ship4\" 6/23\\s+amount: \"5\"", done);
		// Reopened, edited again and Done without a drag: fleet 1 keeps its ships.
		Assert.Matches("slot0 \"ship0\" 2/23\\s+amount: \"15\"", again);
	}

	[Fact]
	public void RecallBringsTheFlyingFleetHomeAtOnce()
	{
		// Fleet 1 gets 15 light fighters, is sent (Send opens the map: a planet, then its Attack) and flies.
		string output = GameRun.Play(true, "wait 70", GameRun.SendFleetOne, "show",
			"click FlashGUI_QuickMenuHandler/main/bar1/btnCancel", "wait 2", "show",
			"click FlashGUI_QuickMenuHandler/main/bar1/buttonActiveGrade", "wait 2", "show", "wait 130");
		string[] screens = GameRun.Screens(output);
		string flying = screens[screens.Length - 3];
		string recalled = screens[screens.Length - 2];
		string reserve = screens[screens.Length - 1];

		Assert.Contains("registerFlyMission/Attack/", output);
		Assert.Matches("btnCancel 1/2\\s+timeBar \\d+/31\\s+time: \"0h:1m:\\d+s\"", flying);
		// Home: fleet 1 no longer flies, all 20 light fighters are in the reserve, and no report is ever asked.
		Assert.Matches("bar1 \"edit\" 1/3", recalled);
		Assert.DoesNotContain("timeBar", recalled);
		Assert.Contains("NameTxt: \"0/20\"", reserve);
		Assert.DoesNotMatch("getMessages/-?\\d+/", output);
	}
}
