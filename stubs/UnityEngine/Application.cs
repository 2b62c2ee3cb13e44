// Stand-in for the Unity engine's Application, Time, PlayerPrefs and Debug; the host steps the loop through Application.Step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13 }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel;
		public static int targetFrameRate = -1;
		// stand-in: the folder for saved data, set by the host.
		public static string persistentDataPath = System.IO.Path.GetTempPath();
		// stand-in: the host's scene hook. A level load calls it with the level's name, to create that level's objects.
		public static Action<string> onLoadLevel;
		// stand-in: true once Application.Quit has run.
		public static bool hasQuit;
		// stand-in: the platform the game runs on, this machine's unless the host sets another.
		public static RuntimePlatform platform = ThisMachine();

		static RuntimePlatform ThisMachine()
		{
			if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
			return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		}

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void Quit()
		{
			Engine.Broadcast("OnApplicationQuit");
			hasQuit = true;
		}

		// stand-in: runs frames of the loop, each dt seconds long before timeScale.
		public static void Step(int frames = 1, float dt = 1f / 60f)
		{
			for (int i = 0; i < frames; i++) Engine.Frame(dt);
		}

		// stand-in: clears every object, setting and input, for a new run.
		public static void Reset()
		{
			Engine.Reset();
			PhysicsWorld.Reset();
			GuiMouse.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Debug.errors.Clear();
			Social.reportedProgress.Clear();
			Social.reportedScores.Clear();
			Network.peerType = NetworkPeerType.Disconnected;
			loadedLevelName = "";
			loadedLevel = 0;
			hasQuit = false;
			onLoadLevel = null;
			platform = ThisMachine();
			Screen.width = 1280;
			Screen.height = 720;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { timeScale = 1; time = deltaTime = unscaledDeltaTime = 0; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return store.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return store.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return store.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value; }
		public static void DeleteAll() { store.Clear(); }
	}

	public static class Debug
	{
		// stand-in: every error and exception logged, for the host to read.
		public static readonly List<string> errors = new List<string>();
		public static void Log(object message) { }
		public static void LogError(object message) { errors.Add(message == null ? "Null" : message.ToString()); }
		public static void LogException(Exception exception) { errors.Add(exception.ToString()); }
	}
}
