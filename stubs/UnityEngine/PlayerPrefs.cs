// Stand-in for Unity's PlayerPrefs: values kept in a plain key/value file under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				values = new Dictionary<string, string>();
				loadedFrom = FilePath;
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int i = line.IndexOf('\t');
						if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1).Replace("\\n", "\n");
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		/// <summary>
		/// Each set or delete writes the whole file at once here, while Unity keeps changes in
		/// memory until Save is called or the application quits.
		/// </summary>
		public static void SetString(string key, string v) { Values[key] = v ?? ""; Save(); }
		public static string GetString(string key, string def) { string s; return Values.TryGetValue(key, out s) ? s : def; }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Values) lines.Add(p.Key + "\t" + p.Value.Replace("\n", "\\n"));
			File.WriteAllLines(FilePath, lines);
		}
		internal static void Reset() { values = null; loadedFrom = null; }
	}
}
