using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Save data kept as strings in memory; Save writes every key to PlayerPrefs, together with the
/// list of keys, which is read back on first use after a restart, and to the cloud copy.
/// </summary>
public static class SaveManager {

	const string keyList = "SaveManagerKeys";
	static Dictionary<string, string> prefs;

	public static Dictionary<string, string> playerPref {
		get {
			if (prefs == null) {
				prefs = new Dictionary<string, string>();
				// A machine without local saves starts from the cloud copy, which replaces the store.
				if (PlayerPrefs.GetString(keyList) == string.Empty) SteamCloudManager.LoadFromSteam();
				foreach (string key in PlayerPrefs.GetString(keyList).Split(',')) {
					if (key != string.Empty) prefs[key] = PlayerPrefs.GetString(key);
				}
			}
			return prefs;
		}
		set { prefs = value; }
	}

	public static bool HasKey(string key) {
		return playerPref.ContainsKey(key);
	}

	public static string GetString(string key) {
		string val;
		if (playerPref.TryGetValue(key, out val)) return val;
		return string.Empty;
	}

	public static void SetString(string key, string val) {
		playerPref[key] = val;
	}

	public static int GetInt(string key) {
		int val;
		int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out val);
		return val;
	}

	public static void SetInt(string key, int val) {
		SetString(key, val.ToString(CultureInfo.InvariantCulture));
	}

	public static float GetFloat(string key) {
		float val;
		float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out val);
		return val;
	}

	public static void SetFloat(string key, float val) {
		SetString(key, val.ToString(CultureInfo.InvariantCulture));
	}

	public static void Save() {
		foreach (KeyValuePair<string, string> kvp in playerPref) {
			PlayerPrefs.SetString(kvp.Key, kvp.Value);
		}
		PlayerPrefs.SetString(keyList, string.Join(",", playerPref.Keys));
		PlayerPrefs.Save();
		SteamCloudManager.SaveToSteam();
	}
}
