// The start: the console program. Settings (an option wins over the environment variable):
//   --full            or GAME_FULL=1          the full game (UniverseSystemInfo.Demo = false); by default the shipped demo runs
//   --server URL      or GAME_SERVER=URL      the game server's base address, default http://127.0.0.1:5080/economic/
//                                             (the server stand-in: dotnet run --project stubs/Server -- 5080)
// Commands come on standard input, one a line (see Play): click, tap, drag, wheel, pinch, key, gui, wait, pause, show, quit.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		bool full = Environment.GetEnvironmentVariable("GAME_FULL") == "1";
		string server = Environment.GetEnvironmentVariable("GAME_SERVER");
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--full")
			{
				full = true;
			}
			else if (args[i] == "--server" && i + 1 < args.Length)
			{
				server = args[++i];
			}
			else
			{
				Console.Error.WriteLine("usage: Play [--full] [--server URL]");
				return 2;
			}
		}
		Play.Start(full, server);
		Play.Run(Console.In, Console.Out);
		return 0;
	}
}
