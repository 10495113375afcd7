// Stand-in for the managed Steam client wrapper (ManagedSteam) and its Unity entry point
// (Steamworks): one local user with a fixed SteamID, stats, achievements and leaderboards kept in
// memory, cloud files kept in a folder. Each request is answered through its callback event at the
// end of the call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ManagedSteam;
using ManagedSteam.CallbackStructures;
using ManagedSteam.SteamTypes;

public static class Steamworks
{
	// Present, as while the Steam client runs.
	public static Steam SteamInterface = new Steam();
}

namespace ManagedSteam
{
	public class Steam
	{
		public uint AppID = 100000;
		public SteamUser User = new SteamUser();
		public SteamStats Stats;
		public SteamCloud Cloud = new SteamCloud();

		public Steam ()
		{
			Stats = new SteamStats(this);
		}
	}

	public class SteamUser
	{
		public SteamID GetSteamID ()
		{
			return new SteamID(76561197960265729UL);
		}
	}

	public class SteamCloud
	{
		// Relative paths are taken from the current directory.
		public string Folder = "SteamCloud";

		public bool Write (string name, byte[] data)
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllBytes(Path.Combine(Folder, name), data);
			return true;
		}

		// Fills data from the file's start; returns the bytes read (0 when there is no file).
		public int Read (string name, byte[] data)
		{
			string file = Path.Combine(Folder, name);
			if (!File.Exists(file)) return 0;
			byte[] stored = File.ReadAllBytes(file);
			int count = Math.Min(stored.Length, data.Length);
			Array.Copy(stored, data, count);
			return count;
		}
	}

	// A leaderboard as kept by the server; lower scores rank first (the game's boards are times).
	public class SteamLeaderboard
	{
		public string Name;
		public List<SteamLeaderboardRow> Rows = new List<SteamLeaderboardRow>();
	}

	public class SteamLeaderboardRow
	{
		public SteamID User;
		public int Score;
	}

	public class SteamStats
	{
		readonly Steam steam;
		// The local copy, and what StoreStats sent to the server.
		public Dictionary<string, int> StatValues = new Dictionary<string, int>();
		public HashSet<string> Achievements = new HashSet<string>();
		public Dictionary<string, int> StoredStats = new Dictionary<string, int>();
		public HashSet<string> StoredAchievements = new HashSet<string>();
		public Dictionary<string, int> AchievementProgress = new Dictionary<string, int>();
		public Dictionary<string, SteamLeaderboard> Leaderboards = new Dictionary<string, SteamLeaderboard>();

		public event Action<UserStatsReceived> UserStatsReceived;
		public event Action<UserStatsStored> UserStatsStored;
		public event Action<LeaderboardFindResult, bool> LeaderboardFindResult;
		public event Action<LeaderboardScoresDownloaded, bool> LeaderboardScoresDownloaded;

		public SteamStats (Steam steam)
		{
			this.steam = steam;
		}

		public bool SetAchievement (string name)
		{
			Achievements.Add(name);
			return true;
		}

		public bool IndicateAchievementProgress (string name, int current, int max)
		{
			AchievementProgress[name] = current;
			return true;
		}

		// A stat never set reads 0.
		public bool GetStat (string name, out int value)
		{
			StatValues.TryGetValue(name, out value);
			return true;
		}

		public bool SetStat (string name, int value)
		{
			StatValues[name] = value;
			return true;
		}

		public bool RequestCurrentStats ()
		{
			if (UserStatsReceived != null)
				UserStatsReceived(new UserStatsReceived { GameID = steam.AppID, Result = Result.OK });
			return true;
		}

		public bool StoreStats ()
		{
			StoredStats = new Dictionary<string, int>(StatValues);
			StoredAchievements = new HashSet<string>(Achievements);
			if (UserStatsStored != null)
				UserStatsStored(new UserStatsStored { GameID = steam.AppID, Result = Result.OK });
			return true;
		}

		// The server's boards exist from the start; a board first looked up here starts empty.
		public void FindLeaderboard (string name)
		{
			SteamLeaderboard board;
			if (!Leaderboards.TryGetValue(name, out board)) {
				board = new SteamLeaderboard { Name = name };
				Leaderboards[name] = board;
			}
			if (LeaderboardFindResult != null)
				LeaderboardFindResult(new LeaderboardFindResult { Leaderboard = new LeaderboardHandle { Board = board } }, false);
		}

		// KeepBest, the only method the game uses: a worse score leaves the stored one.
		public void UploadLeaderboardScore (LeaderboardHandle handle, LeaderboardUploadScoreMethod method, int score, int[] details)
		{
			SteamLeaderboard board = handle.Board;
			SteamID user = steam.User.GetSteamID();
			SteamLeaderboardRow row = board.Rows.Find(r => r.User == user);
			if (row == null) {
				board.Rows.Add(new SteamLeaderboardRow { User = user, Score = score });
			} else if (score < row.Score) {
				row.Score = score;
			}
		}

		// Global request: the rows whose rank (1 = best) lies between start and end.
		public void DownloadLeaderboardEntries (LeaderboardHandle handle, LeaderboardDataRequest request, int start, int end)
		{
			SteamLeaderboard board = handle.Board;
			// Stable sort: equal scores keep the order they were posted in.
			List<SteamLeaderboardRow> sorted = board.Rows.OrderBy(r => r.Score).ToList();
			List<LeaderboardEntry> entries = new List<LeaderboardEntry>();
			for (int i = 0; i < sorted.Count; i++) {
				int rank = i + 1;
				if (rank < start || rank > end) continue;
				entries.Add(new LeaderboardEntry { User = sorted[i].User, Rank = rank, score = sorted[i].Score });
			}
			LeaderboardScoresDownloaded result = new LeaderboardScoresDownloaded {
				Leaderboard = handle,
				Entries = new LeaderboardEntries { Rows = entries.ToArray() },
				EntryCount = entries.Count
			};
			if (LeaderboardScoresDownloaded != null)
				LeaderboardScoresDownloaded(result, false);
		}

		// Rows carry no details.
		public bool GetDownloadedLeaderboardEntry (LeaderboardEntries entries, int index, out LeaderboardEntry entry, int[] details)
		{
			if (entries.Rows == null || index < 0 || index >= entries.Rows.Length) {
				entry = new LeaderboardEntry();
				return false;
			}
			entry = entries.Rows[index];
			return true;
		}
	}
}

namespace ManagedSteam.SteamTypes
{
	public enum Result { OK = 1 }

	public enum LeaderboardUploadScoreMethod { KeepBest = 1 }

	public enum LeaderboardDataRequest { Global }

	public struct SteamID
	{
		public ulong ID;

		public SteamID (ulong id)
		{
			ID = id;
		}

		public static bool operator == (SteamID a, SteamID b) { return a.ID == b.ID; }
		public static bool operator != (SteamID a, SteamID b) { return a.ID != b.ID; }
		public override bool Equals (object o) { return o is SteamID && ((SteamID)o).ID == ID; }
		public override int GetHashCode () { return ID.GetHashCode(); }
		public override string ToString () { return ID.ToString(); }
	}

	public struct LeaderboardHandle
	{
		public SteamLeaderboard Board;
	}

	// A downloaded set of rows, read through GetDownloadedLeaderboardEntry.
	public struct LeaderboardEntries
	{
		public LeaderboardEntry[] Rows;
	}
}

namespace ManagedSteam.CallbackStructures
{
	public struct UserStatsReceived
	{
		public ulong GameID;
		public Result Result;
	}

	public struct UserStatsStored
	{
		public ulong GameID;
		public Result Result;
	}

	public struct LeaderboardFindResult
	{
		public LeaderboardHandle Leaderboard;
	}

	public struct LeaderboardScoresDownloaded
	{
		public LeaderboardHandle Leaderboard;
		public LeaderboardEntries Entries;
		public int EntryCount;
	}
}
