// Starts the game-server stand-in: dotnet run --project stubs/VideoServer -- [FOLDER] [PORT]
// (default: the www folder beside this file, port 8080); runs until Ctrl+C.
using System;
using System.IO;
using System.Threading;

public static class Program
{
	public static void Main(string[] args)
	{
		string folder = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "www");
		VideoServer server = new VideoServer(folder, args.Length > 1 ? int.Parse(args[1]) : 8080);
		server.Log = Console.Out;
		Console.WriteLine("serving " + Path.GetFullPath(folder) + " on http://127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
