// The start: dotnet run --project host [-- --data DIR] [--screen WxH] [--scene N] [script]
// Starts the first scene, then reads commands, one a line, from the script or standard input.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = null;
			string script = null;
			int scene = Game.IntroScene;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length)
				{
					data = args[++i];
				}
				else if (args[i] == "--screen" && i + 1 < args.Length)
				{
					string[] size = args[++i].Split('x');
					UnityEngine.Screen.width = int.Parse(size[0]);
					UnityEngine.Screen.height = int.Parse(size[1]);
				}
				else if (args[i] == "--scene" && i + 1 < args.Length)
				{
					scene = int.Parse(args[++i]);
				}
				else
				{
					script = Path.GetFullPath(args[i]);
				}
			}
			Game.Boot(data);
			Engine.LoadScene(scene);
			TextReader input = script == null ? Console.In : new StreamReader(script);
			string line;
			while ((line = input.ReadLine()) != null && Commands.Execute(line))
			{
			}
			Game.Quit();
			return 0;
		}
	}
}
