// Stand-in for the game server: the console start, `dotnet run --project stubs/Server -- <port>`.
using System;
using System.Net;

namespace StandInServer
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			int port;
			if (args.Length < 1 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: Server <port>");
				return 2;
			}
			HttpListener listener = GameServer.Start(port, null);
			Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/ (any base path). Enter or Ctrl+C stops it.");
			Console.CancelKeyPress += delegate { GameServer.Stop(listener); };
			// Without a console (run in the background) ReadLine returns null at once, so wait then.
			if (Console.ReadLine() == null)
			{
				while (listener.IsListening)
				{
					System.Threading.Thread.Sleep(500);
				}
			}
			GameServer.Stop(listener);
			return 0;
		}
	}
}
