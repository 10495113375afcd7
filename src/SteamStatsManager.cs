/*
 * Connects the game to Steam's stats, achievements and leaderboards through the ManagedSteam
 * interface. Every public method first calls Init, which stops the call when Steam is absent or
 * the debug console is enabled outside the editor, and subscribes the four Stats callbacks the
 * first time it succeeds. Stat updates are queued until the first UserStatsReceived with an OK
 * result sets ready, and are then replayed. Leaderboard updates run one at a time: each goes
 * FindLeaderboard, then upload, then a global entry download whose results can unlock
 * achievements, and later updates wait in a queue guarded by busy. Unlocked achievement IDs are
 * also kept in a comma-separated SaveManager string.
 */
using UnityEngine;
using System;
using ManagedSteam;
using ManagedSteam.CallbackStructures;
using ManagedSteam.SteamTypes;
using System.Collections.Generic;

public static class SteamStatsManager
{
		#region achievements
		/// <summary>
		/// The achievement is set on Steam on every call, but its ID is added to the saved list
		/// only when no entry matches it. For example, a saved ",A" splits into "" and "A"; the
		/// empty piece is skipped, "A" matches, and nothing is appended. Only when display is true
		/// are progress 1 of 1 shown and the stats stored.
		/// </summary>
		public static void SetAchievement (string ID, bool display = true)
		{
				if (!Init ())
						return;
				Steamworks.SteamInterface.Stats.SetAchievement (ID);
				bool isNew = true;
				foreach (string achievement in SaveManager.GetString("Achievements").Split (',')) {
					if (achievement != null && achievement != string.Empty && achievement == ID) {
						isNew = false;
						break;
					}
				}
				if (isNew)
					SaveManager.SetString ("Achievements", SaveManager.GetString ("Achievements") + "," + ID);
				if (display) {
						Steamworks.SteamInterface.Stats.IndicateAchievementProgress (ID, 1, 1);
						Steamworks.SteamInterface.Stats.StoreStats ();
				}
		}
		#endregion
		
		#region stats
		/// <summary>
		/// These hold the single leaderboard request that is in flight, because LeaderBoardFound
		/// gets only the lookup result and must read the score and name from here.
		/// </summary>
		static int score;
		static string leaderboard;
		
		/// <summary>
		/// Until the first UserStatsReceived arrives, calls are queued and a stats request is sent.
		/// Replayed entries keep their increment flag.
		/// </summary>
		public static void UpdateStat (string stat, int val, bool increment = true)
		{
				if (!Init ()) {
					return;
				}
				
				// The three lists stay parallel: one index holds the name, value and flag of one
				// call.
				if (!ready) {
						if (statvals == null) {
							statvals = new List<int> ();
						}
				
						if (stats == null) {
							stats = new List<string> ();
						}
				
						if (increments == null) {
							increments = new List<bool> ();
						}
				
						statvals.Add (val);
						stats.Add (stat);
						increments.Add (increment);
						// Each queued call sends its own request. The first UserStatsReceived
						// callback that reports OK replays every queued entry.
						GetUserStats ();
						return;
				}
				
				// Worked case: current 10 and val 3 gives 13 when incrementing; with increment
				// false current is zeroed, so the stat becomes 3.
				int current;
				if (!Steamworks.SteamInterface.Stats.GetStat (stat, out current)) {
						if (Debug.isDebugBuild)
								Debug.LogWarning ("Failed to read stat: " + stat);
						return;
				}
				
				if (!increment) {
					current = 0;
				}
				
				// No StoreStats call is made here, so the new value waits for a later store, such
				// as the one in SetAchievement.
				if (!Steamworks.SteamInterface.Stats.SetStat (stat, current + val)) {
						if (Debug.isDebugBuild)
								Debug.LogWarning ("Failed to save stat: " + stat + " to the server.");
				}
				
		}

		/// <summary>
		/// init stays true once the handlers are subscribed; busy is true while a FindLeaderboard
		/// lookup is pending; ready is set by the first OK stats callback and is not cleared
		/// anywhere in this class.
		/// </summary>
		static bool init;
		static bool busy;
		static bool ready;
        /// <summary>
        /// Pending leaderboard updates, kept parallel and taken from the front by LeaderBoardFound.
        /// </summary>
        static List<int> scores;
        static List<string> leaderboards;
		
		static List<int> statvals;
		static List<string> stats;
		static List<bool> increments;

		static Dictionary<string, int> hl;
		
		/// <summary>
		/// The result comes back through UserStatsReceived, not as a return value.
		/// </summary>
		public static void GetUserStats ()
		{
				if (!Init ())
						return;
				Steamworks.SteamInterface.Stats.RequestCurrentStats ();			
		}
		
		/// <summary>
		/// Turns a leaderboard key into the Steam leaderboard name that FindLeaderboard is given;
		/// any key not listed falls to the default name.
		/// </summary>
		public static string GetLeaderboardName (string leaderboard) {
			switch (leaderboard) {
				case ("IntroTime"): {
					return "Level 1 - Intro: Time";
				}
				case ("ForestTime"): {
					return ("Level 2 - Forest: Time");
				}
				case ("FactoryTime"): {
					return ("Level 3 - Facility: Time");
				}
				case ("FlashbackTime"): {
					return ("Level 4 - Flashback: Time");
				}
				case ("HomesteadTime"): {
					return ("Level 5 - Homestead: Time");
				}
				case ("MountainsTime"): {
					return ("Level 5 - Mountains: Time");
				}
				case ("GenesisTime"): {
					return ("Level 6 - Genesis: Time");
				}
				case ("IntroTimeEasy"): {
					return "Level 1 - Intro: Time (Easy)";
				}
				case ("ForestTimeEasy"): {
					return ("Level 2 - Forest: Time (Easy)");
				}
				case ("FactoryTimeEasy"): {
					return ("Level 3 - Facility: Time (Easy)");
				}
				case ("FlashbackTimeEasy"): {
					return ("Level 4 - Flashback: Time (Easy)");
				}
				case ("HomesteadTimeEasy"): {
					return ("Level 5 - Homestead: Time (Easy)");
				}
				case ("MountainsTimeEasy"): {
					return ("Level 5 - Mountains: Time (Easy)");
				}
				case ("GenesisTimeEasy"): {
					return ("Level 6 - Genesis: Time (Easy)");
				}
				case ("IntroTimeHard"): {
					return "Level 1 - Intro: Time (Hard)";
				}
				case ("ForestTimeHard"): {
					return ("Level 2 - Forest: Time (Hard)");
				}
				case ("FactoryTimeHard"): {
					return ("Level 3 - Facility: Time (Hard)");
				}
				case ("FlashbackTimeHard"): {
					return ("Level 4 - Flashback: Time (Hard)");
				}
				case ("HomesteadTimeHard"): {
					return ("Level 5 - Homestead: Time (Hard)");
				}
				case ("MountainsTimeHard"): {
					return ("Level 5 - Mountains: Time (Hard)");
				}
				case ("GenesisTimeHard"): {
					return ("Level 6 - Genesis: Time (Hard)");
				}
				case ("GameCompletedTime"): {
					return ("Game Completion: Time");
				}
				case ("GameCompletedTimeEasy"): {
					return ("Game Completion: Time (Easy)");
				}
				case ("GameCompletedTimeHard"): {
					return ("Game Completion: Time (Hard)");
				}
				default: {
					return "Failed Pauses";
				}
			}
		
			
		}

		/// <summary>
		/// LeaderBoardFound reads score and leaderboard from these statics, so while a lookup is
		/// pending (busy) later updates are queued. Queued entries keep the raw key, and the name is
		/// resolved when they are dequeued.
		/// </summary>
		public static void UpdateLeaderBoard (string pleaderboard, int pscore)
		{
				if (!Init ())
					return;
        
				// A second call made before LeaderBoardFound runs would overwrite score and
				// leaderboard, so it goes to the queue instead.
				if (!busy){
						busy = true;
						score = pscore;
						leaderboard = GetLeaderboardName(pleaderboard);
						Steamworks.SteamInterface.Stats.FindLeaderboard (leaderboard);
				}else {
					if (scores == null)
								scores = new List<int> ();
					
					if (leaderboards == null)
								leaderboards = new List<string> ();
					
                    scores.Add (pscore);
                    leaderboards.Add (pleaderboard);
                }
        
		}
		
		/// <summary>
		/// On failure busy is cleared, so the next UpdateLeaderBoard call starts a new lookup.
		/// </summary>
		private static void LeaderBoardFound (LeaderboardFindResult result, bool failure)
        {
            
                if (failure) {
                        if (Debug.isDebugBuild)
                                Debug.LogWarning ("Leaderboard: " + leaderboard + " could not be found.");                        
                        busy = false;
                        return;
                }

				// KeepBest leaves the stored score in place unless the new one is better. The
				// detail array holds one int per character of "Time".
				Steamworks.SteamInterface.Stats.UploadLeaderboardScore (result.Leaderboard, LeaderboardUploadScoreMethod.KeepBest, score, StringToIntArray ("Time"));

				DownloadLeaderBoardEntries (result.Leaderboard);

                // busy must be false before the recursive call, so that UpdateLeaderBoard takes
                // its lookup branch for the dequeued entry instead of queuing it again.
                busy = false;
				if (scores != null && scores.Count > 0) {
						string next = leaderboards [0];
						int nextscore = scores [0];
						leaderboards.RemoveAt (0);
						scores.RemoveAt (0);
						UpdateLeaderBoard (next, nextscore);
				}
        }
		
		/// <summary>
		/// Asks for global entries over the range 0 to 5; the reply arrives in
		/// LeaderboardDownloaded.
		/// </summary>
		private static void DownloadLeaderBoardEntries (LeaderboardHandle handle)
        {
                Steamworks.SteamInterface.Stats.DownloadLeaderboardEntries (handle, LeaderboardDataRequest.Global, 0, 5);
        }
		
		/// <summary>
		/// For each downloaded entry that belongs to the current user, TOPPOSSE is set; if that
		/// entry also has rank 1, TOPDOG is set as well. Both calls use the default display, so
		/// each one stores stats.
		/// </summary>
		private static void LeaderboardDownloaded(LeaderboardScoresDownloaded callback, bool failure)
        {
                if (failure) {
                        if (Debug.isDebugBuild)
                                Debug.LogWarning ("Failed to download LeaderBoard data.");
                        return;
                }
                
                // Entries are read one at a time by index, and an empty details array is passed
                // because only user and rank are used.
                LeaderboardEntry[] entries = new LeaderboardEntry[callback.EntryCount];
                for (int i = 0; i < callback.EntryCount; i++) {
                        Steamworks.SteamInterface.Stats.GetDownloadedLeaderboardEntry (callback.Entries, i, out entries [i], new int[0]);
                }
                
                foreach (LeaderboardEntry entry in entries) {
                        if (entry.User == Steamworks.SteamInterface.User.GetSteamID () && entry.Rank == 1) {
                                SetAchievement ("TOPDOG_ACHIEVEMENT_1");
                        }
                        
                        if (entry.User == Steamworks.SteamInterface.User.GetSteamID ()) {
                                SetAchievement ("TOPPOSSE_ACHIEVEMENT_1");
                        }
                }       
        }
		
		/// <summary>
		/// ready is set after the app and result checks, so only a callback that delivers this
		/// app's stats ends the queuing in UpdateStat.
		/// </summary>
		private static void UserStatsReceived (UserStatsReceived value)
		{
				int statValue;

				// Callbacks for another app ID, or ones without an OK result, return before ready
				// is set and leave the queue in place.
				if (value.GameID != Steamworks.SteamInterface.AppID)
						return;
				if (value.Result != Result.OK) {
						if (Debug.isDebugBuild)
								Debug.LogError ("Failed to download stats.");
						return;
				}
				ready = true;
		
				// Replays the queued stats in order, now that ready is true.
				while (stats != null && stats.Count > 0) {
						// Because ready is now true, each replayed call takes the read-and-set
						// path instead of being queued again.
						UpdateStat (stats [0], statvals [0], increments [0]);
						stats.RemoveAt (0);
						statvals.RemoveAt (0);								
						increments.RemoveAt (0);
				}
				
				// The blocks below only read fixed stat names and log their values or read
				// failures in debug builds; they change nothing.
				if (Steamworks.SteamInterface.Stats.GetStat ("FAILED_PAUSES", out statValue)) {
						if (Debug.isDebugBuild)
								Debug.Log ("FAILED_PAUSES: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read FAILED_PAUSES");
				
				if (Steamworks.SteamInterface.Stats.GetStat ("STEPS_TAKEN", out statValue)) {
						if (Debug.isDebugBuild)
								Debug.Log ("STEPS_TAKEN: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read STEPS_TAKEN");
				
				if (Steamworks.SteamInterface.Stats.GetStat ("GAMES_PLAYED", out statValue)) { 

						if (Debug.isDebugBuild)
								Debug.Log ("GAMES_PLAYED: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read GAMES_PLAYED");

				if (Steamworks.SteamInterface.Stats.GetStat ("TIMES_KILLED", out statValue)) { 
						
						if (Debug.isDebugBuild)
								Debug.Log ("TIMES_KILLED: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read TIMES_KILLED");
				
				if (Steamworks.SteamInterface.Stats.GetStat ("PAGES_COLLECTED", out statValue)) {
						
						if (Debug.isDebugBuild)
								Debug.Log ("PAGES_COLLECTED: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read PAGES_COLLECTED");
				
				if (Steamworks.SteamInterface.Stats.GetStat ("INTRO_TIMES_PLAYED", out statValue)) { 
						
						if (Debug.isDebugBuild)
								Debug.Log ("INTRO_TIMES_PLAYED: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read INTRO_TIMES_PLAYED");
				
				if (Steamworks.SteamInterface.Stats.GetStat ("FOREST_TIMES_PLAYED", out statValue)) { 
						
						if (Debug.isDebugBuild)
								Debug.Log ("FOREST_TIMES_PLAYED: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read FOREST_TIMES_PLAYED");
				
				if (Steamworks.SteamInterface.Stats.GetStat ("FACILITY_TIMES_PLAYED", out statValue)) { 
						
						if (Debug.isDebugBuild)
								Debug.Log ("FACILITY_TIMES_PLAYED: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read FACILITY_TIMES_PLAYED");

				if (Steamworks.SteamInterface.Stats.GetStat ("FLASHBACK_TIMES_PLAYED", out statValue)) { 
						
						if (Debug.isDebugBuild)
								Debug.Log ("FLASHBACK_TIMES_PLAYED: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read FLASHBACK_TIMES_PLAYED");

				if (Steamworks.SteamInterface.Stats.GetStat ("MOUNTAINS_TIMES_PLAYED", out statValue)) { 
						
						if (Debug.isDebugBuild)
								Debug.Log ("MOUNTAINS_TIMES_PLAYED: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read MOUNTAINS_TIMES_PLAYED");
				
				if (Steamworks.SteamInterface.Stats.GetStat ("GENESIS_TIMES_PLAYED", out statValue)) { 
						
						if (Debug.isDebugBuild)
								Debug.Log ("GENESIS_TIMES_PLAYED: " + statValue);
				} else if (Debug.isDebugBuild)
						Debug.LogWarning ("Failed to read GENESIS_TIMES_PLAYED");
		}

		/// <summary>
		/// Logs the outcome of a store, but only for this app's ID. The success message also needs
		/// a non-null debug console.
		/// </summary>
		private static void UserStatsStored (UserStatsStored value)
		{
				if (value.GameID == Steamworks.SteamInterface.AppID) {
						if (value.Result == Result.OK) {
								if (DebugScript.DebugConsole != null && Debug.isDebugBuild) {
										Debug.Log ("Stats saved to the server successfully.");
								}
						} else {
								if (Debug.isDebugBuild)
										Debug.LogWarning ("Failed to save stats to the server.");
						}
				}
		}
	
		/// <summary>
		/// When this returns false, every public entry point does nothing, which includes queuing.
		/// </summary>
		private static bool Init ()
		{
                // Outside the editor, an enabled debug console turns off all Steam reporting.
                if (DebugScript.DebugConsole != null && !Application.isEditor && DebugScript.DebugConsole.debugEnabled) {
                        return false;
     
                }

				if (Steamworks.SteamInterface == null) {
						return false;
				}
		
				// The flag makes sure handlers are subscribed once; subscribing again would run
				// each callback more than once.
				if (!init) {
						Steamworks.SteamInterface.Stats.UserStatsReceived += UserStatsReceived;        
                
						Steamworks.SteamInterface.Stats.LeaderboardFindResult += LeaderBoardFound;
						Steamworks.SteamInterface.Stats.UserStatsStored += UserStatsStored;
						Steamworks.SteamInterface.Stats.LeaderboardScoresDownloaded += LeaderboardDownloaded;
                
                
						init = true;
				}
		
				return true;
		}

		/// <summary>
		/// Each character becomes its UTF-16 code unit, so "Ti" yields [84, 105]. The array is used
		/// as the leaderboard upload detail.
		/// </summary>
		static int[] StringToIntArray (string val)

        {
                int[] ret = new int[val.Length];
                for (int i = 0; i < val.Length; i++) {
						ret [i] = Convert.ToInt32 (val [i]);
				}

				return ret;
		}
		#endregion
}
