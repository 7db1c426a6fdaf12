// Stand-in for the game engine's input, screen, application, level loading and saved settings.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Space,
		J,
		S
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>The host sets the held keys and the touches; a key is "up" in the first frame after its release.</summary>
	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> lastHeld = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		private static readonly List<Touch> touches = new List<Touch>();

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) held.Add(key);
			else held.Remove(key);
		}

		public static void SetTouches(params Touch[] now)
		{
			touches.Clear();
			touches.AddRange(now);
		}

		internal static void BeginFrame()
		{
			released.Clear();
			foreach (KeyCode k in lastHeld)
			{
				if (!held.Contains(k)) released.Add(k);
			}
			lastHeld.Clear();
			lastHeld.UnionWith(held);
		}

		internal static void Clear()
		{
			held.Clear();
			lastHeld.Clear();
			released.Clear();
			touches.Clear();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>The host switches the network on and off.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Loads the level the host registered; it replaces the scene once activation is allowed.</summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			return new AsyncOperation { level = index, progress = EngineHost.levels.ContainsKey(index) ? 0.9f : 0f };
		}
	}

	public class AsyncOperation
	{
		internal int level = -1;
		private bool allow = true;
		public float progress { get; internal set; }

		public bool allowSceneActivation
		{
			get { return allow; }
			set
			{
				allow = value;
				if (value && progress >= 0.9f) EngineHost.RequestLevel(level);
			}
		}
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { progress = 1f };
		}
	}

	/// <summary>Saved settings, kept in memory for the process.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	/// <summary>Immediate-mode buttons: Button is true once for a label the host pressed.</summary>
	public static class GUI
	{
		private static readonly HashSet<string> pressed = new HashSet<string>();
		/// <summary>The text the last Box call showed.</summary>
		public static string boxText;

		public static void Press(string label) { pressed.Add(label); }
		internal static void Clear() { pressed.Clear(); }
		public static bool Button(Rect position, string text) { return pressed.Remove(text); }
		public static void Box(Rect position, string text) { boxText = text; }
	}
}
