using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using StandInServer;

/// <summary>
/// Runs the start as the README does: the server stand-in on a free port of 127.0.0.1, then the game
/// (play/) in its own process, reading the given commands on standard input. Returns what it printed.
/// </summary>
public static class GameRun
{
	// From the base: the fleet menu, then fleet 1's Edit fleet.
	public static readonly string EditFleetOne = Steps("click FlashGUI_QuickMenuHandler/main/btn3", "wait 2",
		"click FlashGUI_QuickMenuHandler/main/bar1/buttonActiveGrade", "wait 2");

	// From the base: fleet 1 gets 15 of the 20 light fighters; its Send opens the map, where the planet's Attack
	// sends it; then the fleet menu again.
	public static readonly string SendFleetOne = Steps(EditFleetOne,
		"click FlashGUI_QuickMenuHandler/main/scroll0", "drag 0 50",
		"click FlashGUI_QuickMenuHandler/main/bar1/buttonActiveGrade", "wait 2",
		"click FlashGUI_QuickMenuHandler/main/bar1/Send", "wait 3", "tap Map3D/GoloPref/planet", "drag 46 -27", "wait 1",
		"click FlashGUI_Map/map_button", "wait 3", "click FlashGUI_QuickMenuHandler/main/btn3", "wait 3");

	// From the start of the full game: the base, then the attack warning of its BATTLE button.
	public static readonly string ToWarning = Steps("wait 70", "gui BATTLE", "wait 1");

	// From the start of the full game: the attack warning's battle, to its tactics screen.
	public static readonly string ToBattle = Steps(ToWarning, "click WarningFlashGUI/main/battle", "wait 12");

	public static string Play(bool full, params string[] commands)
	{
		int port = FreePort();
		HttpListener server = GameServer.Start(port, null);
		try
		{
			return PlayWithoutServer(port, full, commands);
		}
		finally
		{
			GameServer.Stop(server);
		}
	}

	/// <summary>
	/// A free port of 127.0.0.1: Play starts the server stand-in on it; a run left without a server gets refused there.
	/// </summary>
	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>
	/// The game alone, pointed at the given port of 127.0.0.1.
	/// </summary>
	public static string PlayWithoutServer(int port, bool full, params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet");
		start.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, "Play.dll"));
		start.ArgumentList.Add("--server");
		start.ArgumentList.Add("http://127.0.0.1:" + port + "/economic/");
		if (full)
		{
			start.ArgumentList.Add("--full");
		}
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		start.RedirectStandardError = true;
		using (Process game = Process.Start(start))
		{
			game.StandardInput.WriteLine(string.Join("\n", commands));
			game.StandardInput.WriteLine("quit");
			game.StandardInput.Close();
			System.Threading.Tasks.Task<string> errors = game.StandardError.ReadToEndAsync();
			string output = game.StandardOutput.ReadToEnd();
			game.WaitForExit();
			return output + errors.Result;
		}
	}

	/// <summary>
	/// One command made of several, in order: Play writes each on its own line.
	/// </summary>
	public static string Steps(params string[] commands)
	{
		return string.Join("\n", commands);
	}

	/// <summary>
	/// The text printed by the last `show` of a run.
	/// </summary>
	public static string LastScreen(string output)
	{
		int at = output.LastIndexOf("scene: ");
		return at < 0 ? string.Empty : output.Substring(at);
	}

	/// <summary>
	/// The text printed by each `show` of a run, in order (each up to the next one, or to the end).
	/// </summary>
	public static string[] Screens(string output)
	{
		string[] parts = System.Text.RegularExpressions.Regex.Split(output, "(?=scene: )");
		string[] screens = new string[parts.Length - 1];
		System.Array.Copy(parts, 1, screens, 0, screens.Length);
		return screens;
	}

	/// <summary>
	/// The text of a resource of the resources panel on a screen ("Metall", "Crystall", "Deuteriumm", "energy", "Credit").
	/// </summary>
	public static string Resource(string screen, string name)
	{
		System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(screen,
			"\\n    " + name + "[^\\n]*\\n\\s*(resourceAmount|btnText): \"([^\"]*)\"");
		return m.Success ? m.Groups[2].Value : null;
	}
}
