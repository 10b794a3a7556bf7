// Stand-in for Unity's UnityEngine.Application (engine not available here): scene loading through the host's builders,
// platform facts of a desktop player, persistent data folder, log callbacks, Quit.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8,
		Android = 11, LinuxPlayer = 13, WP8Player = 21
	}

	public enum SystemLanguage
	{
		English = 10, German = 15, Unknown = 40
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static LogCallback _logCallback;
		static bool _reporting;
		static string _loadedLevelName = "";
		static int _loadedLevel = -1;

		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.IsNeutralCulture && c.Parent != c && !Equals(c.Parent, CultureInfo.InvariantCulture)) c = c.Parent;
				if (Equals(c, CultureInfo.InvariantCulture)) return SystemLanguage.English;
				SystemLanguage l;
				return Enum.TryParse(c.EnglishName.Split(' ')[0], out l) ? l : SystemLanguage.Unknown;
			}
		}
		// No network here unless the host says otherwise.
		public static NetworkReachability internetReachability { get; private set; }
		public static void SetInternetReachability(NetworkReachability reachability) { internetReachability = reachability; }
		public static int targetFrameRate { get; set; } = -1;

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "TordeRel", "BridgeConstructor");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { EngineHost.RequestQuit(); }

		// Scenes: the load takes effect at the end of the frame.
		public static string loadedLevelName { get { return _loadedLevelName; } }
		public static int loadedLevel { get { return _loadedLevel; } }
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name, null); }
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			return EngineHost.RequestLoad(levelName, op) ? op : null;
		}

		internal static void SetLoadedLevel(string name, int index) { _loadedLevelName = name; _loadedLevel = index; }

		// Log callbacks.
		public static void RegisterLogCallback(LogCallback handler) { _logCallback = handler; }
		public static event LogCallback logMessageReceived;

		internal static void Report(LogType type, string condition, string stackTrace)
		{
			Console.Out.WriteLine("[" + type + "] " + condition);
			if (type == LogType.Exception)
				foreach (string line in stackTrace.Split('\n'))
					if (line.Length > 0 && !line.Contains(" System.Reflection.") && !line.Contains("InvokeStub_")) Console.Out.WriteLine(line.TrimEnd());
			LogCallback callback = _logCallback, listeners = logMessageReceived;
			if (_reporting) return;
			_reporting = true;
			try
			{
				if (callback != null) callback(condition, stackTrace, type);
				if (listeners != null) listeners(condition, stackTrace, type);
			}
			catch (Exception e) { Console.Out.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message); }
			finally { _reporting = false; }
		}

		internal static void ResetState()
		{
			_loadedLevelName = "";
			_loadedLevel = -1;
			targetFrameRate = -1;
			internetReachability = NetworkReachability.NotReachable;
		}
	}
}
