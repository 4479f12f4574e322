// Engine stand-in: the frame loop with simulated time, the lifecycle calls, coroutines, Invoke,
// Instantiate and Destroy, and scene loading through builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		internal static int BuildingPrefab;
		private static bool loadingScene;
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly List<Object> toDestroy = new List<Object>();
		private static readonly Dictionary<int, KeyValuePair<string, Action>> builders = new Dictionary<int, KeyValuePair<string, Action>>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		private static int pendingScene = -1;
		private static float fixedAccumulator;

		/// <summary>Tags defined in the project settings.</summary>
		public static readonly HashSet<string> Tags = new HashSet<string> { "Untagged" };
		/// <summary>Every printed line, for tests to read.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static TextWriter Out = Console.Out;
		public static bool QuitRequested;
		/// <summary>Changes whenever a scene object or a component is added or removed.</summary>
		internal static int Version;
		public static int ActiveScene = -1;

		private class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public Action action;
			public float due;
		}

		/// <summary>For stand-ins: runs an action after the given simulated seconds.</summary>
		public static void After(float seconds, Action action)
		{
			invocations.Add(new Invocation { action = action, due = Time.time + seconds });
		}

		/// <summary>Prints one line with the simulated time.</summary>
		public static void Print(string kind, string text)
		{
			string line = string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0,7:0.00}] {1}: {2}", Time.unscaledTime, kind, text);
			Lines.Add(line);
			if (Out != null)
			{
				Out.WriteLine(line);
			}
		}

		/// <summary>Builds a prefab: objects made inside belong to no scene and never wake.</summary>
		public static GameObject Prefab(string name, Action<GameObject> fill)
		{
			BuildingPrefab++;
			try
			{
				GameObject prefab = new GameObject(name);
				fill(prefab);
				return prefab;
			}
			finally
			{
				BuildingPrefab--;
			}
		}

		public static void RegisterScene(int index, string name, Action build)
		{
			builders[index] = new KeyValuePair<string, Action>(name, build);
		}

		internal static void RequestScene(int index)
		{
			pendingScene = index;
		}

		internal static int SceneIndex(string name)
		{
			foreach (var pair in builders)
			{
				if (pair.Value.Key == name)
				{
					return pair.Key;
				}
			}
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			return -1;
		}

		/// <summary>Clears every object and timer, as a new run of the program would.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			objects.Clear();
			Version++;
			coroutines.Clear();
			invocations.Clear();
			toDestroy.Clear();
			Lines.Clear();
			pendingScene = -1;
			ActiveScene = -1;
			fixedAccumulator = 0;
			QuitRequested = false;
			Time.Reset();
			Input.Clear();
		}

		/// <summary>Loads a scene at once: what the end of a frame does when one was asked for.</summary>
		public static void LoadScene(int index)
		{
			pendingScene = -1;
			foreach (GameObject go in objects.ToList())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keep)
				{
					DestroyNow(go);
				}
			}
			coroutines.RemoveAll(c => c.owner.destroyed);
			invocations.RemoveAll(i => i.owner != null && i.owner.destroyed);
			ActiveScene = index;
			// With no builder for the index, the current scene's objects are already destroyed and
			// ActiveScene changed before this line is printed, unlike Unity, which logs an error
			// for an index missing from the build settings and leaves the loaded scene as it was.
			if (!builders.ContainsKey(index))
			{
				Print("scene", "scene " + index + " has no builder");
				return;
			}
			Print("scene", "load " + index + " " + builders[index].Key);
			int first = objects.Count;
			loadingScene = true;
			try
			{
				builders[index].Value();
			}
			finally
			{
				loadingScene = false;
			}
			foreach (GameObject go in objects.Skip(first).ToList())
			{
				if (go.transform.parent == null && go.activeInHierarchy)
				{
					Activated(go);
				}
			}
		}

		internal static void Register(GameObject go)
		{
			if (!go.isPrefab)
			{
				objects.Add(go);
				Version++;
			}
		}

		internal static bool Loading
		{
			get { return loadingScene; }
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(o => !o.destroyed).ToList();
		}

		private static IEnumerable<Behaviour> LiveBehaviours()
		{
			foreach (GameObject go in objects.ToList())
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components.ToList())
				{
					if (c is Behaviour b && b.enabled && !b.destroyed && b.awoken && go.activeInHierarchy)
					{
						yield return b;
					}
				}
			}
		}

		/// <summary>Runs one frame of 1/60 s: Start, fixed steps, Update, timers, destroys, scene change.</summary>
		public static void Step()
		{
			Time.BeginFrame(FrameTime);
			foreach (Behaviour b in LiveBehaviours())
			{
				StartIfNeeded(b);
			}
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (Behaviour b in LiveBehaviours())
				{
					if (b.started)
					{
						Call(b, "FixedUpdate", null);
					}
				}
				Physics2D.Step();
				Time.deltaTime = frameDelta;
			}
			foreach (Behaviour b in LiveBehaviours())
			{
				StartIfNeeded(b);
				// Each frame calls only FixedUpdate and Update; LateUpdate, which Unity calls on
				// every enabled script after all Updates, is never called here.
				Call(b, "Update", null);
			}
			RunInvocations();
			RunCoroutines();
			FlushDestroyed();
			Input.Clear();
			if (pendingScene >= 0)
			{
				LoadScene(pendingScene);
			}
		}

		/// <summary>Runs frames for the given simulated seconds, or until the program quits.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++)
			{
				Step();
			}
		}

		private static void StartIfNeeded(Behaviour b)
		{
			if (!b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
			{
				b.started = true;
				Call(b, "Start", null);
			}
		}

		internal static void Awake(Component c)
		{
			if (loadingScene || c.awoken || c.gameObject.isPrefab)
			{
				return;
			}
			c.awoken = true;
			Call(c, "Awake", null);
			if (c is Behaviour b && b.enabled)
			{
				Call(c, "OnEnable", null);
			}
		}

		/// <summary>An object became active: its scripts wake if they never did, and enable.</summary>
		internal static void Activated(GameObject go)
		{
			if (go.isPrefab || loadingScene)
			{
				return;
			}
			foreach (Component c in go.components.ToList())
			{
				if (!c.awoken)
				{
					Awake(c);
				}
				else if (c is Behaviour b && b.enabled)
				{
					Call(c, "OnEnable", null);
				}
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				if (child.gameObject.activeSelf)
				{
					Activated(child.gameObject);
				}
			}
		}

		/// <summary>An object became inactive: its coroutines stop, as in the engine.</summary>
		internal static void Deactivated(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				// OnDisable reaches every awoken script, disabled ones too, and the children below
				// are visited whatever their own active state, unlike Unity, which sends OnDisable
				// only to enabled scripts that were active.
				if (c.awoken && c is Behaviour)
				{
					Call(c, "OnDisable", null);
				}
			}
			coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);
			foreach (Transform child in go.transform.children.ToList())
			{
				Deactivated(child.gameObject);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = (type, name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			}
			methods[key] = found;
			return found;
		}

		/// <summary>
		/// Calls a method by name, with the value when it takes one argument; an exception in it is
		/// logged and stops only that call. Returns whether the method exists.
		/// </summary>
		internal static bool Call(object target, string name, object value)
		{
			MethodInfo method = FindMethod(target.GetType(), name);
			if (method == null)
			{
				return false;
			}
			object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			return true;
		}

		internal static void LogException(Exception e)
		{
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + where);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		private static void Advance(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					coroutines.Remove(co);
					return;
				}
			}
			catch (Exception e)
			{
				LogException(e);
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			co.frame = Time.frameCount;
			object current = co.routine.Current;
			if (current is WaitForSeconds wait)
			{
				co.resumeAt = Time.time + wait.seconds;
			}
			else if (current is IEnumerator nested)
			{
				co.waitingOn = StartCoroutine(co.owner, nested);
			}
		}

		private static bool Ready(Coroutine co)
		{
			if (co.frame >= Time.frameCount)
			{
				return false;
			}
			object current = co.waitingOn ?? co.routine.Current;
			if (current is WaitForSeconds)
			{
				return Time.time >= co.resumeAt - 1e-5f;
			}
			if (current is WWW www)
			{
				// A WWW is waited on here at once and the coroutine goes on in the next frame,
				// unlike Unity, which resumes it only in a frame after the download has finished.
				www.Wait();
				return true;
			}
			if (current is Coroutine other)
			{
				return other.done;
			}
			// Any other yielded value, whatever its type, resumes the routine on the next frame,
			// unlike Unity, where WaitForEndOfFrame resumes later in the same frame.
			return true;
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || !coroutines.Contains(co))
				{
					continue;
				}
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(co);
					continue;
				}
				if (Ready(co))
				{
					co.waitingOn = null;
					Advance(co);
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invocations.Add(new Invocation { owner = owner, method = method, due = Time.time + delay });
		}

		private static void RunInvocations()
		{
			foreach (Invocation call in invocations.Where(i => Time.time >= i.due - 1e-5f).OrderBy(i => i.due).ToList())
			{
				invocations.Remove(call);
				if (call.action != null)
				{
					try
					{
						call.action();
					}
					catch (Exception e)
					{
						LogException(e);
					}
				}
				else if (!call.owner.destroyed)
				{
					if (!Call(call.owner, call.method, null))
					{
						Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
					}
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !obj.destroyed && !toDestroy.Contains(obj))
			{
				toDestroy.Add(obj);
			}
		}

		private static void FlushDestroyed()
		{
			while (toDestroy.Count > 0)
			{
				Object obj = toDestroy[0];
				toDestroy.RemoveAt(0);
				if (obj is GameObject go)
				{
					DestroyNow(go);
				}
				else if (obj is Component c && !c.destroyed)
				{
					if (c.awoken)
					{
						Call(c, "OnDestroy", null);
					}
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					Version++;
				}
				else
				{
					obj.destroyed = true;
				}
			}
		}

		private static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				DestroyNow(child.gameObject);
			}
			foreach (Component c in go.components.ToList())
			{
				// Only OnDestroy is called, with no OnDisable first, unlike Unity, which calls
				// OnDisable on each enabled script of an active object before OnDestroy.
				if (c.awoken)
				{
					Call(c, "OnDestroy", null);
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			if (go.transform.parent != null)
			{
				go.transform.parent.children.Remove(go.transform);
			}
			objects.Remove(go);
			Version++;
		}

		/// <summary>
		/// Instantiate: copies the whole hierarchy into the scene with every field, points references
		/// that lead inside the original at the copies, then wakes the copies.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position = null)
		{
			GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			int saved = BuildingPrefab;
			BuildingPrefab = 0;
			GameObject root;
			try
			{
				root = CloneTree(source, null, map, copies);
			}
			finally
			{
				BuildingPrefab = saved;
			}
			root.name = source.name + "(Clone)";
			foreach (Component copy in copies)
			{
				for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						field.SetValue(copy, Remap(field.GetValue(copy), map));
					}
				}
				copy.AfterClone(map);
			}
			if (position.HasValue)
			{
				root.transform.position = position.Value;
			}
			if (root.activeInHierarchy)
			{
				Activated(root);
			}
			return (Object)map[original];
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> copies)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			copy.layer = source.layer;
			copy.tag = source.tag;
			if (!source.activeSelf)
			{
				copy.SetActive(false);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				copy.transform.SetParent(parent, false);
			}
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1))
			{
				// MemberwiseClone copies every field, private and non-serialized ones included,
				// unlike Unity's Instantiate, which copies serialized fields only and leaves the
				// rest at their initial values.
				Component clone = (Component)memberwise.Invoke(c, null);
				clone.started = false;
				clone.awoken = false;
				clone.destroyed = false;
				copy.AddComponentQuietly(clone);
				map[c] = clone;
				copies.Add(clone);
			}
			foreach (Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, copy.transform, map, copies);
			}
			return copy;
		}

		private static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			object mapped;
			if (map.TryGetValue(value, out mapped))
			{
				return mapped;
			}
			if (value is Array array && !array.GetType().GetElementType().IsValueType)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			// Any other reference, such as a value-type array, a dictionary or an instance of a
			// plain class, ends up shared by original and copy, unlike Unity, which copies
			// serialized arrays and serializable class fields into new instances.
			return value;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float resumeAt;
		internal object waitingOn;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}
}
