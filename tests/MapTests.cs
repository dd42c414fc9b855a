using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The galaxy and system map, the planet menu and the fleet missions, played from the start as the README does:
/// the full game against the server stand-in, on typed commands. The planet menu's buttons ring the planet
/// (play/Scenes/BaseScene.cs), so a drag from the planet of 46 -27 pixels ends on Attack, 0 -53 on Spy,
/// -46 -27 on ResSend and 46 27 on ResSbor. The player lives on star 4 of constellation 12 ("FB-4"), whose
/// system the server stand-in fills with user 1040 on that star's first planet.
/// </summary>
public class MapTests
{
	static readonly string ToMap = GameRun.Steps("wait 70", "click FlashGUI_Map/map_button", "wait 2");

	// The planet's menu, released on the button a drag of the given pixels ends on: that mission's menu.
	static string Mission(string drag)
	{
		return GameRun.Steps("tap Map3D/GoloPref/planet", "drag " + drag, "wait 1");
	}

	// The mission menu's slider dragged to its end: all the ships it offers.
	static readonly string AllOnTheSlider = GameRun.Steps("click FlashGUI_Map/scroller", "drag 500 0");

	// The mission menu's send button: the first click arms it, the second sends.
	static readonly string SendButton = GameRun.Steps("click FlashGUI_Map/main/sendButton", "wait 1");

	[Fact]
	public void MapOpensShowsTheGalaxyPansOpensAStarGoesHomeAndCloses()
	{
		string output = GameRun.Play(true, ToMap, "show",
			"click FlashGUI_Map/map_galaxy/catcher", "wait 3", "show", "drag -600 0", "wait 3", "show",
			"tap sozvezdie13/GoloPref(Clone)", "wait 3", "show", "click FlashGUI_Map/map_home/catcher", "wait 3", "show",
			"click FlashGUI_Map/map_button", "wait 2", "show");
		string[] screens = GameRun.Screens(output);
		Assert.Equal(6, screens.Length);

		// The map camera takes over from the main one; the player's system and the map's buttons show.
		Assert.Contains("camera: Map3D", screens[0]);
		Assert.DoesNotContain("camera: Main Camera", screens[0]);
		Assert.Contains("system_number: \"FB-4\"", screens[0]);
		Assert.Matches("map_galaxy [^\\n]*\\n\\s+catcher", screens[0]);
		Assert.Matches("map_home [^\\n]*\\n\\s+catcher", screens[0]);
		// The galaxy: the player's star among its constellation's, and a neighbour's (13, "GB") in view.
		Assert.Contains("text: FB-4", screens[1]);
		Assert.Contains("text: GB-0", screens[1]);
		Assert.DoesNotContain("text: GB-4", screens[1]);
		// Panned one cell right: the cell's neighbours are asked for and constellation 13 comes into view.
		Assert.Contains("getConstellationNeighbors/3/2", output);
		Assert.Contains("text: GB-4", screens[2]);
		// A star of 13 opens its system; home brings back the player's.
		Assert.Contains("getStarInhabitantAdapter/13/4", output);
		Assert.Contains("system_number: \"GB-4\"", screens[3]);
		Assert.DoesNotContain("text: ", screens[3]);
		Assert.Contains("system_number: \"FB-4\"", screens[4]);
		// Closed: the main camera again, the map's clips gone.
		Assert.Contains("camera: Main Camera", screens[5]);
		Assert.DoesNotContain("camera: Map3D", screens[5]);
		Assert.DoesNotContain("Systeminfo", screens[5]);
	}

	[Fact]
	public void AMissionSentWhileAnotherFliesLeavesTheFirstOnItsTime()
	{
		// Fleet 1 attacks; some 60 s into its 120 s flight the probes are sent to spy. The attack is back after
		// its 240 s round trip.
		string output = GameRun.Play(true, "wait 70", GameRun.SendFleetOne, "wait 50", "click FlashGUI_Map/map_button",
			"wait 2", Mission("0 -53"), AllOnTheSlider, SendButton, SendButton, "click FlashGUI_Map/map_button", "wait 183",
			"click FlashGUI_QuickMenuHandler/main/btn3", "wait 3", "show");

		Assert.Matches("registerFlyMission/Spying/", output);
		Assert.Matches("bar1 \"edit\" 1/3", GameRun.LastScreen(output));
	}

	[Fact]
	public void TappingAPlanetOpensItsMenuAndReleasingOnAButtonOpensThatMission()
	{
		string[] screens = GameRun.Screens(GameRun.Play(true, ToMap, "tap Map3D/GoloPref/planet", "show", "drag -46 -27", "wait 1", "show",
			"tap Map3D/GoloPref/planet", "tap FlashGUI_Map/PlanetMenu/Spy", "wait 1", "show"));

		// The menu around the planet; the social panel makes way for it.
		Assert.Matches("\\n  menu \\d+/10", screens[0]);
		Assert.DoesNotContain("  social ", screens[0]);
		// Released on ResSend: the transport menu, with the player's 5 small cargo ships to load.
		Assert.Matches("\\n  main \"end\" 12/12", screens[1]);
		Assert.Matches("scroll2 1/1\\s+NameTxt: \"0/5\"", screens[1]);
		// Tapped again, a button pressed on its own (not reached by a drag from the planet) opens its mission: Spy.
		Assert.Matches("scroll3 1/1", screens[2]);
	}

	[Fact]
	public void AttackSendsFleetOneToThePlanetsUserAndTheSurvivorsComeBack()
	{
		// Fleet 1 gets 15 of the 20 light fighters; its Send opens the map, where the planet's Attack sends it.
		string output = GameRun.Play(true, "wait 70", GameRun.SendFleetOne, "show",
			"wait 240", "show", "click FlashGUI_QuickMenuHandler/main/bar1/buttonActiveGrade", "wait 2", "show");
		string[] screens = GameRun.Screens(output);
		string flying = screens[screens.Length - 3];
		string back = screens[screens.Length - 2];
		string reserve = screens[screens.Length - 1];

		// Sent against user 1040 with the 15 fighters; the fleet flies and its time counts down.
		Assert.Matches("registerFlyMission/Attack/-?\\d+/1040/15/0/", output);
		Assert.Matches("bar1 \"fleetAway\" 3/3", flying);
		Assert.Matches("time: \"0h:1m:\\d+s\"", flying);
		// At the target the report is asked for (4 fighters lost); back home the fleet can be edited again and
		// the 11 survivors are in the reserve: 5 + 11.
		Assert.Contains("getMessages/", output);
		Assert.Matches("bar1 \"edit\" 1/3", back);
		Assert.Contains("NameTxt: \"0/16\"", reserve);
	}

	[Fact]
	public void TransportLoadsCargoShipsAndResourcesAndIsSent()
	{
		// ResSend; the small cargo track's middle (2 of 5 ships: 10000 capacity), then half of it in deuterium.
		string output = GameRun.Play(true, ToMap, Mission("-46 -27"),
			"click FlashGUI_Map/main/scroll2", "click FlashGUI_Map/scroller", "drag 250 0", "show",
			"click FlashGUI_Map/main/Send", "wait 1", "click FlashGUI_Map/main/Send", "wait 1", Mission("-46 -27"), "show",
			"click FlashGUI_Map/main/Send", "wait 1", "click FlashGUI_Map/main/Send", "wait 1");
		string[] screens = GameRun.Screens(output);

		Assert.Matches("scroll2 1/1\\s+NameTxt: \"2/5\"", screens[0]);
		Assert.Matches("scrollRes2 1/1\\s+NameTxt: \"5000/10000\"", screens[0]);
		// Sent as every other mission is, to the planet's user; reopened, the 2 ships have left the reserve
		// and the 5000 deuterium the storages.
		Assert.Matches("registerFlyMission/Transport/-?\\d+/1040/0/0/2/0/", output);
		Assert.Matches("scroll2 1/1\\s+NameTxt: \"0/3\"", screens[1]);
		Assert.Equal(int.Parse(GameRun.Resource(screens[0], "Deuteriumm")) - 5000, int.Parse(GameRun.Resource(screens[1], "Deuteriumm")));
		// The reopened menu starts empty: its Send, with nothing loaded, sends nothing more.
		Assert.Single(Regex.Matches(output, "registerFlyMission/Transport/"));
	}

	[Fact]
	public void TransportCargoIsUnloadedWhenTheShipsCanNoLongerCarryIt()
	{
		// 5000 deuterium on 2 small cargo ships, then the ships' slider back to none: no capacity, so no cargo and no send.
		string output = GameRun.Play(true, ToMap, Mission("-46 -27"), "click FlashGUI_Map/main/scroll2", "click FlashGUI_Map/scroller",
			"drag 250 0", "click FlashGUI_Map/main/scroll2", "drag -250 0", "show",
			"click FlashGUI_Map/main/Send", "wait 1", "click FlashGUI_Map/main/Send", "wait 1");

		Assert.Matches("scroll2 1/1\\s+NameTxt: \"0/5\"", output);
		Assert.Matches("scrollRes2 1/1\\s+NameTxt: \"0/0\"", output);
		Assert.DoesNotContain("registerFlyMission/Transport/", output);
	}

	[Fact]
	public void SpySendsTheChosenProbesInTwoStepsAndTheyComeBack()
	{
		string output = GameRun.Play(true, ToMap, Mission("0 -53"), AllOnTheSlider, "show",
			SendButton, "show", SendButton, Mission("0 -53"), "show", "wait 250", Mission("0 -53"), "show");
		string[] screens = GameRun.Screens(output);

		// All 3 probes on the slider, at 200 each; the first click arms, the second sends them to the planet's user.
		Assert.Matches("txtCost: \"600\"\\s+sendButton [^\\n]*\\n\\s+scroll3 1/1\\s+NameTxt: \"3/3\"", screens[0]);
		Assert.Contains("sendButton \"confirm\"", screens[1]);
		Assert.Matches("registerFlyMission/Spying/-?\\d+/1040/0/0/0/3/0/", output);
		// Reopened: the probes have left; after the round trip they are back in the reserve.
		Assert.Matches("scroll3 1/1\\s+NameTxt: \"\\d+/0\"", screens[2]);
		Assert.Matches("scroll3 1/1\\s+NameTxt: \"\\d+/3\"", screens[3]);
	}

	[Fact]
	public void RecycleSendsTheChosenRecyclersToThePlanetsUser()
	{
		string output = GameRun.Play(true, ToMap, Mission("46 27"), AllOnTheSlider, "show", SendButton, SendButton,
			Mission("46 27"), "show", SendButton, SendButton,
			"click FlashGUI_Map/map_button", "wait 3", "click FlashGUI_QuickMenuHandler/main/btn3", "wait 3", "show");
		string[] screens = GameRun.Screens(output);

		// Both recyclers, 20000 capacity each; sent as a GarbageCollection mission with them in the Recycler slot.
		Assert.Matches("txtCapacity: \"40000\"", screens[0]);
		Assert.Matches("scroll6 1/1\\s+NameTxt: \"2/2\"", screens[0]);
		Assert.Matches("registerFlyMission/GarbageCollection/-?\\d+/1040/0/0/0/0/0/0/2/0/", output);
		// Reopened: none left to choose, and its send sends none.
		Assert.Matches("scroll6 1/1\\s+NameTxt: \"0/0\"", screens[1]);
		Assert.Single(Regex.Matches(output, "registerFlyMission/GarbageCollection/"));
		// The attack fleet stays home: fleet 1 is not marked flying.
		Assert.Matches("bar1 \"edit\" 1/3", screens[2]);
	}

	[Fact]
	public void RecyclersAndProbesThatCannotFlyStayInTheReserve()
	{
		string output = GameRun.Play(true, ToMap, ArmedThenDropped("46 27"));
		string spy = GameRun.Play(true, ToMap, ArmedThenDropped("0 -53"));

		Assert.Contains("Recycler can't fly", output);
		Assert.Matches("scroll6 1/1\\s+NameTxt: \"\\d+/2\"", output);
		Assert.DoesNotContain("registerFlyMission/", spy);
		Assert.Matches("scroll3 1/1\\s+NameTxt: \"\\d+/3\"", spy);
	}

	// A mission menu armed to send all it offers, then the fleet menu (which drops the mission) before the confirming
	// click: nothing flies; then the menu reopened.
	static string ArmedThenDropped(string drag)
	{
		return GameRun.Steps(Mission(drag), AllOnTheSlider, "click FlashGUI_Map/main/sendButton", "wait 1",
			"click FlashGUI_Map/map_button", "wait 3", "click FlashGUI_QuickMenuHandler/main/btn3", "wait 3",
			"click FlashGUI_Map/map_button", "wait 3", SendButton, Mission(drag), "show");
	}

	[Fact]
	public void DraggingRoundTheSunSpinsTheSunAndThePlanet()
	{
		// The map button's click leaves the pointer at the top-left corner, off the sun at the screen's centre;
		// a drag along the top edge goes clockwise round it.
		string output = GameRun.Play(true, ToMap, "drag 400 0", "show Map3D/GoloPref/SunPrefab - Mobile",
			"show Map3D/GoloPref/planet");

		// Both turn the same few degrees about y.
		string turned = Regex.Match(output, "object SunPrefab - Mobile at [^\\n]* rotation (\\(0, [1-9]\\.\\d+, 0\\))").Groups[1].Value;
		Assert.NotEqual("", turned);
		Assert.Contains("object planet at (3, 100, 25) rotation " + turned, output);
	}
}
