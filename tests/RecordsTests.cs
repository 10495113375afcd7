/*
 * Checks how level times, leaderboards, achievements, Steam stats and the save file are recorded.
 * Some tests run whole scenes; others call GameManager, LeaderboardManager, SteamStatsManager and
 * SteamCloudManager directly. The scenes are built from script constants (the HUD clock, the
 * mountains ending, a leaderboard menu and a pad-driven main menu) joined to the harness's level
 * scripts. The constructor resets the static state these managers share: per-level and total
 * seconds, the burn count, the leaderboard busy flag, the debug console and every Steam
 * collection. Through reflection it also clears the stats manager's ready flag and sets every
 * non-public static field of input_manager to false.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ManagedSteam;
using ManagedSteam.SteamTypes;
using UnityEngine;
using Xunit;

public class RecordsTests : GameTest
{
	static SteamStats Stats { get { return Steamworks.SteamInterface.Stats; } }

	/// <summary>
	/// Runs before each test, because xUnit creates a new instance per test.
	/// </summary>
	public RecordsTests()
	{
		System.Array.Clear(GameManager.seconds, 0, GameManager.seconds.Length);
		GameManager.totalseconds = 0;
		GameManager.timesBurned = 0;
		Leaderboard.isBusy = false;
		DebugScript.DebugConsole = null;
		Stats.StatValues.Clear(); Stats.Achievements.Clear(); Stats.StoredAchievements.Clear();
		Stats.AchievementProgress.Clear(); Stats.Leaderboards.Clear();
		// A fresh game: no stats received yet, no directional latch held.
		typeof(SteamStatsManager).GetField("ready", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		foreach (FieldInfo f in typeof(input_manager).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) f.SetValue(null, false);
	}


	// The level clock on the HUD (Timer looks for its GUICam child).
	const string Clock = @"
object HUD
add HUD Timer
object HUD/GUICam/GUI_BatLife/Mesh
add HUD/GUICam/GUI_BatLife/Mesh Renderer
object HUD/GUICam/GUI_Rec
add HUD/GUICam/GUI_Rec Renderer
object HUD/GUICam/Clock
add HUD/GUICam/Clock Renderer
add HUD/GUICam/Clock TextMesh";

	// The chaser whose escape on the mountains ends the game.
	const string Ending = @"
object CameraEndHere
object Lauren inactive
add Lauren Animator
object Hunter/Model
add Hunter MoveWithAnimation
add Hunter/Model Animation
add Hunter/Model AIAnimationEvents
set Hunter/Model AIAnimationEvents laurendead @Lauren";

	// A leaderboard menu opened from the options menu, with its pad control.
	const string Board = @"
object Intro/OPTIONS_GAMEPLAY/Board
add Intro/OPTIONS_GAMEPLAY/Board Renderer
add Intro/OPTIONS_GAMEPLAY/Board menu_base
set Intro/OPTIONS_GAMEPLAY/Board menu_base menu LEADERBOARD
object Intro/LEADERBOARD inactive
object Intro/LEADERBOARD/Hoverer
object Intro/LEADERBOARD/Up/Text
object Intro/LEADERBOARD/Down/Text
object Intro/LEADERBOARD/Back
add Intro/LEADERBOARD/Up/Text TextMesh
add Intro/LEADERBOARD/Down/Text TextMesh
add Intro/LEADERBOARD/Up optionsmenu_base
add Intro/LEADERBOARD/Down optionsmenu_base
set Intro/LEADERBOARD/Up optionsmenu_base options 1;2;3
set Intro/LEADERBOARD/Down optionsmenu_base options 1;2;3
add Intro/LEADERBOARD/Back Renderer
add Intro/LEADERBOARD/Back menu_back_leaderboard
add Intro/LEADERBOARD GamePadLeaderboardControl
set Intro/LEADERBOARD GamePadLeaderboardControl MenuOptions @Intro/LEADERBOARD/Back
set Intro/LEADERBOARD GamePadLeaderboardControl ScrollUp @Intro/LEADERBOARD/Up
set Intro/LEADERBOARD GamePadLeaderboardControl ScrollDown @Intro/LEADERBOARD/Down
set Intro/LEADERBOARD GamePadLeaderboardControl customBack @Intro/LEADERBOARD/Back
";

	// The main menu driven by the pad: the locked forest tile, options and scrapbook; the options'
	// collider is off, as the pad left it.
	const string Pad = @"
add Intro/MAIN/Options BoxCollider
add Intro/MAIN/Scrapbook BoxCollider
set Intro/MAIN/Options BoxCollider enabled false
add Intro GamePadMouseSwitcher
add Intro/MAIN GamePadMenuControl
set Intro/MAIN GamePadMenuControl MenuOptions @Intro/MAIN/Forest;@Intro/MAIN/Options;@Intro/MAIN/Scrapbook
";

	/// <summary>
	/// Builds scene 4 from the Menu script plus the extra lines, plays it and waits 0.2 seconds.
	/// Only then does it run the commands in then, so callers can queue input once the menu is up.
	/// </summary>
	void Menu4(string extra, string then = "") { Run("scene 4\n" + Menu + extra + "\nplay 4\nrun 0.2\n" + then); }

	// Holds an axis for a few frames, then lets it go and waits out the pad's four-frame delay.
	void Move(string axis, int dir) { Run("axis " + axis + " " + dir + "\nrun 0.05\naxis " + axis + " 0\nrun 0.1"); }

	menu_manager Menus { get { return Get<menu_manager>("Intro"); } }

	// ---- the jobs ----

	[Fact]
	public void LeaderboardDataAndItsPadControlScrollAndGoBack()
	{
		// Pad mode is switched on inside the script, then Options and its Board entry are clicked
		// to open LEADERBOARD. One move up takes Up from 0 to 1, and two moves down take Down to
		// 2, whose text reads "3" from the options 1;2;3. Crouch then goes back to
		// OPTIONS_GAMEPLAY.
		Menu4(Board, "joystick on\nclick Intro/MAIN/Options\nrun 0.1\nclick Intro/OPTIONS_GAMEPLAY/Board\nrun 0.2");
		Move("Vertical", 1);
		Move("Vertical", -1);
		Move("Vertical", -1);
		Assert.Equal(1, Get<optionsmenu_base>("Intro/LEADERBOARD/Up").currentSelection);
		Assert.Equal(2, Get<optionsmenu_base>("Intro/LEADERBOARD/Down").currentSelection);
		Assert.Equal("3", Get<TextMesh>("Intro/LEADERBOARD/Down/Text").text);
		Run("tap Crouch\nrun 0.1");
		Assert.Same(Find("Intro/OPTIONS_GAMEPLAY"), Menus.activeMenu);
	}

	[Fact]
	public void PadWalksTheMenuOpensItsChoiceAndTradesCollidersWithTheMouse()
	{
		// Options starts hovered, and one downward move shifts the hover to Scrapbook. A mouse
		// press turns back on the Options collider that Pad had disabled. Joystick Select turns it
		// off again while it opens the scrapbook.
		Run("joystick on");
		Menu4(Pad);
		Assert.True(Get<menu_base>("Intro/MAIN/Options").hovered);
		Move("Vertical", -1);
		Assert.False(Get<menu_base>("Intro/MAIN/Options").hovered);
		Assert.True(Get<menu_base>("Intro/MAIN/Scrapbook").hovered);
		EngineHost.SetMouseButton(0, true);
		Run("run 0.05");
		EngineHost.SetMouseButton(0, false);
		Assert.True(Get<Collider>("Intro/MAIN/Options").enabled);
		Run("tap \"Joystick Select\"\nrun 0.1");
		Assert.False(Get<Collider>("Intro/MAIN/Options").enabled);
		Assert.Same(Find("Intro/EXTRAS_SCRAPBOOK"), Menus.activeMenu);
	}

	[Fact]
	public void ClockTimesTheLevelAndTheEndingRecordsTimesBoardsAndAchievements()
	{
		// On hard, every chapter time is preset to 400. The mountains clock then reads 25 to 27
		// seconds as 00:00:t. The saved mountains time m lies between 20 and t - 1. The hard
		// completion board gets 2000 + m, where 2000 is the other five chapters at 400 each.
		SaveManager.SetInt("Difficulty", 2);
		foreach (string k in new[] { "Intro", "Forest", "Factory", "Flashback", "Mountains", "Homestead" })
			SaveManager.SetInt(k + "TimeHard", 400);
		Play(9, Clock + Ending);
		Run("send Hunter/Model RunAway\nrun 25");
		int t = GameManager.seconds[9];
		Assert.InRange(t, 25, 27);
		Assert.Equal("00:00:" + t, Get<TextMesh>("HUD/GUICam/Clock").text);
		int m = SaveManager.GetInt("MountainsTimeHard");
		Assert.InRange(m, 20, t - 1);
		Assert.Equal(2000 + m, Stats.Leaderboards["Game Completion: Time (Hard)"].Rows[0].Score);
		Assert.Subset(Stats.StoredAchievements, new HashSet<string> { "FIREPROOF_ACHIEVEMENT_1", "SPEED_ACHIEVEMENT_3", "FEARLESS_ACHIEVEMENT_1" });
		Assert.Equal(1, SaveManager.GetInt("CompletedGame"));
		Assert.Equal(2, SaveManager.GetInt("DifficultyCompleted"));
	}

	// Leaving the forest for the next level records its time; a retry or a quit to the menu records nothing.
	[Theory]
	[InlineData("send Movie Play", 7, 20)]
	[InlineData("click Retry", 6, 0)]
	[InlineData("click Quit", 4, 0)]
	public void LeavingTheForestForTheNextLevelRecordsItsTime(string leave, int level, int recorded)
	{
		// Only the movie leading to level 7 records the forest time, 20 seconds after the
		// 18-second run, under ForestTimeEasy, and earns the first speed achievement. Retry
		// reloads level 6 and Quit loads level 4; both leave the key at 0.
		Play(6, Clock + "\nobject Movie\nadd Movie AudioSource\nset Movie AudioSource clip asset movie\nadd Movie Video\nset Movie Video nextLevel 7"
			+ "\nobject Retry\nadd Retry Renderer\nadd Retry retrymenu_retry\nobject Quit\nadd Quit Renderer\nadd Quit retrymenu_quit");
		Run("run 18\n" + leave + "\nrun 4");
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(recorded, SaveManager.GetInt("ForestTimeEasy"));
		Assert.Equal(recorded > 0, Stats.StoredAchievements.Contains("SPEED_ACHIEVEMENT_1"));
	}

	// A save writes the cloud copy, and a machine without local saves starts from it.
	[Fact]
	public void AutosaveWritesTheCloudCopyThatAMachineWithoutSavesStartsFrom()
	{
		// The menu's autosave writes the cloud file as key=value entries, each followed by a
		// comma. Pointing the prefs at a new file and dropping the cached prefs gives a machine
		// without local saves, and that machine takes ShadowQuality 1 from the cloud copy.
		SaveManager.SetInt("ShadowQuality", 1);
		Menu4("", "run 1");
		Assert.Contains("ShadowQuality=1,", File.ReadAllText(Path.Combine(folder, "SteamCloud")));
		EngineHost.PrefsPath = Path.Combine(folder, "other.txt");
		SaveManager.playerPref = null;
		Run("play 4\nrun 1");
		Assert.Equal(1, SaveManager.GetInt("ShadowQuality"));
	}

	[Fact]
	public void SteamCountsPlaysUnlocksPostsAndRoundTripsTheCloudSave()
	{
		Play(6);
		Assert.Equal(1, Stats.StatValues["FOREST_TIMES_PLAYED"]);
		// 99.9 seconds posts a score of 99 to the empty hard forest board. The post lands in first
		// place and earns TOPDOG, and TOPPOSSE as well, as the saved list below shows.
		LeaderboardManager.UpdateLeaderBoard("ForestTimeHard", 99.9f);
		Assert.Equal(99, Stats.Leaderboards["Level 2 - Forest: Time (Hard)"].Rows[0].Score);
		Assert.Contains("TOPDOG_ACHIEVEMENT_1", Stats.Achievements);

		// SaveToSteam pushes FailedPause 4 into FAILED_PAUSES. The in-memory prefs and
		// achievements are then wiped, and LoadFromSteam restores the key, the level 6 visit flag
		// and the comma-led achievements list, and sets those achievements again.
		SaveManager.SetInt("FailedPause", 4);
		SaveManager.Save();
		SteamCloudManager.SaveToSteam();
		Assert.Equal(4, Stats.StatValues["FAILED_PAUSES"]);
		SaveManager.playerPref = new Dictionary<string, string>();
		Stats.Achievements.Clear();
		SteamCloudManager.LoadFromSteam();
		Assert.Equal(4, SaveManager.GetInt("FailedPause"));
		Assert.Equal(1, SaveManager.GetInt("6"));
		Assert.Equal(",TOPDOG_ACHIEVEMENT_1,TOPPOSSE_ACHIEVEMENT_1", SaveManager.GetString("Achievements"));
		Assert.Contains("TOPPOSSE_ACHIEVEMENT_1", Stats.Achievements);

		// Without Steam a save still works; a machine without local saves gets the achievements list.
		Steam steam = Steamworks.SteamInterface;
		Steamworks.SteamInterface = null;
		System.Exception error = Record.Exception(SaveManager.Save);
		Steamworks.SteamInterface = steam;
		Assert.Null(error);
		EngineHost.PrefsPath = Path.Combine(folder, "other.txt");
		SaveManager.playerPref = null;
		Assert.Equal(",TOPDOG_ACHIEVEMENT_1,TOPPOSSE_ACHIEVEMENT_1", SaveManager.GetString("Achievements"));

		// A second post made while the first board is still being looked up waits for it.
		Steamworks.SteamInterface = new Steam { Cloud = steam.Cloud };
		// A new Steam object keeps only the cloud, and clearing init makes the manager look boards
		// up again. The handler posts the intro time from inside the first lookup's result, and
		// both scores still arrive.
		typeof(SteamStatsManager).GetField("init", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		bool posted = false;
		Stats.LeaderboardFindResult += (r, f) => { if (!posted) { posted = true; SteamStatsManager.UpdateLeaderBoard("IntroTime", 300); } };
		SteamStatsManager.UpdateLeaderBoard("ForestTime", 200);
		Assert.Equal(200, Stats.Leaderboards["Level 2 - Forest: Time"].Rows[0].Score);
		Assert.Equal(300, Stats.Leaderboards["Level 1 - Intro: Time"].Rows[0].Score);
		Steamworks.SteamInterface = steam;
	}

	[Fact]
	public void FirstStartWritesDefaultsAutosavesAndKeepsChoicesAcrossARestart()
	{
		// The first menu start writes defaults, among them ShadowQuality 3. The changed value is
		// autosaved on the next play. After the cached prefs are dropped and loaded again, the
		// value is still 1, and the defaults are sensitivity 5 and gamma 1.
		Menu4("", "run 1");
		Assert.Equal("3", PlayerPrefs.GetString("ShadowQuality"));
		SaveManager.SetInt("ShadowQuality", 1);
		Run("play 4\nrun 1");
		EngineHost.PrefsPath = EngineHost.PrefsPath;
		SaveManager.playerPref = null;
		Run("play 4\nrun 1");
		Assert.Equal(1, SaveManager.GetInt("ShadowQuality"));
		Assert.Equal(5f, SaveManager.GetFloat("MouseSensitivity"));
		Assert.Equal(1f, SaveManager.GetFloat("Gamma"));
	}

	[Fact]
	public void SavedGraphicsSettingsAreAppliedWhenALevelStarts()
	{
		// Each setting is split at the '=' into its key and value.
		foreach (string k in new[] { "VSync=2", "TextureQuality=1", "Aniso=1", "DOF=0", "Bloom=0", "CamBlur=0", "ShadowQuality=2", "TerrainDetail=1", "TreeDetail=1" })
			SaveManager.SetString(k.Split('=')[0], k.Split('=')[1]);
		Play(6, @"
add ""FPS/Main Camera"" Vignetting
add ""FPS/Main Camera"" SunShafts
add ""FPS/Main Camera"" CameraMotionBlur
object Sunshine
add Sunshine Sunshine
object Ground
add Ground Terrain
set GUICam CameraAspect targetAspectWidth 4
set GUICam CameraAspect targetAspectHeight 3");
		// A 4:3 view on the 16:9 screen is pillarboxed at the full height.
		Rect r = Get<Camera>("GUICam").rect;
		// (4/3) / (16/9) = 0.75 of the width, which leaves 0.125 on each side.
		Assert.Equal(new[] { 0.125f, 0f, 0.75f, 1f }, new[] { r.x, r.y, r.width, r.height });
		Assert.Equal(2, QualitySettings.vSyncCount);
		// VSync 2 caps the frame rate at 30.
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(0, QualitySettings.masterTextureLimit);
		Assert.Equal(AnisotropicFiltering.ForceEnable, QualitySettings.anisotropicFiltering);
		Assert.False(Get<Vignetting>("FPS/Main Camera").enabled);
		Assert.False(Get<SunShafts>("FPS/Main Camera").enabled);
		Assert.False(Get<CameraMotionBlur>("FPS/Main Camera").enabled);
		Assert.Equal(SunshineUpdateInterval.AfterXMovement, Get<Sunshine>("Sunshine").UpdateInterval);
		// ShadowQuality 2 turns the player's shadow off.
		Assert.False(GameManager.shadows);
		// TerrainDetail 1 gives density 0.3, and TreeDetail 1 gives tree distance 250.
		Assert.Equal(0.3f, Get<Terrain>("Ground").detailObjectDensity);
		Assert.Equal(250f, Get<Terrain>("Ground").treeDistance);
		Assert.False(Get<GammaCorrectionEffect>("GUITextCam").enabled);
		Assert.Equal(AAMode.FXAA3Console, Get<AntialiasingAsPostEffect>("FPS/Main Camera").mode);
	}

	// ---- the rules they rest on ----

	// Each level's time goes to its own key and board; a slower run keeps the record; short runs are not posted.
	[Theory]
	[InlineData(5, "IntroTime", "Level 1 - Intro: Time", 60)]
	[InlineData(6, "ForestTime", "Level 2 - Forest: Time", 60)]
	[InlineData(7, "FactoryTime", "Level 3 - Facility: Time", 60)]
	[InlineData(8, "FlashbackTime", "Level 4 - Flashback: Time", 30)]
	[InlineData(9, "MountainsTime", "Level 5 - Mountains: Time", 30)]
	[InlineData(15, "HomesteadTime", "Level 5 - Homestead: Time", 30)]
	[InlineData(13, "GenesisTime", "Level 6 - Genesis: Time", 60)]
	public void LevelTimesGoToTheirKeyAndBoard(int level, string key, string board, int shortest)
	{
		SaveManager.SetInt("Difficulty", 1);
		// On difficulty 1 the key and board carry no suffix. A run exactly as long as shortest is
		// saved but not posted. One second more is posted, while the saved best stays at the
		// faster time. Levels 8, 9 and 15 use 30 for this length, the others 60.
		GameManager.seconds[level] = shortest;
		GameManager.UpdateTimes();
		Assert.Equal(shortest, SaveManager.GetInt(key));
		Assert.False(Stats.Leaderboards.ContainsKey(board));
		GameManager.seconds[level] = shortest + 1;
		GameManager.UpdateTimes();
		Assert.Equal(shortest, SaveManager.GetInt(key));
		Assert.Equal(shortest + 1, Stats.Leaderboards[board].Rows[0].Score);
	}

	[Fact]
	public void BestTimeIsKeptOnlyWhenFasterUnderTheDifficultysSuffix()
	{
		// Runs of 100, 80 and 90 with no difficulty set keep 80 under the Easy suffix. After
		// switching to difficulty 2, the last run, 90, becomes the first hard time, and the easy
		// time is left alone.
		int[] runs = { 100, 80, 90 };
		foreach (int t in runs) { GameManager.seconds[6] = t; GameManager.UpdateTimes(); }
		Assert.Equal(80, SaveManager.GetInt("ForestTimeEasy"));
		Assert.Equal(80, Stats.Leaderboards["Level 2 - Forest: Time (Easy)"].Rows[0].Score);
		SaveManager.SetInt("Difficulty", 2);
		GameManager.UpdateTimes();
		Assert.Equal(90, SaveManager.GetInt("ForestTimeHard"));
		Assert.Equal(90, Stats.Leaderboards["Level 2 - Forest: Time (Hard)"].Rows[0].Score);
		Assert.Equal(80, SaveManager.GetInt("ForestTimeEasy"));
	}

	[Theory]
	[InlineData(6, 299, 0, "SPEED_ACHIEVEMENT_1", true)]
	[InlineData(6, 300, 0, "SPEED_ACHIEVEMENT_1", false)]
	[InlineData(7, 299, 0, "SPEED_ACHIEVEMENT_2", true)]
	[InlineData(7, 300, 0, "SPEED_ACHIEVEMENT_2", false)]
	[InlineData(9, 900, 0, "FIREPROOF_ACHIEVEMENT_1", true)]
	[InlineData(9, 900, 1, "FIREPROOF_ACHIEVEMENT_1", false)]
	public void SpeedAndFireproofAchievements(int level, int time, int burned, string id, bool given)
	{
		// Forest under 300 seconds earns speed 1 and factory under 300 earns speed 2; exactly 300
		// earns neither. Mountains at 900 earn fireproof only with no burns.
		GameManager.seconds[level] = time;
		GameManager.timesBurned = burned;
		GameManager.UpdateTimes();
		Assert.Equal(given, Stats.StoredAchievements.Contains(id));
	}

	// The ending completes the game only with every chapter timed on this difficulty.
	[Theory]
	[InlineData(2, true, "FEARLESS_ACHIEVEMENT_1")]
	[InlineData(1, true, "IMFREE_ACHIEVEMENT_1")]
	[InlineData(0, true, null)]
	[InlineData(1, false, null)]
	public void EndingCompletesTheGameOnlyWithEveryChapterTimed(int difficulty, bool allTimed, string id)
	{
		// DifficultyCompleted starts at 1 and ends at the greater of 1 and the current difficulty.
		// If Homestead has no time on the current suffix, the game stays uncompleted and no board
		// is posted. Otherwise one board is posted, and difficulty 2 earns FEARLESS, 1 earns
		// IMFREE and 0 earns neither.
		SaveManager.SetInt("Difficulty", difficulty);
		SaveManager.SetInt("DifficultyCompleted", 1);
		string suffix = GameManager.GetDifficulty();
		foreach (string k in new[] { "Intro", "Forest", "Factory", "Flashback", "Mountains", "Homestead" })
			SaveManager.SetInt(k + "Time" + suffix, allTimed || k != "Homestead" ? 500 : 0);
		Play(9, Ending);
		Run("send Hunter/Model RunAway\nrun 25");
		Assert.Equal(allTimed ? 1 : 0, SaveManager.GetInt("CompletedGame"));
		Assert.Equal(allTimed ? 1 : 0, Stats.Leaderboards.Count);
		Assert.Equal(System.Math.Max(difficulty, 1), SaveManager.GetInt("DifficultyCompleted"));
		Assert.DoesNotContain("SPEED_ACHIEVEMENT_3", Stats.Achievements);
		foreach (string a in new[] { "FEARLESS_ACHIEVEMENT_1", "IMFREE_ACHIEVEMENT_1" })
			Assert.Equal(a == id, Stats.Achievements.Contains(a));
	}

	// TOPDOG for the first place, TOPPOSSE anywhere among the five best.
	[Theory]
	[InlineData(0, true, true)]
	[InlineData(1, false, true)]
	[InlineData(5, false, false)]
	public void TopPlacesOnABoardEarnAchievements(int better, bool dog, bool posse)
	{
		// Rows for users 0 to better - 1 score 10, 11 and so on, and all of them rank ahead of
		// 100. With 0 rows the post is first (TOPDOG and TOPPOSSE), with 1 row it is second
		// (TOPPOSSE only), and with 5 rows it is sixth (neither).
		SteamLeaderboard board = new SteamLeaderboard { Name = "Level 1 - Intro: Time" };
		for (int i = 0; i < better; i++) board.Rows.Add(new SteamLeaderboardRow { User = new SteamID((ulong)i), Score = 10 + i });
		Stats.Leaderboards[board.Name] = board;
		LeaderboardManager.UpdateLeaderBoard("IntroTime", 100);
		Assert.Equal(dog, Stats.Achievements.Contains("TOPDOG_ACHIEVEMENT_1"));
		Assert.Equal(posse, Stats.Achievements.Contains("TOPPOSSE_ACHIEVEMENT_1"));
	}

	[Fact]
	public void CloudSaveSkipsEntriesWithoutOneEqualsSignAndRemindsSavedAchievements()
	{
		// The entry broken has no '=' and a=b=c has two, so both are dropped, while Difficulty and
		// ForestTimeHard load. Old, set only before the load, is gone afterwards. The Achievements
		// string in PlayerPrefs, ",A1,A2", is split on commas and each name is set on Steam but
		// not stored.
		SaveManager.SetString("Old", "1");
		PlayerPrefs.SetString("Achievements", ",A1,A2");
		File.WriteAllText(Path.Combine(folder, "SteamCloud"), "Difficulty=2,broken,a=b=c,ForestTimeHard=77,");
		SteamCloudManager.LoadFromSteam();
		Assert.Equal(2, SaveManager.GetInt("Difficulty"));
		Assert.Equal(77, SaveManager.GetInt("ForestTimeHard"));
		Assert.False(SaveManager.HasKey("broken") || SaveManager.HasKey("a") || SaveManager.HasKey("Old"));
		Assert.Equal(new HashSet<string> { "A1", "A2" }, Stats.Achievements);
		Assert.Empty(Stats.StoredAchievements);
	}

	[Fact]
	public void AchievementIsListedOnceAndStatsAreSetOrAdded()
	{
		// Setting X twice lists it once, with each name led by a comma.
		SteamStatsManager.SetAchievement("X");
		SteamStatsManager.SetAchievement("X", false);
		Assert.Equal(",X", SaveManager.GetString("Achievements"));
		// Before the stats arrive the call is queued, and its replay still sets.
		Stats.StatValues["S"] = 9;
		// With false the value is set, so 9 becomes 5. By default it is added, so 5 plus 3 gives
		// 8, and false then sets it to 3.
		SteamStatsManager.UpdateStat("S", 5, false);
		Assert.Equal(5, Stats.StatValues["S"]);
		Stats.StatValues["S"] = 5;
		SteamStatsManager.UpdateStat("S", 3);
		Assert.Equal(8, Stats.StatValues["S"]);
		SteamStatsManager.UpdateStat("S", 3, false);
		Assert.Equal(3, Stats.StatValues["S"]);
	}

	// An enabled debug console turns the Steam calls off, except in the editor.
	[Theory]
	[InlineData(false, false, 1)]
	[InlineData(true, false, 0)]
	[InlineData(true, true, 1)]
	public void DebugConsoleTurnsSteamOffOutsideTheEditor(bool debug, bool editor, int played)
	{
		Run("editor " + (editor ? "on" : "off"));
		Play(6, "\nobject Console\nadd Console DebugScript\nset Console DebugScript debugEnabled " + debug);
		// If the stat was never written, TryGetValue leaves n at 0.
		int n;
		Stats.StatValues.TryGetValue("FOREST_TIMES_PLAYED", out n);
		Assert.Equal(played, n);
	}

	// A pad lowers the default sensitivity; the editor never autosaves.
	[Theory]
	[InlineData(false, false, 5f)]
	[InlineData(true, true, 3f)]
	public void StartDefaultsFollowThePadAndTheEditorSkipsAutosave(bool pad, bool editor, float sensitivity)
	{
		// In the editor nothing reaches PlayerPrefs, so the stored string is empty. Otherwise it
		// holds the sensitivity as text.
		Run("joystick " + (pad ? "on" : "off") + "\neditor " + (editor ? "on" : "off"));
		Menu4("", "run 1");
		Assert.Equal(sensitivity, SaveManager.GetFloat("MouseSensitivity"));
		Assert.Equal(editor ? "" : sensitivity.ToString(), PlayerPrefs.GetString("MouseSensitivity"));
	}

	// Level times start over on a fresh start and carry on after a checkpoint retry.
	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 50)]
	public void TimesResetOnAFreshStartButNotOnARetry(int retry, int kept)
	{
		GameManager.seconds[6] = 50;
		GameManager.retry = retry;
		Play(6);
		Assert.Equal(kept, GameManager.seconds[6]);
	}

	// The trial level has its own slot in the level times, so its clock runs like any other.
	[Fact]
	public void ClockTimesTheTrialLevel()
	{
		Play(GameManager.lvl_trial, Clock);
		Assert.InRange(GameManager.seconds[GameManager.lvl_trial], 1, 2);
	}

	[Theory]
	[InlineData(0, 60)]
	[InlineData(2, 30)]
	public void VSyncSettingCapsTheFrameRate(int vsync, int rate)
	{
		// VSync 0 leaves the target at 60 frames per second, and 2 caps it at 30.
		SaveManager.SetInt("VSync", vsync);
		GraphicsOptions.Vsync();
		Assert.Equal(vsync, QualitySettings.vSyncCount);
		Assert.Equal(rate, Application.targetFrameRate);
	}

	// Shadow quality picks the shadow plug-in's settings and whether the player casts a shadow.
	[Theory]
	[InlineData(0, SunshineLightResolutions.MediumResolution, SunshineShaderSets.DesktopShaders, true)]
	[InlineData(1, SunshineLightResolutions.LowResolution, SunshineShaderSets.MobileShaders, true)]
	[InlineData(2, SunshineLightResolutions.LowResolution, SunshineShaderSets.MobileShaders, false)]
	public void ShadowQualitySetsTheShadowPlugInAndPlayerShadow(int quality, SunshineLightResolutions res, SunshineShaderSets set, bool shadow)
	{
		SaveManager.SetInt("ShadowQuality", quality);
		// Shadow is registered as the Prefabs/Shadow prefab. FPS/Shadow exists only when the
		// player casts a shadow, and the Sun light gets soft shadows at every quality.
		Play(6, "\nobject Shadow\nprefab Prefabs/Shadow Shadow\nobject Sunshine\nadd Sunshine Sunshine");
		Sunshine sun = Get<Sunshine>("Sunshine");
		Assert.Equal(res, sun.LightmapResolution);
		Assert.Equal(set, sun.ShaderSet);
		Assert.Equal(shadow, GameObject.Find("FPS/Shadow") != null);
		Assert.Equal(shadow, GameManager.shadows);
		Assert.Equal(LightShadows.Soft, Get<Light>("Sun").shadows);
	}

	// Terrain detail sets the detail density; the forest keeps a faint layer at the lowest setting,
	// and background terrains are left alone.
	[Theory]
	[InlineData(6, 0, 0.5f)]
	[InlineData(13, 1, 0.3f)]
	[InlineData(13, 2, 0f)]
	[InlineData(6, 2, 0.01f)]
	public void TerrainDetailSetsTheDetailDensity(int level, int detail, float density)
	{
		SaveManager.SetInt("TerrainDetail", detail);
		// Ground gets 0.5 at detail 0 and 0.3 at detail 1. At detail 2, level 13 drops to 0 while
		// level 6 keeps 0.01. Far Background stays at 1 in every row.
		Play(level, "\nobject Ground\nadd Ground Terrain\nobject \"Far Background\"\nadd \"Far Background\" Terrain");
		Assert.Equal(density, Get<Terrain>("Ground").detailObjectDensity);
		Assert.Equal(1f, Get<Terrain>("Far Background").detailObjectDensity);
	}

	// The base terrain swapped for its high-detail data (the settings are applied twice as a level
	// starts) gets the scene's own data back at the lowest setting.
	[Theory]
	[InlineData(6)]
	[InlineData(15)]
	public void TerrainDetailTwoPutsBackTheScenesTerrainData(int level)
	{
		// On the first load the Setup component replaces Terrain_Base's data, so its name is no
		// longer Base. A reload at detail 2 puts Base back.
		Play(level, "\nobject Setup\nadd Setup Setup\nobject Terrain_Base\nadd Terrain_Base Terrain\nset Terrain_Base Terrain terrainData asset Base");
		Assert.NotEqual("Base", Get<Terrain>("Terrain_Base").terrainData.name);
		SaveManager.SetInt("TerrainDetail", 2);
		Run("play " + level + "\nrun 1");
		Assert.Equal("Base", Get<Terrain>("Terrain_Base").terrainData.name);
	}
}
