// The console player: `dotnet run --project player [--server [port]]`. Opens Boot, then runs the commands
// typed on standard input, one a line, and quits at the end of its input or when the game quits.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Engine.onLog = line => Console.WriteLine("[log] " + line);

		StubServer server = null;
		if (args.Length > 0 && args[0] == "--server")
		{
			int port = args.Length > 1 ? int.Parse(args[1]) : 8089;
			server = StubServer.Start(Path.Combine(Engine.projectPath, "stubs", "server", "files"), port);
			Environment.SetEnvironmentVariable("PUMPKIN_SERVER", server.Url);
			Console.WriteLine("[server] " + server.Url);
		}

		Player.Open(Levels.Boot);
		string line;
		while (!Player.Stopped && (line = Console.ReadLine()) != null)
		{
			try
			{
				Console.Write(Player.Run(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + line + ": " + e.Message);
			}
		}

		if (server != null)
		{
			server.Stop();
		}
	}
}
