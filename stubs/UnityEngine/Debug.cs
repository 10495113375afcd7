// Stand-in for the Unity engine's scripting API (UnityEngine): Debug, the log, written to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		static string Text (object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log (object message) { Console.Out.WriteLine(Text(message)); }
		public static void LogWarning (object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
		public static void LogError (object message) { Console.Out.WriteLine("Error: " + Text(message)); }
	}
}
