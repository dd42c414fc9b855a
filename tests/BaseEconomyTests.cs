using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The full game against the server stand-in: the base's menus, the overview, upgrades and
/// research with their boost and cancel, the requirements menu, the activity panel and the production,
/// each from the start's commands.
/// </summary>
public class BaseEconomyTests
{
	// From the Mothership's ark menu: resource buildings, the metal mine; its build menu.
	static readonly string MetalMine = GameRun.Steps("click FlashGUI/LeftMenuFourButtons/button1", "wait 1",
		"click FlashGUI/RightMenuSixButtons/button1", "wait 4");

	// The quick menu's lab: the camera flies there and the lab's left menu opens.
	static readonly string ToLab = GameRun.Steps("click FlashGUI_QuickMenuHandler/main/btn1", "wait 4");

	// The build menu's upgrade button.
	static readonly string Upgrade = GameRun.Steps("click FlashGUI/BuildMenu/buttonActiveGrade", "wait 2");

	// From the lab's left menu: a group (1 to 3), then a research of it (1 to 5); its build menu.
	static string Research(int group, int research)
	{
		return GameRun.Steps("click FlashGUI/LeftMenuThreeButtons/button" + group, "wait 1",
			"click FlashGUI/RightMenuFiveButtons/button" + research, "wait 4");
	}

	static string[] Run(params string[] commands)
	{
		return GameRun.Screens(GameRun.Play(true, commands));
	}

	// The main camera's position as `show` prints it.
	static string Camera(string screen)
	{
		Match m = Regex.Match(screen, "camera: Main Camera at \\(([^)]*)\\)");
		return m.Success ? m.Groups[1].Value : null;
	}

	[Fact]
	public void QuickMenuAndArkAndLabMenusFlyToTheChosenBuildingOrResearchAndOpenItsMenu()
	{
		string[] screens = Run("wait 70",
			ToLab,
			"show",
			Research(1, 3),
			"show",
			"click FlashGUI_QuickMenuHandler/main/btn2",
			"wait 4",
			"show",
			"click FlashGUI_QuickMenuHandler/main/btn0",
			"wait 4",
			MetalMine,
			"show");
		Assert.Equal(4, screens.Length);
		// The lab: the camera circles the research, the lab's quick button is selected and its left menu is open.
		Assert.Equal("-4.085, 5.294, 9.585", Camera(screens[0]));
		Assert.Contains("btn1 \"selected\"", screens[0]);
		Assert.Contains("btnText2: \"Engine\nTechnology\"", screens[0]);
		// Engine technology, then the combustion drive: its build menu.
		Assert.Contains("NameTxt: \"Combustion Drive\"", screens[1]);
		Assert.Contains("LevelTxt: \"Level:1\"", screens[1]);
		// The ship yard's screen.
		Assert.Contains("ShipYardTop", screens[2]);
		Assert.DoesNotContain("BuildMenu", screens[2]);
		// The ark, resource buildings, the metal mine: the camera is at the mine, its menu open.
		Assert.Equal("10.915, 1.294, 9.575", Camera(screens[3]));
		Assert.Contains("NameTxt: \"Titanium Mine\"", screens[3]);
		Assert.Contains("LevelTxt: \"Level:5\"", screens[3]);
	}

	[Fact]
	public void OverviewShowsEachBuiltBuildingAndFliesToTheOneClicked()
	{
		string[] screens = Run("wait 70",
			"click FlashGUI_QuickMenuHandler/main/btn4",
			"wait 3",
			"show",
			"click FlashGUI_QuickMenuHandler/main/btn4",
			"wait 3",
			"show",
			"click FlashGUI_QuickMenuHandler/main/btn4",
			"wait 3",
			"click FlashGUI_QuickMenuHandler/overview/ResBase",
			"wait 3",
			"show");
		Assert.Equal(3, screens.Length);
		Assert.Equal("0, 20, -10", Camera(screens[0]));
		// The metal mine: level, production per hour times the energy factor, energy use.
		Assert.Matches("ResBase \"start\" 2/3\\s+Text 1/1\\s+lvl: \"5\"\\s+text1: \"\\+241.00\"\\s+text2: \"-80\"", screens[0]);
		// A storage: what it holds over its capacity (level 2: 5000 × (int)(2.5 × e^(40/33))); the solar plant's
		// energy; the lab's research.
		Assert.Matches("Storage \"start\" 2/3\\s+Text 1/1\\s+lvl: \"2\"\\s+text1: \"20000/40000\"", screens[0]);
		Assert.Matches("EnergyBase \"start\" 2/3\\s+Text 1/1\\s+lvl: \"6\"\\s+text1: \"\\+233\"", screens[0]);
		Assert.Contains("text1: \"Waiting for order\"", screens[0]);
		// The thermo plant is not built.
		Assert.DoesNotContain("EnergyBase2", screens[0]);
		// The overview button again: back at the Mothership with the ark menu.
		Assert.Equal("3.415, 1.294, -3.415", Camera(screens[1]));
		Assert.DoesNotContain("\n  overview ", screens[1]);
		Assert.Contains("btnText2: \"Resource\nBuildings\"", screens[1]);
		// A building clicked in the overview: the camera flies there and its menu opens.
		Assert.Equal("10.915, 1.294, 9.575", Camera(screens[2]));
		Assert.Contains("NameTxt: \"Titanium Mine\"", screens[2]);
	}

	[Fact]
	public void UpgradeTakesThePriceAtOnceAndRaisesTheLevelAfterItsTime()
	{
		string[] screens = Run("wait 70",
			MetalMine,
			"show",
			Upgrade,
			"click FlashGUI/BuildMenu/buttonBack",
			"wait 4",
			MetalMine,
			"show",
			"wait 220",
			"show");
		Assert.Equal(3, screens.Length);
		Assert.Contains("PriceTxt1: \"455\"", screens[0]);
		Assert.Contains("PriceTxt2: \"113\"", screens[0]);
		Assert.Contains("Time: \"0h:3m:24s\"", screens[0]);
		// The server's answer, the price gone from the resources, a worker busy, and on reopening the
		// countdown.
		Assert.Contains("label: MetallCollector: upgrade to level 6 started, 204 s", screens[1]);
		Assert.Equal("19546", GameRun.Resource(screens[1], "Metall"));
		Assert.Equal("11887", GameRun.Resource(screens[1], "Crystall"));
		Assert.Matches("timer 1/1\\s+PriceTxt: \"0h:3m:1[0-9]s\"", screens[1]);
		Assert.Contains("buildings: \"3\"", screens[1]);
		// Done: one level higher, on the menu and the mine's label, the worker free again, the energy counted again.
		Assert.Contains("LevelTxt: \"Level:6\"", screens[2]);
		Assert.Contains("text: Level 6", screens[2]);
		Assert.Contains("buildings: \"5\"", screens[2]);
		Assert.Equal("99%", GameRun.Resource(screens[2], "energy"));
	}

	[Fact]
	public void AccelerateFinishesTheUpgradeNowForItsCoins()
	{
		string[] screens = Run("wait 70",
			MetalMine,
			Upgrade,
			"click FlashGUI/BuildMenu/buttonFinish",
			"wait 2",
			"show");
		Assert.Single(screens);
		Assert.Contains("label: MetallCollector: level 6 finished now for 10 coins", screens[0]);
		Assert.Contains("LevelTxt: \"Level:6\"", screens[0]);
		Assert.Contains("text: Level 6", screens[0]);
		Assert.Equal("490", GameRun.Resource(screens[0], "Credit"));
	}

	[Fact]
	public void CancelTakesTheUpgradeOffTheQueueAndGivesItsPriceBack()
	{
		string[] screens = Run("wait 70",
			MetalMine,
			Upgrade,
			"click FlashGUI/BuildMenu/buttonCancel",
			"wait 12",
			"show");
		Assert.Single(screens);
		Assert.Contains("label: MetallCollector: upgrade to level 6 cancelled", screens[0]);
		Assert.Contains("LevelTxt: \"Level:5\"", screens[0]);
		Assert.Equal("20001", GameRun.Resource(screens[0], "Metall"));
		Assert.Equal("12000", GameRun.Resource(screens[0], "Crystall"));
		Assert.Contains("buildings: \"4\"", screens[0]);
	}

	[Fact]
	public void ResearchGoesToTheResearchEndpointAndRaisesItsLevelAfterItsTime()
	{
		string[] screens = Run("wait 70",
			ToLab,
			Research(2, 3),
			Upgrade,
			"wait 10",
			"show",
			"wait 900",
			"show");
		Assert.Equal(2, screens.Length);
		Assert.Contains("NameTxt: \"Armour Technology\"", screens[0]);
		Assert.Contains("label: ArmourTechnology: upgrade to level 1 started, 900 s", screens[0]);
		Assert.Equal("19001", GameRun.Resource(screens[0], "Metall"));
		Assert.Contains("researches: \"2\"", screens[0]);
		Assert.Contains("LevelTxt: \"Level:1\"", screens[1]);
		Assert.Contains("researches: \"3\"", screens[1]);
	}

	[Fact]
	public void UnmetRequirementsOpenTheirListAndAClickFliesToOne()
	{
		string[] screens = Run("wait 70",
			ToLab,
			Research(1, 1),
			"show",
			"click FlashGUI/BuildMenu_req/depend/depend2",
			"wait 4",
			"show");
		Assert.Equal(2, screens.Length);
		// Hyperspace technology needs energy technology 5, shielding technology 5 and the lab at 7.
		Assert.Contains("NameTxt: \"Hyperspace Technology\"", screens[0]);
		Assert.Matches("depend \\d/5\\s+depend1 1/1\\s+lvl: \"5\"\\s+color 1/2\\s+depend2 1/1\\s+lvl: \"5\"\\s+color 1/2\\s+depend3 1/1\\s+lvl: \"7\"\\s+color 1/2", screens[0]);
		Assert.DoesNotContain("buttonActiveGrade", screens[0]);
		// The second one: shielding technology, whose own requirements are not met either.
		Assert.Contains("NameTxt: \"Shielding Technology\"", screens[1]);
		Assert.Contains("depend 2/5", screens[1]);
	}

	[Fact]
	public void TooFewResourcesKeepTheUpgradeButtonInactiveAndSayWhy()
	{
		// Two researches take 4800 deuterium; the computer technology then needs 2400 of the 1200 left.
		string[] screens = Run("wait 70",
			ToLab,
			Research(1, 3), Upgrade, "click FlashGUI/BuildMenu/buttonBack", "wait 4",
			Research(2, 4), Upgrade, "click FlashGUI/BuildMenu/buttonBack", "wait 4",
			Research(2, 1), Upgrade, "wait 10",
			"show");
		Assert.Single(screens);
		// The menu of the computer technology stays open on its build view, with the reason.
		Assert.Contains("BuildMenu \"end1\"", screens[0]);
		Assert.Contains("NameTxt: \"Computer Technology\"", screens[0]);
		Assert.Contains("PriceTxt3: \"2400\"", screens[0]);
		Assert.Equal("1200", GameRun.Resource(screens[0], "Deuteriumm"));
		Assert.Matches("buttonNotActiveGrade 1/1\\s+btnText 1/1\\s+btnText: \"Not enough resourses\"", screens[0]);
		// The click did nothing: no request, the last answer is still the energy technology's.
		Assert.Contains("label: EnergyTechnology: upgrade to level 3 started", screens[0]);
		Assert.Contains("LevelTxt: \"Level:1\"", screens[0]);
	}

	[Fact]
	public void ActivityPanelBoostFinishesTheTaskItsBarShows()
	{
		// The queue holds the crystal mine (from the server) and then the metal mine; the panel lists
		// the later building first.
		string[] screens = Run("wait 70",
			MetalMine,
			Upgrade,
			"click FlashGUI_QuickMenuHandler/main/curent/buttonCatcher",
			"wait 2",
			"show",
			"click FlashGUI_QuickMenuHandler/main/bar1/button4",
			"wait 2",
			"show");
		Assert.Equal(2, screens.Length);
		Assert.Matches("bar1 \"active\" 2/2\\s+Name: \"Titanium Mine\"\\s+lvl: \"6\"\\s+timer: \"0h:3m:2[0-4]s\"\\s+button4 \"idle\" 3/3\\s+boost: \"10\"", screens[0]);
		Assert.Matches("bar2 \"active\" 2/2\\s+Name: \"Crystal Mine\"\\s+lvl: \"5\"", screens[0]);
		// Bar 1's boost finished the metal mine; the crystal mine goes on, now in bar 1.
		Assert.Contains("label: MetallCollector: level 6 finished now for 10 coins", screens[1]);
		Assert.Matches("bar1 \"active\" 2/2\\s+Name: \"Crystal Mine\"", screens[1]);
		Assert.Contains("bar2 \"idle\"", screens[1]);
		Assert.Equal("490", GameRun.Resource(screens[1], "Credit"));
	}

	[Fact]
	public void MinesFillTheStoragesUpToTheirCapacity()
	{
		string[] screens = Run("wait 70",
			"show",
			"wait 360",
			"show");
		Assert.Equal(2, screens.Length);
		Assert.Equal("20000", GameRun.Resource(screens[0], "Metall"));
		Assert.Equal("12000", GameRun.Resource(screens[0], "Crystall"));
		Assert.Equal("6000", GameRun.Resource(screens[0], "Deuteriumm"));
		Assert.Equal("121%", GameRun.Resource(screens[0], "energy"));
		// A tenth of an hour: metal +241.6/h and deuterium +49/h; the crystal, below its level 1 storage's
		// 20000, +117/h and more once the crystal mine's upgrade from the server has finished meanwhile,
		// and the energy is counted again.
		Assert.Equal("20024", GameRun.Resource(screens[1], "Metall"));
		Assert.Equal("12013", GameRun.Resource(screens[1], "Crystall"));
		Assert.Equal("6004", GameRun.Resource(screens[1], "Deuteriumm"));
		Assert.Equal("110%", GameRun.Resource(screens[1], "energy"));
	}
}
