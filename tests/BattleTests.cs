using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The attack warning, the battle and skip fighting, played from typed commands (the demo's battle and
/// its way back to Demo Kick: IntroDemoTests).
/// </summary>
public class BattleTests
{
	// Tactics: one's own cruisers (slot 8, two cells) take ability 0 and the enemy destroyers (slot 12) as target, then
	// "start anyway"; in each of the super-cannon's five charge windows a tap on the enemy; the report. An enemy heavy
	// fighter's cell is shown before the fight and once it is on.
	static readonly string Fight = GameRun.Steps(
		"tap PlayerFleet/Cruiser2(Clone)", "wait 1", "click BattleGUI/abilities/btn0", "tap EnemyFleet/Destroyer1(Clone)",
		"show", "show EnemyFleet/HeavyFighter2(Clone)/cell0",
		"click BattleGUI/log/startAnyway",
		"wait 7", "show EnemyFleet/HeavyFighter2(Clone)/cell0", "tap EnemyFleet/Bomber1(Clone)",
		"wait 7", "tap EnemyFleet/Bomber1(Clone)",
		"wait 7", "tap EnemyFleet/Bomber1(Clone)",
		"wait 7", "tap EnemyFleet/Bomber1(Clone)",
		"wait 7", "tap EnemyFleet/Bomber1(Clone)",
		"wait 2", "show",
		"click BattleGUI/report/btnClose", "wait 5", "show");

	[Fact]
	public void AttackWarningHidesTheBaseScreensAndBattleLoadsBattlefield()
	{
		string output = GameRun.Play(true, GameRun.ToWarning, "show",
			"click WarningFlashGUI/main/battle", "wait 1", "show");
		string warning = GameRun.Screens(output)[0];
		Assert.Contains("scene: Base", warning);
		Assert.Contains("main \"init\"", warning);
		Assert.Contains("    battle ", warning);
		Assert.Contains("    skip ", warning);
		Assert.DoesNotContain("stage FlashGUI:", warning);
		Assert.DoesNotContain("stage FlashGUI_QuickMenuHandler:", warning);
		Assert.DoesNotContain("stage FlashGUI_Map:", warning);
		Assert.Contains("scene: Battlefield", GameRun.LastScreen(output));
	}

	[Fact]
	public void BattleOfTheFullGamePlaysTheServersRoundsShowsTheReportAndGoesBackToAdapter()
	{
		string output = GameRun.Play(true, GameRun.ToBattle, Fight);
		string[] screens = GameRun.Screens(output);
		// The tactics screen, the request with the chosen target and ability, the five cannon shots, the report.
		string tactics = screens[0];
		Assert.Contains("scene: Battlefield", tactics);
		Assert.Contains("log \"endTactics\"", tactics);
		Assert.Equal("160", Amount(tactics, "enemy11"));
		Assert.Equal("600", Amount(tactics, "player8"));
		Assert.Contains("addAbility \"ability0\"", tactics);

		// targets (88 values: 22 targets, 22 attacker counts, 22 defender counts, 22 abilities)
		Match request = Regex.Match(output, "simulateFighting((/-?[0-9]+){88})\\s");
		Assert.True(request.Success, "no simulateFighting request");
		string[] values = request.Groups[1].Value.Substring(1).Split('/');
		Assert.Equal("12", values[8]);
		Assert.Equal("0", values[66 + 8]);
		Assert.Equal("2", values[66]);
		Assert.Contains("attack_press_x5", output);
		// The attacker's fighters fly their path once the fight is on.
		MatchCollection fighter = Regex.Matches(output, "object cell0 at (\\([^)]*\\))");
		Assert.Equal(2, fighter.Count);
		Assert.NotEqual(fighter[0].Groups[1].Value, fighter[1].Groups[1].Value);

		string report = screens[1];
		// The rounds' losses: the squads of the log stop on frame 19 plus the lost share in tenths.
		Assert.Matches("squad_enemy 2[0-9]/29", report);
		Assert.Contains("report \"end\"", report);
		Assert.Contains("result \"victory\"", report);
		Assert.NotEqual("0", Amount(report, "sk1"));
		Assert.NotEqual("0", Amount(report, "sl1"));
		// Both sides' lasers fire; the cruisers sent at the bombers instead kill fewer destroyers (sk7).
		Assert.Matches("play laser[12]", output);
		Assert.Matches("play laser[34]", output);
		string other = GameRun.Screens(GameRun.Play(true, GameRun.ToBattle, Fight.Replace("Destroyer1", "Bomber1")))[1];
		Assert.Contains("icons \"ship12\"", other.Substring(other.IndexOf("sk7")));
		Assert.NotEqual(Amount(report, "sk7"), Amount(other, "sk7"));
		Assert.Contains("scene: Adapter", GameRun.LastScreen(output));
	}

	[Fact]
	public void SkipFightingShowsTheServersReportOverTheBaseAndClosingBringsTheScreensBack()
	{
		// BATTLE pressed again while the warning shows: closing still brings the screens back.
		string output = GameRun.Play(true, GameRun.ToWarning, "gui BATTLE", "wait 1", "click WarningFlashGUI/main/skip", "wait 3", "show",
			"click WarningFlashGUI/report/btnClose", "wait 2", "show");
		string report = GameRun.Screens(output)[0];
		Assert.Contains("scene: Base", report);
		Assert.Contains("report \"end\"", report);
		Assert.Equal("120", Amount(report, "sk1"));
		Assert.Equal("150", Amount(report, "sl2"));
		Assert.Contains("result \"defeat\"", report);
		Assert.DoesNotContain("stage FlashGUI_QuickMenuHandler:", report);
		string back = GameRun.LastScreen(output);
		Assert.Contains("stage FlashGUI:", back);
		Assert.Contains("stage FlashGUI_QuickMenuHandler:", back);
		Assert.Contains("stage FlashGUI_Map:", back);
		Assert.Contains("report 1/", back);
	}

	/// <summary>
	/// The "amount" text of a named clip of a screen (its first amount line below the clip's line).
	/// </summary>
	static string Amount(string screen, string clip)
	{
		Match m = Regex.Match(screen, "\n( +)" + clip + " [^\n]*\n(\\1 +[^\n]*\n)*?\\1 +amount: \"([^\"]*)\"");
		Assert.True(m.Success, "no amount on " + clip);
		return m.Groups[3].Value;
	}
}
