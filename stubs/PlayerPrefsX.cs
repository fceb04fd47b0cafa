// Stand-in for the PlayerPrefsX plugin: int arrays kept in PlayerPrefs as one comma-separated
// string under the key itself, so PlayerPrefs.HasKey sees them.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray) => PlayerPrefs.SetString(key, string.Join(",", intArray));

	public static int[] GetIntArray(string key) =>
		PlayerPrefs.GetString(key).Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
}
