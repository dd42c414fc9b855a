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
	public static string Play(bool full, params string[] commands)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener server = GameServer.Start(port, null);
		try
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
		finally
		{
			GameServer.Stop(server);
		}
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
}
