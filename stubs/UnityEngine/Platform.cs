// Stand-in for the Unity engine's services: Time, Input, Screen, Application, PlayerPrefs, WWW,
// Debug, the Android bridge. What the phone would do is handed to the host through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal const float frameTime = 1f / 60f;
		internal static bool inFixed;
		static float scaledDelta = frameTime;
		public static float time { get; private set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : scaledDelta; } }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float dt)
		{
			scaledDelta = dt;
			time += dt;
			// Real time grows by one fixed 1/60 s step per Advance, whatever the wall clock did,
			// unlike Unity's, which measures elapsed real time.
			realtimeSinceStartup += frameTime;
		}

		internal static void Reset()
		{
			time = 0;
			realtimeSinceStartup = 0;
			timeScale = 1;
			scaledDelta = frameTime;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static Touch? finger;
		static Vector2? fingerTarget;
		static bool fingerLift;
		static HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), keysUpNext = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static bool multiTouchEnabled { get; set; }

		public static int touchCount { get { return finger.HasValue ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index != 0 || !finger.HasValue) throw new ArgumentException("Index out of bounds.");
			return finger.Value;
		}
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		// The host's side: the first finger and keys, seen by the game in the next frame.
		public static void TouchAt(Vector2 position) { fingerTarget = position; }
		public static void TouchEnd() { fingerLift = true; }
		public static void KeyUp(KeyCode key) { keysUpNext.Add(key); }

		internal static void BeginFrame()
		{
			keysUp = keysUpNext;
			keysUpNext = new HashSet<KeyCode>();
			if (fingerTarget.HasValue)
			{
				Touch t = finger ?? new Touch { position = fingerTarget.Value, phase = TouchPhase.Began, tapCount = 1 };
				if (finger.HasValue)
				{
					t.deltaPosition = fingerTarget.Value - t.position;
					t.position = fingerTarget.Value;
					t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
				}
				finger = t;
				fingerTarget = null;
			}
			else if (fingerLift && finger.HasValue)
			{
				Touch t = finger.Value;
				t.phase = TouchPhase.Ended;
				t.deltaPosition = Vector2.zero;
				finger = t;
				fingerLift = false;
			}
			else if (finger.HasValue)
			{
				Touch t = finger.Value;
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				finger = t;
			}
			if (finger.HasValue) mousePosition = finger.Value.position;
		}

		internal static void EndFrame()
		{
			if (finger.HasValue && finger.Value.phase == TouchPhase.Ended) finger = null;
		}

		internal static void Reset()
		{
			finger = null;
			fingerTarget = null;
			fingerLift = false;
			keysUp.Clear();
			keysUpNext.Clear();
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size is a plain field that any code can set; in Unity, width and height are
		/// read-only and report the actual display.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
		public static void OpenURL(string url) { if (Engine.UrlOpened != null) Engine.UrlOpened(url); }
	}

	/// <summary>Kept in a file in persistentDataPath, written by Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (System.IO.File.Exists(File))
						foreach (string line in System.IO.File.ReadAllLines(File))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		internal static void Reset() { values = null; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; int i; return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		/// <summary>
		/// Values live only in memory until Save writes them; Unity also writes PlayerPrefs when
		/// the application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	/// <summary>Reads a local path or file URL at once.</summary>
	public class WWW
	{
		public byte[] bytes;
		public string error;
		public string url;

		/// <summary>
		/// The file is read at once and synchronously, and anything that is not a readable local
		/// path, such as an http URL, only sets error; Unity's WWW downloads over the network in
		/// the background.
		/// </summary>
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
			try { bytes = System.IO.File.ReadAllBytes(path); }
			catch (Exception e) { error = e.Message; }
		}

		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public enum LogType { Error, Log }

	public static class Debug
	{
		static void Emit(LogType type, object message)
		{
			if (Engine.Logged != null) Engine.Logged(type, message == null ? "Null" : message.ToString());
		}
		public static void Log(object message) { Emit(LogType.Log, message); }
		public static void LogError(object message) { Emit(LogType.Error, message); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	/// <summary>The Android bridge: every call on the current activity goes to the host.</summary>
	public class AndroidJavaObject
	{
		protected string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void Call(string methodName, params object[] args)
		{
			if (Engine.HostCall != null) Engine.HostCall(methodName, args);
		}
		/// <summary>
		/// Only AndroidJavaObject fields yield a value, a new object named class.field; any other
		/// type gives its default, where Unity reads the Java static field.
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
