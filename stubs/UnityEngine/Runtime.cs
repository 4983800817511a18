// Stand-in for Unity's runtime services (Input, Time, Application, Screen, SystemInfo, Debug,
// PlayerPrefs). The host sets the input through the stand-in-only setters; key and button
// Down/Up are derived frame to frame.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift,
		Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_lastKeys = new HashSet<KeyCode>();
		private static readonly List<Touch> s_touches = new List<Touch>();
		private static string[] s_joysticks = new string[0];

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		public static bool anyKey
		{
			get { return s_keys.Count > 0; }
		}

		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key) && !s_lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_keys.Contains(key) && s_lastKeys.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static int touchCount
		{
			get { return s_touches.Count; }
		}

		public static Touch[] touches
		{
			get { return s_touches.ToArray(); }
		}

		public static Touch GetTouch(int index)
		{
			return s_touches[index];
		}

		public static string[] GetJoystickNames()
		{
			return (string[])s_joysticks.Clone();
		}

		// Stand-in only: what the host feeds in.

		public static void SetKey(KeyCode key, bool down)
		{
			if (down)
				s_keys.Add(key);
			else
				s_keys.Remove(key);
		}

		public static void SetMouseButton(int button, bool down)
		{
			SetKey(KeyCode.Mouse0 + button, down);
		}

		/// <summary>
		/// Puts a finger down at a pixel, or moves it there.
		/// </summary>
		public static void SetTouch(int fingerId, Vector2 position)
		{
			int index = s_touches.FindIndex(t => t.fingerId == fingerId);
			Touch touch = new Touch();
			touch.fingerId = fingerId;
			touch.position = position;
			touch.phase = index < 0 ? TouchPhase.Began : TouchPhase.Moved;
			if (index < 0)
				s_touches.Add(touch);
			else
				s_touches[index] = touch;
		}

		/// <summary>
		/// Lifts a finger: it is seen as Ended for one frame.
		/// </summary>
		public static void EndTouch(int fingerId)
		{
			int index = s_touches.FindIndex(t => t.fingerId == fingerId);
			if (index < 0)
				return;
			Touch touch = s_touches[index];
			touch.phase = TouchPhase.Ended;
			s_touches[index] = touch;
		}

		public static void SetJoystickNames(params string[] names)
		{
			s_joysticks = names;
		}

		internal static void EndFrame()
		{
			s_lastKeys.Clear();
			s_lastKeys.UnionWith(s_keys);
			s_touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < s_touches.Count; i++)
			{
				Touch touch = s_touches[i];
				touch.phase = TouchPhase.Stationary;
				s_touches[i] = touch;
			}
		}

		internal static void Clear()
		{
			s_keys.Clear();
			s_lastKeys.Clear();
			s_touches.Clear();
			s_joysticks = new string[0];
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public static class Time
	{
		private static float s_timeScale = 1f;
		private static double s_time;
		private static double s_realtime;

		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }

		public static float time
		{
			get { return (float)s_time; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_realtime; }
		}

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value; }
		}

		internal static void BeginFrame(float seconds)
		{
			frameCount++;
			// deltaTime is not capped here, so a 2-second frame at timeScale 1 adds the full 2
			// seconds to Time.time. Unity limits each step to Time.maximumDeltaTime.
			deltaTime = seconds * s_timeScale;
			s_time += deltaTime;
			s_realtime += seconds;
		}

		internal static void Reset()
		{
			s_timeScale = 1f;
			s_time = 0;
			s_realtime = 0;
			frameCount = 0;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2,
	}

	public static class Application
	{
		static Application()
		{
			// Platform and reachability start as fixed values that the host may overwrite. Unity
			// reports the device it runs on and makes platform read-only.
			platform = RuntimePlatform.Android;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			loadedLevelName = string.Empty;
		}

		public static RuntimePlatform platform { get; set; }
		public static NetworkReachability internetReachability { get; set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Loads the level at the end of the frame: what DontDestroyOnLoad did not keep is
		/// destroyed. Levels are not written, so a loaded level is empty until the host fills it.
		/// </summary>
		public static void LoadLevel(string name)
		{
			PlayerLoop.LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			// The URL is only written to the console; Unity opens it.
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		static Screen()
		{
			width = 800;
			height = 480;
		}

		public static int width { get; set; }
		public static int height { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// Only the two sizes are stored and fullscreen is ignored. Unity applies the mode to
			// the real display.
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				// The identifier is derived from the host's machine name, so it stays the same
				// across runs on that machine.
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}

		public static string deviceModel
		{
			// This is a fixed string; Unity reports the real device model.
			get { return "Stand-in device"; }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// The context object is ignored. In the Editor, Unity uses it to point at that object.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }

		public static void LogException(Exception exception)
		{
			LogError(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void SetFloat(string key, float value) { s_values[key] = value; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void DeleteAll()
		{
			s_values.Clear();
		}
	}
}
