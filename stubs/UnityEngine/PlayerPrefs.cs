// Stand-in for the Unity engine's PlayerPrefs: int and string keys kept in the file PlayerPrefs.txt
// in the working directory, written on every change, so progress survives a restart.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> loaded;

		/// <summary>Read from the file on first use.</summary>
		static Dictionary<string, string> keys => loaded ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		static void Save() => File.WriteAllLines(file, keys.Select(k => k.Key + "\t" + k.Value));

		public static bool HasKey(string key) => keys.ContainsKey(key);
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static int GetInt(string key, int defaultValue = 0) => keys.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
		public static void SetString(string key, string value) { keys[key] = value; Save(); }
		public static string GetString(string key) => keys.TryGetValue(key, out var v) ? v : "";
		public static void DeleteAll() { keys.Clear(); Save(); }
	}
}
