// Stand-in for the PlayerPrefsX helper: bools and string arrays kept in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string key) { return PlayerPrefs.GetInt(key) == 1; }
	public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

	// Entries are kept one a line; a missing key reads as an empty array.
	public static string[] GetStringArray(string key)
	{
		string stored = PlayerPrefs.GetString(key);
		return stored == "" ? new string[0] : stored.Split('\n');
	}

	public static void SetStringArray(string key, string[] value) { PlayerPrefs.SetString(key, string.Join("\n", value)); }
}
