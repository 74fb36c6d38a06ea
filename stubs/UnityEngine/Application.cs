// Stand-in for Unity's Application: scene loads (recorded; scenes are not written), Quit, data paths
// (set by the host and tests), the log callback and OpenURL (logged).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static string persistent;
		internal static readonly List<LogCallback> logCallbacks = new List<LogCallback>();

		/// <summary>The scenes of the build in order (for LoadLevel(int) and loadedLevel); the host may set it.</summary>
		public static List<string> levels = new List<string>();

		public static string persistentDataPath
		{
			get { return persistent ?? Path.Combine(Directory.GetCurrentDirectory(), "persistent"); }
			set { persistent = value; }
		}
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get { return levels.IndexOf(loadedLevelName); } }
		public static bool isLoadingLevel { get; private set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string name) { isLoadingLevel = true; Engine.RequestLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { isLoadingLevel = true; return Engine.RequestLevel(name); }
		internal static void SetLoadedLevel(string name) { loadedLevelName = name; isLoadingLevel = false; }

		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void RegisterLogCallback(LogCallback handler)
		{
			logCallbacks.Clear();
			if (handler != null) logCallbacks.Add(handler);
		}
		internal static void Reset() { loadedLevelName = ""; isLoadingLevel = false; logCallbacks.Clear(); }
	}
}
