using UnityEngine;
using System.Collections.Generic;

public static class SteamCloudManager {
	/// <summary>
	/// Replaces the in-memory prefs with "key=value," pairs read from a 4 KB cloud file, when the
	/// read returns data. Values are unescaped. Entries that do not have exactly one '=' are skipped.
	/// </summary>
	public static void LoadFromSteam() {
		if(Steamworks.SteamInterface == null) {
			return;
		}
		
		byte[] data = new byte[4096];
		if(Steamworks.SteamInterface.Cloud.Read("SteamCloud", data) > 0) {
			SaveManager.SetInt("debug", 0);
			SaveManager.playerPref = new Dictionary<string, string>();
		}
		// The unused bytes of the buffer stay zero and decode as trailing characters in the last
		// entry.
		string[] split = ByteArrayToString(data).Split(new char[]{','});
		foreach(string pref in split) {
			string[] prefData = pref.Split(new char[]{'='});
			if(prefData.Length != 2) { 
				continue;
			}
			SaveManager.SetString(prefData[0], System.Uri.UnescapeDataString(prefData[1]));
		}
		
		RemindSteamOfAchievementProgress();
	}
	
	public static void SaveToSteam() {
		if(Steamworks.SteamInterface == null) {
			return;
		}
		
		SteamStatsManager.UpdateStat("FAILED_PAUSES", SaveManager.GetInt("FailedPause"), false);
		SteamStatsManager.UpdateStat("STEPS_TAKEN", SaveManager.GetInt("StepsTaken"), false);
		RemindSteamOfAchievementProgress();
			
		string playerprefsData = string.Empty;
		foreach(KeyValuePair<string, string> kvp in SaveManager.playerPref) {
			// Values are escaped, so their commas and '=' signs do not split the entries.
			playerprefsData += kvp.Key + "=" + System.Uri.EscapeDataString(kvp.Value) + ",";
		}
		// String.Remove returns a new string, so this discarded result leaves the trailing comma
		// in place.
		if(playerprefsData.Length > 0) {
			playerprefsData.Remove(playerprefsData.Length - 1);
		}
		
		// The text is encoded as ASCII, so non-ASCII characters in keys are written as '?'.
		Debug.Log("SteamCloud Write " + playerprefsData + " Result: " + Steamworks.SteamInterface.Cloud.Write("SteamCloud", StringToByteArray(playerprefsData)));
	}
	
	private static void RemindSteamOfAchievementProgress() {
		int userGuard = 0;
		foreach(string s in UnityEngine.PlayerPrefs.GetString("Achievements").Split(new char[] { ',' })) {
			// After 51 entries the saved achievement list is cleared and reminding stops.
			if(userGuard > 50) {
				UnityEngine.PlayerPrefs.SetString("Achievements", string.Empty);
				return;
			}
			if(DebugScript.DebugConsole != null && Debug.isDebugBuild) {
				Debug.Log("Reminding Steam of achievement: " + s);
			}
			if(s != null && s != string.Empty) {
				SteamStatsManager.SetAchievement(s, false);
			}
			userGuard++;
		}
	}

	private static byte[] StringToByteArray(string str) {
		return System.Text.Encoding.ASCII.GetBytes(str);
	}

	private static string ByteArrayToString(byte[] data) {
		return System.Text.Encoding.UTF8.GetString(data);
	}
}
