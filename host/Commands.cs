// The command reader: each command runs frames or reads the scene, and prints what it asks for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using iGUI;
using UnityEngine;

namespace Host
{
	public static class Commands
	{
		private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

		/// <summary>Runs one command line; returns false on quit.</summary>
		public static bool Execute(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				return true;
			}
			Engine.Print(">", line.Trim());
			switch (words[0])
			{
				case "wait":
					Engine.Run(Number(words, 1, 0));
					break;
				case "click":
					Click(words.Length > 1 ? words[1] : "");
					break;
				case "tap":
					Press(Engine.FrameTime, Point(words, 1));
					break;
				case "hold":
					Press(Number(words, 1, Engine.FrameTime), Point(words, 2));
					break;
				case "key":
					KeyCode key;
					if (Enum.TryParse(words.Length > 1 ? words[1] : "", out key))
					{
						Input.PressKey(key);
						Engine.Step();
					}
					else
					{
						Engine.Print("host", "no key " + (words.Length > 1 ? words[1] : ""));
					}
					break;
				case "screen":
					Screen();
					break;
				case "objects":
					Objects(words.Length > 1 ? words[1] : null);
					break;
				case "prefs":
					foreach (var pair in PlayerPrefs.All)
					{
						Engine.Print("pref", pair.Key + "=" + pair.Value);
					}
					break;
				case "quit":
					return false;
				default:
					Engine.Print("host", "unknown command " + words[0]);
					break;
			}
			return !Engine.QuitRequested;
		}

		private static float Number(string[] words, int index, float fallback)
		{
			return words.Length > index ? float.Parse(words[index], Invariant) : fallback;
		}

		private static Vector2 Point(string[] words, int index)
		{
			if (words.Length > index + 1)
			{
				return new Vector2(Number(words, index, 0), Number(words, index + 1, 0));
			}
			return new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
		}

		/// <summary>Presses the mouse at a point: down in the first frame, held until the time ends.</summary>
		private static void Press(float seconds, Vector2 point)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
			for (int i = 0; i < frames && !Engine.QuitRequested; i++)
			{
				Input.SetMouse(i == 0, true, point);
				Engine.Step();
			}
		}

		/// <summary>The iGUI elements of the scene whose name, or path of names, ends with the given one.</summary>
		public static List<iGUIElement> Find(string path)
		{
			List<iGUIElement> found = new List<iGUIElement>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				iGUIElement element = go.GetComponent<iGUIElement>();
				if (element != null && ("/" + Path(go)).EndsWith("/" + path))
				{
					found.Add(element);
				}
			}
			return found;
		}

		private static string Path(GameObject go)
		{
			return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
		}

		public static bool Click(string path)
		{
			List<iGUIElement> found = Find(path);
			List<iGUIElement> shown = found.Where(e => e.isShown).ToList();
			if (shown.Count == 1)
			{
				return shown[0].Click();
			}
			Engine.Print("host", found.Count == 0 ? "no element " + path : shown.Count == 0 ? path + " is not shown" : path + " is not unique");
			return false;
		}

		private static void Screen()
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				iGUIElement element = go.GetComponent<iGUIElement>();
				if (element != null && element.isShown && !(element is iGUIRoot))
				{
					string text = "";
					if (element is iGUILabel label)
					{
						text = Describe(label.label);
					}
					else if (element is iGUIButton button)
					{
						text = Describe(button.label);
					}
					else if (element is iGUIImage image)
					{
						text = image.image == null ? "" : "[" + image.image.name + "]";
					}
					Engine.Print("screen", Path(go) + " " + text);
				}
				TextMesh mesh = go.GetComponent<TextMesh>();
				if (mesh != null && go.activeInHierarchy)
				{
					Engine.Print("screen", "text " + go.name + " \"" + mesh.text + "\"");
				}
			}
			PlayerController player = PlayerController.getInstance();
			if (player)
			{
				Engine.Print("screen", "player at " + player.transform.position + " " + player.FSM.CurrentState.GetType().Name + " money " + PlayerRunStatus.GetMoneyAmount());
			}
			if (LevelLoader.CurrentInstance)
			{
				Engine.Print("screen", "level " + LevelLoader.CurrentInstance.LevelLoaded);
			}
		}

		private static string Describe(GUIContent content)
		{
			string text = string.IsNullOrEmpty(content.text) ? "" : "\"" + content.text.Replace("\n", " ") + "\"";
			return content.image == null ? text : text + " [" + content.image.name + "]";
		}

		private static void Objects(string filter)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || go.GetComponent<iGUIElement>() != null || (filter != null && !go.name.Contains(filter)))
				{
					continue;
				}
				string components = string.Join(",", go.GetComponents<Component>().Skip(1).Select(c => c.GetType().Name));
				Engine.Print("object", Path(go) + " at " + go.transform.position + " layer " + LayerMask.LayerToName(go.layer) + " [" + components + "]");
			}
		}
	}
}
