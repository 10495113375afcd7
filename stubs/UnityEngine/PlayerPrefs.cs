// Stand-in for the Unity engine's scripting API (UnityEngine): PlayerPrefs, values by key kept in a file
// (EngineHost.PrefsPath) so that they survive a restart.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;

		// Read from the file on first use; one "key<TAB>value" line per key.
		static Dictionary<string, string> Data {
			get {
				if (data != null) return data;
				data = new Dictionary<string, string>();
				if (File.Exists(EngineHost.PrefsPath))
					foreach (string line in File.ReadAllLines(EngineHost.PrefsPath)) {
						string[] p = line.Split('\t');
						if (p.Length == 2) data[Unescape(p[0])] = Unescape(p[1]);
					}
				return data;
			}
		}
		internal static void Unload () { data = null; }

		public static void Save ()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in Data) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(EngineHost.PrefsPath)));
			File.WriteAllText(EngineHost.PrefsPath, sb.ToString());
		}

		static string Escape (string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape (string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static void SetString (string key, string value) { Data[key] = value; Save(); }
		public static string GetString (string key, string defaultValue = "") { string v; return Data.TryGetValue(key, out v) ? v : defaultValue; }
	}
}
