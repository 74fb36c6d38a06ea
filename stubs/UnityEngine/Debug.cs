// Stand-in for Unity's Debug: writes to the console and to the log callbacks; keeps the log for the host and tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		/// <summary>Every message logged since the last Engine.Reset (host and tests read it).</summary>
		public static readonly List<string> Messages = new List<string>();
		/// <summary>The errors and exceptions among them.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Whether messages are written to the console too (the host turns it on).</summary>
		public static bool Echo;

		// The host plays a release build of the player.
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Write(message, LogType.Log, ""); }
		public static void LogWarning(object message) { Write(message, LogType.Warning, ""); }
		public static void LogError(object message) { Write(message, LogType.Error, Environment.StackTrace); }
		public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace ?? ""); }

		static void Write(object message, LogType type, string stack)
		{
			string text = message == null ? "Null" : message.ToString();
			string line = (type == LogType.Log ? "" : type + ": ") + text;
			Messages.Add(line);
			if (type == LogType.Error || type == LogType.Exception) Errors.Add(line + (type == LogType.Exception ? "\n" + stack : ""));
			if (Echo) Console.WriteLine(line);
			foreach (Application.LogCallback cb in Application.logCallbacks.ToArray()) cb(text, stack, type);
		}
		internal static void Reset() { Messages.Clear(); Errors.Clear(); }
	}
}
