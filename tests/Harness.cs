// Runs the program as the host does: a clean data folder, the scene builders, commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Run
{
	/// <summary>Boots on a new data folder holding the given saved prefs and loads a scene.</summary>
	public static void Start(int scene, Dictionary<string, int> prefs = null, string lang = "en_US.UTF-8")
	{
		string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		if (prefs != null)
		{
			File.WriteAllLines(Path.Combine(data, "playerprefs.txt"), prefs.Select(p => p.Key + "=" + p.Value));
		}
		Environment.SetEnvironmentVariable("LANG", lang);
		Engine.Out = null;
		Game.Boot(data);
		Engine.LoadScene(scene);
	}

	/// <summary>Runs host commands, one a line.</summary>
	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Commands.Execute(command);
		}
	}

	/// <summary>The printed lines since the given one, without their times.</summary>
	public static List<string> Lines(int from = 0)
	{
		return Engine.Lines.Skip(from).Select(l => l.Substring(l.IndexOf(']') + 2)).ToList();
	}

	public static bool Saw(string text, int from = 0)
	{
		return Lines(from).Any(l => l.Contains(text));
	}

	/// <summary>The lines that the screen command prints now.</summary>
	public static List<string> Screen()
	{
		int from = Engine.Lines.Count;
		Commands.Execute("screen");
		return Lines(from).Skip(1).ToList();
	}
}
