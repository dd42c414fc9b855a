using System.Collections.Generic;
using Xunit;

/// <summary>
/// The intro, the demo, the tutorial, the cameras, the effects and sounds, and the debug keys, each played
/// from the start's commands (GameRun) and judged by what the game shows or prints.
/// </summary>
public class IntroDemoTests
{
	// From the start of the demo: a tap on the building, whose countdown ends in the attack warning; its battle.
	static readonly string ToDemoBattle = GameRun.Steps("wait 70", "tap ResBase", "wait 46",
		"click FlashGUI_QuickMenuHandler/main/battle");

	// The demo's battle, its tactics skipped ("start anyway"): the super-cannon's first charge.
	static readonly string ToDemoFight = GameRun.Steps(ToDemoBattle, "wait 15", "click BattleGUI/log/startAnyway", "wait 10");

	// The numbers in the first "(a, b, c)" after marker in text.
	static float[] Numbers(string text, string marker)
	{
		int at = text.IndexOf(marker);
		Assert.True(at >= 0, "no " + marker);
		int open = text.IndexOf('(', at + marker.Length);
		string inner = text.Substring(open + 1, text.IndexOf(')', open) - open - 1);
		string[] parts = inner.Split(',');
		float[] values = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			values[i] = float.Parse(parts[i].Trim(), System.Globalization.CultureInfo.InvariantCulture);
		}
		return values;
	}

	// The main camera's distance from the orbit centre (the Mothership at the origin) on a screen.
	static float CameraDistance(string screen)
	{
		return Distance(Numbers(screen, "camera: Main Camera at"), new float[3]);
	}

	static float Distance(float[] p, float[] from)
	{
		return (float)System.Math.Sqrt((p[0] - from[0]) * (p[0] - from[0]) + (p[1] - from[1]) * (p[1] - from[1]) + (p[2] - from[2]) * (p[2] - from[2]));
	}

	static float Fov(string screen)
	{
		int at = screen.IndexOf("camera: Main Camera at");
		string line = screen.Substring(at, screen.IndexOf('\n', at) - at);
		return float.Parse(line.Substring(line.IndexOf(" fov ") + 5).Trim(), System.Globalization.CultureInfo.InvariantCulture);
	}

	// The lines "object NAME ..." printed by `show NAME`, in order.
	static List<string> Objects(string output, string name)
	{
		List<string> lines = new List<string>();
		foreach (string line in output.Replace("\r", "").Split('\n'))
		{
			if (line.StartsWith("object " + name + " at "))
			{
				lines.Add(line);
			}
		}
		return lines;
	}

	// Shows each part, lets the time of wait pass and shows them again: the numbers after marker have changed on each.
	static void AssertEachChanges(string[] parts, string wait, string marker)
	{
		string[] shows = new string[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			shows[i] = "show " + parts[i];
		}
		string output = GameRun.Play(true, "wait 70", GameRun.Steps(shows), wait, GameRun.Steps(shows));
		foreach (string part in parts)
		{
			List<string> seen = Objects(output, part);
			Assert.Equal(2, seen.Count);
			Assert.NotEqual(Numbers(seen[0], marker), Numbers(seen[1], marker));
		}
	}

	[Fact]
	public void IntroCutsThroughItsCamerasThenTheAdapterLogoAndSoundsLeadToBase()
	{
		string output = GameRun.Play(true, "wait 2", "show", "wait 8", "show", "wait 35", "show",
			"wait 12", "show", "wait 20", "show");
		string[] screens = GameRun.Screens(output);
		Assert.Equal(5, screens.Length);
		Assert.Contains("scene: Intro", screens[0]);
		Assert.Contains("camera: cam9 ", screens[0]);
		Assert.Contains("camera: cam1 ", screens[1]);
		Assert.DoesNotContain("camera: cam9 ", screens[1]);
		Assert.Contains("camera: cam8 ", screens[2]);
		Assert.Contains("scene: Adapter", screens[3]);
		Assert.Contains("camera: CamForFlash ", screens[3]);
		Assert.Contains("logo 15/15", screens[3]);
		Assert.Contains("[audio] play intro_whoosh", output);
		Assert.Contains("[audio] play intro_logo", output);
		Assert.Contains("scene: Base", screens[4]);
	}

	[Fact]
	public void DemoHintsHideOnGesturesAndATapFliesToTheBuildingAndCountsDownToTheWarningAndBattle()
	{
		string output = GameRun.Play(false, "wait 70", "show", "drag 200 0", "show", "pinch 300", "show",
			"wait 3", "tap ResBase", "wait 3", "show", "show Container", "show ResBase", "pinch -100", "wait 1", "show Main Camera",
			"wait 44", "show",
			"click FlashGUI_QuickMenuHandler/main/battle", "wait 3", "show");
		string[] screens = GameRun.Screens(output);
		Assert.Equal(6, screens.Length);
		Assert.Contains("scene: Demo Kick", screens[0]);
		Assert.Contains("picture: swipe", screens[0]);
		Assert.Contains("picture: pinch", screens[0]);
		Assert.Contains("picture: tap", screens[0]);
		Assert.DoesNotContain("picture: swipe", screens[1]);
		Assert.Contains("picture: pinch", screens[1]);
		Assert.DoesNotContain("picture: pinch", screens[2]);
		Assert.Contains("picture: tap", screens[2]);
		Assert.DoesNotContain("picture: tap", screens[3]);
		Assert.Contains("timer: \"00:20\"", screens[3]);
		// The camera's orbit centre has flown onto the tapped building.
		string centre = output.Substring(output.IndexOf("object Container at ") + "object Container".Length);
		string building = output.Substring(output.IndexOf("object ResBase at ") + "object ResBase".Length);
		Assert.Equal(building.Substring(0, building.IndexOf(" rotation")), centre.Substring(0, centre.IndexOf(" rotation")));
		// A short pinch together takes the camera well back out from it.
		float[] at = Numbers(centre, " at");
		float[] before = Numbers(screens[3], "camera: Main Camera at");
		float[] after = Numbers(Objects(output, "Main Camera")[0], " at");
		Assert.True(Distance(after, at) > Distance(before, at) + 0.3f);
		Assert.Contains("main \"init\"", screens[4]);
		Assert.Contains("[audio] play alarm", output);
		Assert.Contains("scene: Battlefield", screens[5]);
	}

	[Fact]
	public void TutorialWalksItsStepsWithBlinkingButtonsAndFakeBuildsThenLoadsAdapter()
	{
		string output = GameRun.Play(true, "wait 70", "key K", "wait 3", "show",
			"click TutorialFlashController/LeftMenuFourButtons/button1", "wait 3",
			"click TutorialFlashController/RightMenuSixButtons/button1", "wait 4", "show",
			"click TutorialFlashController/RightMenu/buttonActiveGrade", "wait 3", "show worker", "wait 0.5", "show worker",
			"click TutorialFlashController/RightMenu/buttonFinish", "wait 5", "show",
			"click TutorialFlashController/LeftMenuFourButtons/button2", "wait 3",
			"click TutorialFlashController/RightMenuThreeButtons/button1", "wait 4",
			"click TutorialFlashController/RightMenu/buttonActiveGrade", "wait 3",
			"click TutorialFlashController/RightMenu/buttonFinish", "wait 5",
			"click TutorialFlashController/LeftMenuFourButtons/button4", "wait 3",
			"click TutorialFlashController/RightMenuThreeButtons/button1", "wait 4",
			"click TutorialFlashController/RightMenu/buttonActiveGrade", "wait 3",
			"click TutorialFlashController/RightMenu/buttonFinish", "wait 5", "show",
			"click QuickMenuForTutorial/BottomLeftQuickMenu/button2", "wait 3",
			"click TutorialFlashController/LeftMenuThreeButtons/button1", "wait 3",
			"click TutorialFlashController/RightMenuFiveButtons/button3", "wait 4",
			"click TutorialFlashController/RightMenu/buttonActiveGrade", "wait 3",
			"click TutorialFlashController/RightMenu/buttonFinish", "wait 3", "show", "wait 6", "show");
		string[] screens = GameRun.Screens(output);
		Assert.Equal(6, screens.Length);
		Assert.Contains("scene: Tutor", screens[0]);
		Assert.Contains("label: Resource buildings", screens[0]);
		Assert.Contains("LeftMenuFourButtons \"4end\" 10/10\n    button1 \"tutorialBlink\"", screens[0].Replace("\r", ""));
		Assert.Contains("resourceAmount: \"6666\"", screens[0]);
		Assert.Contains("label: Metall mine", screens[1]);
		Assert.Contains("NameTxt: \"Metal Mine\"", screens[1]);
		Assert.Contains("buttonActiveGrade \"tutorialBlink\"", screens[1]);
		// The camera has flown to the mine; the fake build's workers circle it.
		Assert.NotEqual(Numbers(screens[0], "camera: Main Camera at"), Numbers(screens[1], "camera: Main Camera at"));
		List<string> worker = Objects(output, "worker");
		Assert.Equal(2, worker.Count);
		Assert.NotEqual(worker[0].Substring(0, worker[0].IndexOf(" rotation")), worker[1].Substring(0, worker[1].IndexOf(" rotation")));
		Assert.Contains("label: Energy", screens[2]);
		Assert.Contains("label: Combustion Drive", screens[3]);
		Assert.Contains("button2 \"tutorialBlink\"", screens[3].Substring(screens[3].IndexOf("BottomLeftQuickMenu")));
		Assert.Contains("label: Congratulations", screens[4]);
		Assert.Contains("scene: Adapter", screens[5]);
	}

	[Fact]
	public void BaseCameraOrbitsOnDragAndZoomsOnWheelAndPinch()
	{
		string output = GameRun.Play(true, "wait 70", "show", "drag 200 0", "show", "wait 2", "wheel 1", "wait 1", "show",
			"wait 3", "pinch 400", "wait 1", "show", "pinch -100", "wait 1", "show");
		string[] screens = GameRun.Screens(output);
		Assert.Equal(5, screens.Length);
		// The drag turns the camera around the Mothership at the same distance.
		Assert.NotEqual(Numbers(screens[0], "camera: Main Camera at"), Numbers(screens[1], "camera: Main Camera at"));
		Assert.InRange(CameraDistance(screens[1]), CameraDistance(screens[0]) - 0.01f, CameraDistance(screens[0]) + 0.01f);
		// The wheel moves it out, with a wider view while it moves; spreading two fingers brings it in.
		Assert.True(CameraDistance(screens[2]) > CameraDistance(screens[1]) + 0.3f);
		Assert.True(Fov(screens[2]) > 60f);
		Assert.True(CameraDistance(screens[3]) < CameraDistance(screens[2]) - 0.3f);
		Assert.True(Fov(screens[3]) < 60f);
		// A short pinch together takes it well back out.
		Assert.True(CameraDistance(screens[4]) > CameraDistance(screens[3]) + 0.3f);
	}

	[Fact]
	public void BuildingPartsTurnAsFramesPass()
	{
		AssertEachChanges(new string[] { "MothershipRing", "ResBaseDrill", "EnergyBasePanels", "MothershipHarvester" },
			"wait 1", " rotation");
	}

	[Fact]
	public void TexturesScrollAsFramesPass()
	{
		AssertEachChanges(new string[] { "MothershipClouds", "ResBase2Runes", "EnergyBaseGlow", "ResearchLabField",
			"FabricLaser", "conus" }, "wait 0.1", " offset");
	}

	[Fact]
	public void HarvestersFlyFromTheMineToTheAsteroidsAndMineThemWithTheirBeam()
	{
		string output = GameRun.Play(true, "wait 70", "show Asteroid", "show Harvester(Clone)", "wait 5", "show Harvester(Clone)",
			"wait 40");
		Assert.Single(Objects(output, "Asteroid"));
		List<string> harvester = Objects(output, "Harvester(Clone)");
		Assert.Equal(2, harvester.Count);
		Assert.NotEqual(Numbers(harvester[0], " at"), Numbers(harvester[1], " at"));
		// Holding at an asteroid, it plays its beam's sound.
		Assert.Contains("[audio] play harvester_beam", output);
	}

	[Fact]
	public void BattlefieldPortalOpensOnKeyAndAWreckExplodes()
	{
		string output = GameRun.Play(false, ToDemoBattle, "wait 4", "show Portal", "show Wreck", "show WreckHulk", "key O",
			"show Portal", "wait 9", "show Wreck", "show WreckHulk");
		List<string> portal = Objects(output, "Portal");
		Assert.Equal(2, portal.Count);
		Assert.DoesNotContain("playing", portal[0]);
		Assert.Contains("playing \"open portal\"", portal[1]);
		List<string> wreck = Objects(output, "Wreck");
		Assert.Contains(" drawn", wreck[0]);
		Assert.Contains(" hidden", wreck[1]);
		Assert.Single(Objects(output, "WreckHulk"));
		Assert.Contains("no active object WreckHulk", output);
	}

	[Fact]
	public void EachSoundPlaysItsClip()
	{
		string output = GameRun.Play(true, "wait 70", "key Z", "wait 40");
		foreach (string clip in new string[] { "intro_whoosh", "intro_logo", "intro_loading", "openMenu", "alarm", "harvester_beam" })
		{
			Assert.Contains("[audio] play " + clip, output);
		}
		Assert.DoesNotContain("[audio] play (no clip)", output);
	}

	[Fact]
	public void DebugKeysAndButtonsDoWhatTheirCodeSays()
	{
		string output = GameRun.Play(true, "wait 70", "show", "show Mothership(Clone)", "key Z", "wait 1", "show",
			"show Mothership(Clone)", "show ResBase3(Clone)", "key K", "wait 2", "show");
		string[] screens = GameRun.Screens(output);
		Assert.Equal(3, screens.Length);
		Assert.Contains("button: BATTLE", screens[0]);
		Assert.Contains("button: Reset", screens[0]);
		// Z: the attack warning, and the Mothership's and the deuterium mine's test clips.
		Assert.Contains("main \"init\"", screens[1].Substring(screens[1].IndexOf("stage WarningFlashGUI:")));
		List<string> mothership = Objects(output, "Mothership(Clone)");
		Assert.DoesNotContain("MS_loopDisabled", mothership[0]);
		Assert.Contains("playing \"MS_loopDisabled\"", mothership[1]);
		Assert.Contains("playing \"RB_loop\"", Objects(output, "ResBase3(Clone)")[0]);
		// K: the tutorial.
		Assert.Contains("scene: Tutor", screens[2]);
	}

	[Fact]
	public void ADemoBattleWhoseDownloadFailsStartsNoFight()
	{
		// No server answers: the download's error is logged and no rounds are played.
		string output = GameRun.PlayWithoutServer(GameRun.FreePort(), false, ToDemoFight, "show");
		Assert.Contains("Connection refused", output);
		Assert.DoesNotContain("[audio] play laser", output);
		Assert.DoesNotContain("  Arrows ", GameRun.LastScreen(output));
	}

	[Fact]
	public void TheSuperCannonsChargeSlowsTimeUntilItFires()
	{
		string output = GameRun.Play(false, ToDemoFight, "show", "key R", "show BattlePlanet", "wait 1",
			"show BattlePlanet", "key H", "wait 1", "show BattlePlanet", "wait 1", "show BattlePlanet", "show");
		string[] screens = GameRun.Screens(output);
		Assert.Equal(2, screens.Length);
		// Charging: the aiming arrows are up and the planet (turning on the debug key R) hardly moves.
		Assert.Contains("  Arrows ", screens[0]);
		List<string> planet = Objects(output, "BattlePlanet");
		Assert.Equal(4, planet.Count);
		float slow = Numbers(planet[1], " rotation")[1] - Numbers(planet[0], " rotation")[1];
		// Fired (the debug key H): the blast sounds, the arrows go and time runs at its pace again.
		Assert.Contains("[audio] play boom", output);
		Assert.DoesNotContain("  Arrows ", screens[1]);
		float normal = Numbers(planet[3], " rotation")[1] - Numbers(planet[2], " rotation")[1];
		Assert.True(slow > 0f && normal > 20f * slow);
	}

	[Fact]
	public void DemoBattleReportLeadsBackToDemoKickWhoseLaterVisitsShowTheAboutTourAndItsLinks()
	{
		string output = GameRun.Play(false, ToDemoFight, "key H", "wait 7", "key H", "wait 7", "key H", "wait 7",
			"key H", "wait 7", "key H", "wait 90", "show", "click BattleGUI/report/btnClose", "wait 12", "show",
			"click FlashGUI_QuickMenuHandler/menu/button1", "wait 4", "show Container",
			"click FlashGUI_QuickMenuHandler/continue/website", "click FlashGUI_QuickMenuHandler/continue/facebook",
			"click FlashGUI_QuickMenuHandler/continue/post", "click FlashGUI_QuickMenuHandler/continue/kickStarter", "show",
			"click FlashGUI_QuickMenuHandler/continue/button1", "wait 5", "show Container", "show");
		string[] screens = GameRun.Screens(output);
		Assert.Equal(4, screens.Length);
		Assert.Contains("scene: Battlefield", screens[0]);
		Assert.Contains("report \"end\"", screens[0]);
		// Back in Demo Kick: the start menu plays by itself; its button flies the camera to the hologram.
		Assert.Contains("scene: Demo Kick", screens[1]);
		Assert.Contains("menu \"play\"", screens[1]);
		List<string> centre = Objects(output, "Container");
		Assert.Equal(2, centre.Count);
		Assert.Equal(new float[] { 0f, 1f, 0f }, Numbers(centre[0], " at"));
		// The about panel's links, KickStarter's from the server.
		Assert.Contains("continue \"contEnd\"", screens[2]);
		Assert.Contains("OpenURL http://game.example/", output);
		Assert.Contains("OpenURL http://social.example/page", output);
		Assert.Contains("[facebook] would post: ", output);
		Assert.Contains("post \"sharing\"", screens[2]);
		Assert.Contains("OpenURL http://crowdfunding.example/", output);
		// Continue: the camera returns to the Mothership and the start menu plays again.
		Assert.Equal(new float[] { 0f, 0f, 0f }, Numbers(centre[1], " at"));
		Assert.Contains("menu \"play\"", screens[3]);
	}

	[Fact]
	public void BattleCameraTurnsWithADragDuringTheFightAndSwingsBack()
	{
		string output = GameRun.Play(true, GameRun.ToBattle, "click BattleGUI/log/startAnyway", "wait 7",
			"tap EnemyFleet/Bomber1(Clone)", "wait 1", "show BattleCamPivot", "drag 150 80", "show BattleCamPivot", "wait 3",
			"show BattleCamPivot");
		List<string> pivot = Objects(output, "BattleCamPivot");
		Assert.Equal(3, pivot.Count);
		// After the fly-in the camera's parent turns slowly around the battle.
		Assert.Contains("playing \"rotateBattleCam\"", pivot[0]);
		float[] before = Numbers(pivot[0], " rotation");
		float[] dragged = Numbers(pivot[1], " rotation");
		float[] after = Numbers(pivot[2], " rotation");
		Assert.NotEqual(before, dragged);
		// Let go, it swings back towards where it was.
		System.Func<float, float> off = delegate (float a) { return System.Math.Min(System.Math.Abs(a), System.Math.Abs(360f - a)); };
		Assert.True(off(after[1]) < off(dragged[1]));
	}
}
