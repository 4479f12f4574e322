// Engine stand-in: time, input, screen, application, saved preferences, resources, WWW, the
// device (movies, vibration), logging, inspector attributes and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Time advances only through BeginFrame, Input holds the host's commands for one frame until
	/// Clear, and saved ints live in a text file under persistentDataPath.
	/// </summary>
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float unscaledTime;
		public static float unscaledDeltaTime;
		public static int frameCount;

		internal static void BeginFrame(float frame)
		{
			frameCount++;
			unscaledDeltaTime = frame;
			unscaledTime += frame;
			deltaTime = frame * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = 0;
			time = 0;
			timeScale = 1;
			unscaledTime = 0;
			frameCount = 0;
		}
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Mouse0
	}

	/// <summary>Input as the host's commands set it for the coming frame.</summary>
	public static class Input
	{
		private static bool mouseDown;
		private static bool mouseHeld;
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition;

		/// <summary>Host: presses the mouse at a screen point; down only in the first frame.</summary>
		public static void SetMouse(bool down, bool held, Vector2 point)
		{
			mouseDown = down;
			mouseHeld = held;
			mousePosition = point;
		}

		/// <summary>Host: a key pressed in the coming frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		internal static void Clear()
		{
			mouseDown = false;
			mouseHeld = false;
			keysDown.Clear();
		}

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 is ever reported, unlike Unity, which also reports buttons 1 and 2.
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && (mouseHeld || mouseDown);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool anyKeyDown
		{
			get { return mouseDown || keysDown.Count > 0; }
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes, unlike Unity, which reports the real window.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		WindowsEditor,
		Android,
		IPhonePlayer
	}

	public enum SystemLanguage
	{
		English,
		Portuguese
	}

	public static class Application
	{
		private static string root;
		private static string persistent;

		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>The project folder: the nearest folder up from the program that holds Assets.</summary>
		public static string ProjectRoot
		{
			get
			{
				if (root == null)
				{
					string dir = AppContext.BaseDirectory;
					while (dir != null && !Directory.Exists(Path.Combine(dir, "Assets")))
					{
						dir = Path.GetDirectoryName(dir.TrimEnd('/'));
					}
					root = dir ?? Directory.GetCurrentDirectory();
				}
				return root;
			}
		}

		public static string dataPath
		{
			get { return ProjectRoot.TrimEnd('/') + "/Assets"; }
		}

		public static string streamingAssetsPath
		{
			get { return dataPath + "/StreamingAssets"; }
		}

		/// <summary>From the host's option, else PERSISTENT_DATA_PATH, else a folder in the home.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (persistent == null)
				{
					persistent = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(persistent))
					{
						persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-game");
					}
					Directory.CreateDirectory(persistent);
				}
				return persistent;
			}
			set
			{
				persistent = Path.GetFullPath(value);
				Directory.CreateDirectory(persistent);
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only a LANG starting with pt gives Portuguese and anything else gives English,
				// unlike Unity, which reports the system's language from its full list.
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("pt") ? SystemLanguage.Portuguese : SystemLanguage.English;
			}
		}

		public static void Quit()
		{
			Engine.Print("app", "quit");
			Engine.QuitRequested = true;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			// Hands the name to LoadScene and returns an operation without isDone or progress,
			// unlike Unity's AsyncOperation.
			SceneManagement.SceneManager.LoadScene(name);
			return new AsyncOperation();
		}
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	/// <summary>Saved ints, kept in a file under the persistent data folder.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> values;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		/// <summary>Reads the saved file, as the engine does when the program starts.</summary>
		public static void Load()
		{
			values = new Dictionary<string, int>();
			if (File.Exists(FilePath))
			{
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0)
					{
						values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
					}
				}
			}
		}

		private static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					Load();
				}
				return values;
			}
		}

		public static IEnumerable<KeyValuePair<string, int>> All
		{
			get { return Values.OrderBy(p => p.Key, StringComparer.Ordinal); }
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, All.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Resources.Load: a .png under Assets/Resources gives a Texture2D, a .txt a TextAsset.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			// Only .png and .txt files are found, unlike Unity, which also loads other asset types
			// and reads text such as .json or .bytes as a TextAsset.
			string file = Application.dataPath + "/Resources/" + path;
			if (File.Exists(file + ".png"))
			{
				return Texture2D.FromPng(File.ReadAllBytes(file + ".png"), Path.GetFileName(path));
			}
			if (File.Exists(file + ".txt"))
			{
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	/// <summary>
	/// A download: http(s) for real (http_proxy is honoured), file:// or a plain path from disk.
	/// A coroutine that yields it resumes once it is done.
	/// </summary>
	public class WWW : YieldInstruction
	{
		private static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		private readonly Task task;

		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("http://") || url.StartsWith("https://"))
			{
				task = Fetch(url);
			}
			else
			{
				string path = url.StartsWith("file://") ? url.Substring(7) : url;
				try
				{
					bytes = File.ReadAllBytes(path);
				}
				catch (Exception e)
				{
					error = "Couldn't open file " + path + ": " + e.Message;
					bytes = new byte[0];
				}
			}
		}

		/// <summary>Sends later downloads through this proxy, as http_proxy does from the start.</summary>
		public static void SetProxy(string proxy)
		{
			client = new HttpClient(new HttpClientHandler { Proxy = new System.Net.WebProxy(proxy) }) { Timeout = TimeSpan.FromSeconds(20) };
		}

		private async Task Fetch(string address)
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(address).ConfigureAwait(false);
				bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode)
				{
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				bytes = new byte[0];
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		/// <summary>Blocks until the download ends, so simulated time does not run ahead of it.</summary>
		internal void Wait()
		{
			if (task != null)
			{
				task.Wait();
			}
		}

		public bool isDone
		{
			get { return task == null || task.IsCompleted; }
		}

		/// <summary>Waits for the end; reading the data after an error logs the error, as the engine does.</summary>
		private void Read()
		{
			Wait();
			if (error != null)
			{
				Debug.LogError("You are trying to load data from a www stream which had the following error when downloading. " + error);
			}
		}

		public string text
		{
			get
			{
				Read();
				return System.Text.Encoding.UTF8.GetString(bytes);
			}
		}

		public Texture2D texture
		{
			get
			{
				Read();
				return Texture2D.FromPng(bytes, Path.GetFileNameWithoutExtension(url));
			}
		}

		public static string EscapeURL(string s)
		{
			return System.Web.HttpUtility.UrlEncode(s);
		}
	}

	public enum FullScreenMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden
	}

	public enum FullScreenMovieScalingMode
	{
		None,
		AspectFit,
		AspectFill,
		Fill
	}

	/// <summary>The device: a movie is printed and counts as played to its end.</summary>
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			// Nothing plays; the path is printed and true is returned at once, unlike Unity, which
			// plays the movie on the device.
			Engine.Print("movie", path);
			return true;
		}

		public static void Vibrate()
		{
			Engine.Print("device", "vibrate");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("log", message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Engine.Print("warning", message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Engine.Print("error", message == null ? "Null" : message.ToString());
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is not kept, unlike Unity's RequireComponent, whose fields hold it and which
		/// makes AddComponent add that component too.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.RequestScene(sceneBuildIndex);
		}

		public static void LoadScene(string sceneName)
		{
			// An unknown name is skipped silently, unlike Unity, which logs an error that the
			// scene can't be loaded.
			int index = Engine.SceneIndex(sceneName);
			if (index >= 0)
			{
				Engine.RequestScene(index);
			}
		}
	}
}
