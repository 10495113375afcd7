/*
 * Holds level build indices, run counters and the settings layer over SaveManager keys.
 * InitializePlayerPrefs writes defaults, and the Apply methods read those keys back and push them
 * into audio, camera and graphics components. They reach those components through Game's static
 * fields and touch them only when Game.values is set. AddTime fills per-scene second counts during
 * play, UpdateTimes turns them into stored best times, leaderboard submissions and achievements,
 * and ResetTimes clears them. Records are kept per difficulty by appending the suffix from
 * GetDifficulty to each key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class GameManager {

	/// <summary>
	/// Scene build indices, compared with Application.loadedLevel and used as slots in seconds;
	/// lvl_forest2 (13) is listed beside lvl_forest but comes after lvl_haunted (12) in build
	/// order.
	/// </summary>
	public const int lvl_opening = 0;
	public const int lvl_warning = 1;
	public const int lvl_start = 2;
	public const int lvl_gamma = 3;
	public const int lvl_mainMenu = 4;
	public const int lvl_intro = 5;
	public const int lvl_forest = 6;
	public const int lvl_forest2 = 13;
	public const int lvl_facility = 7;
	public const int lvl_kate = 8;
	public const int lvl_mountains = 9;
	public const int lvl_credits = 10;
	public const int lvl_hauntedMenu = 11;
	public const int lvl_haunted = 12;
	public const int lvl_charlie = 14;
	public const int lvl_homestead = 15;
	public const int lvl_flashback = 16;
	public const int lvl_empty = 17;
	public const int lvl_trial = 18;

	/// <summary>
	/// UpdateTimes grants the fireproof achievement for the mountains level only while this is
	/// still 0.
	/// </summary>
	public static int timesBurned = 0;
	public static int timesKilled = 0;
	public static int totalseconds = 0;
	/// <summary>
	/// Indexed by the loaded level number, one slot for each level up to the trial level (18).
	/// </summary>
	public static int[] seconds = new int[19];
	public static bool loading = false;
	public static int retry = 0;
	public static bool MouseInverted = false;

	public static int lvl_current = 0;
	public static bool shadows = true;
	public static Light[] gamelights;
	public static LightShadows[] gamelightshadows;
	public static Material[] materials;
	public static Shader[] shaders;
	public static List<Material> terrainMaterials;
	public static List<Shader> terrainShaders;
	public static float detailDensity;

	/// <summary>
	/// Set while a WaitForPauseEnd coroutine is waiting, so a second deferred sensitivity change
	/// does not start another one.
	/// </summary>
	private static bool running = false;

	/// <summary>
	/// Each key is written only when missing, so calling this at every start keeps the player's
	/// choices; reset true overwrites them all. The unsuffixed time keys set here are the ones
	/// UpdateTimes uses when Difficulty is neither 0 nor 2, because GetDifficulty then returns an
	/// empty suffix.
	/// </summary>
	public static void InitializePlayerPrefs(bool reset=false) {
		if (!SaveManager.HasKey("TextureQuality") || reset) 
			SaveManager.SetInt("TextureQuality",0);
		if (!SaveManager.HasKey("ShadowQuality") || reset) 
			SaveManager.SetInt("ShadowQuality",3);
		if (!SaveManager.HasKey("TreeDetail") || reset) 
			SaveManager.SetInt("TreeDetail",0);
		if (!SaveManager.HasKey("TerrainDetail") || reset) 
			SaveManager.SetInt("TerrainDetail",0);
		if (!SaveManager.HasKey("ScreenWidth") || reset) 
			SaveManager.SetInt("ScreenWidth",Screen.currentResolution.width);
		if (!SaveManager.HasKey("ScreenHeight") || reset) 
			SaveManager.SetInt("ScreenHeight",Screen.currentResolution.height);
		if (!SaveManager.HasKey("Aniso") || reset) 
			SaveManager.SetInt("Aniso",0);
		if (!SaveManager.HasKey("VSync") || reset) 
			SaveManager.SetInt("VSync",0);
		if (!SaveManager.HasKey("Bloom") || reset) 
			SaveManager.SetInt("Bloom",1);
		if (!SaveManager.HasKey("SSAO") || reset) 
			SaveManager.SetInt("SSAO",1);
		if (!SaveManager.HasKey("DOF") || reset) 
			SaveManager.SetInt("DOF",1);
		if (!SaveManager.HasKey("Reflections") || reset) 
			SaveManager.SetInt("Reflections",0);
		if (!SaveManager.HasKey("CamBlur") || reset) 
			SaveManager.SetInt("CamBlur",1);
		if (!SaveManager.HasKey("ShaderQuality") || reset) 
			SaveManager.SetInt("ShaderQuality", 1);
		if (!SaveManager.HasKey("Gamma") || reset) 
			SaveManager.SetFloat("Gamma",1f);
		if (!SaveManager.HasKey("MouseInvert") || reset) 
			SaveManager.SetInt("MouseInvert",0);
		if (!SaveManager.HasKey("MouseSensitivity") || reset) {
			// Default sensitivity is 3 when a gamepad is detected and 5 otherwise, both inside the
			// 1 to 5 range that sensitivity is clamped to when applied.
			if (GamePadMenuControl.JoystickExists()) {
				SaveManager.SetFloat("MouseSensitivity",3f);
			} else {
				SaveManager.SetFloat("MouseSensitivity",5f);
			}
		}
		if (!SaveManager.HasKey("Difficulty") || reset) 
			SaveManager.SetInt("Difficulty",0);
		if (!SaveManager.HasKey("CompletedGame") || reset) 
			SaveManager.SetInt("CompletedGame",0);
		if (!SaveManager.HasKey("IntroTime") || reset)
			SaveManager.SetInt("IntroTime",0);
		if (!SaveManager.HasKey("ForestTime") || reset)
			SaveManager.SetInt("ForestTime",0);
		if (!SaveManager.HasKey("FactoryTime") || reset)
			SaveManager.SetInt("FactoryTime",0);
		if (!SaveManager.HasKey("FlashbackTime") || reset)
			SaveManager.SetInt("FlashbackTime",0);
		if (!SaveManager.HasKey("MountainsTime") || reset)
			SaveManager.SetInt("MountainsTime",0);
		if (!SaveManager.HasKey("TotalTime") || reset)
			SaveManager.SetInt("TotalTime",0);
		if (!SaveManager.HasKey("SpeakerConfig") || reset)
			SaveManager.SetInt("SpeakerConfig",0);
		if (!SaveManager.HasKey("Volume") || reset)
			SaveManager.SetFloat("Volume",1f);
		if (!SaveManager.HasKey("Quality") || reset)
			SaveManager.SetInt("Quality",0);
	}

	/// <summary>
	/// Unlike InitializePlayerPrefs, this writes unconditionally and sets texture, shadow, tree and
	/// terrain detail to 2; CamBlur, ShaderQuality and Gamma are left as they are.
	/// </summary>
	public static void ResetGraphicSettings() {
		SaveManager.SetInt("TextureQuality",2);
		SaveManager.SetInt("ShadowQuality",2);
		SaveManager.SetInt("TreeDetail",2);
		SaveManager.SetInt("TerrainDetail",2);
		SaveManager.SetInt("ScreenWidth",Screen.currentResolution.width);
		SaveManager.SetInt("ScreenHeight",Screen.currentResolution.height);
		SaveManager.SetInt("Aniso",0);
		SaveManager.SetInt("VSync",0);
		SaveManager.SetInt("Bloom",1);
		SaveManager.SetInt("SSAO",1);
		SaveManager.SetInt("DOF",1);
		SaveManager.SetInt("Reflections",0);
	}

	public static void ResetAudioSettings() {
		SaveManager.SetInt("SpeakerConfig",0);
		SaveManager.SetFloat("Volume",1f);
		SaveManager.SetInt("Quality",0);
	}

	/// <summary>
	/// Maps Difficulty 0 to Easy, 2 to Hard and any other value to an empty string; with Difficulty
	/// 2, IntroTime becomes the key IntroTimeHard.
	/// </summary>
	public static string GetDifficulty() {
		string DIFFICULTY = string.Empty;
		if (isEasy()) {
			DIFFICULTY = "Easy";
		} else if (isHardcore()) {
			DIFFICULTY = "Hard";
		}
		return DIFFICULTY;
	}

	/// <summary>
	/// Counts per difficulty; once the count reaches 10 the first achievement is set again on every
	/// later call, and the second one is added from 50.
	/// </summary>
	public static void AddFailedPause() {
		string DIFFICULTY = GetDifficulty();
		SaveManager.SetInt("FailedPause" + DIFFICULTY,SaveManager.GetInt("FailedPause" + DIFFICULTY) + 1);
		if (SaveManager.GetInt("FailedPause" + DIFFICULTY) >= 10)
			AchievementManager.SetAchievement("PAUSE_ACHIEVEMENT_1",true);
		if (SaveManager.GetInt("FailedPause" + DIFFICULTY) >= 50)
			AchievementManager.SetAchievement("PAUSE_ACHIEVEMENT_2",true);
	}

	/// <summary>
	/// Indexes seconds by the loaded scene, so it must only run in scenes whose build index is
	/// below 19; each call adds one to both the run total and that scene's slot.
	/// </summary>
	public static void AddTime() {
		totalseconds++;
		seconds[Application.loadedLevel]++;
	}

	/// <summary>
	/// Only scenes with a nonzero count and a case below are processed. A stored value of 0 means
	/// no record, so the first run always saves; after that only a lower count replaces it: with
	/// 250 stored, a run of 300 keeps 250 and a run of 200 saves 200. Leaderboard submission
	/// depends only on this run's count passing the threshold, not on whether it set a record.
	/// </summary>
	public static void UpdateTimes() {
		string DIFFICULTY = GetDifficulty();
		for(int i = 0; i < seconds.Length; i++) {
			if (seconds[i] > 0) { 
				switch(i) {
				//Intro level
				case GameManager.lvl_intro:
					if (seconds[i] < SaveManager.GetInt("IntroTime" + DIFFICULTY) || SaveManager.GetInt("IntroTime" + DIFFICULTY) == 0) {
						SaveManager.SetInt("IntroTime"+DIFFICULTY,seconds[i]);
					}
					if (Debug.isDebugBuild) Debug.Log ("Set IntroTime to " + seconds[i]);
					if (seconds[i] > 60) {
						LeaderboardManager.UpdateLeaderBoard("IntroTime" + DIFFICULTY, seconds[i]);
					}
					break;
				//Forest level
				case GameManager.lvl_forest:
					if (seconds[i] < SaveManager.GetInt("ForestTime" + DIFFICULTY) || SaveManager.GetInt("ForestTime" + DIFFICULTY) == 0) {
						SaveManager.SetInt("ForestTime"+DIFFICULTY,seconds[i]);
					}
					if (Debug.isDebugBuild) Debug.Log ("Set ForestTime to " + seconds[i]);
					if (seconds[i] > 60) {
						LeaderboardManager.UpdateLeaderBoard("ForestTime" + DIFFICULTY, seconds[i]);
					}
					// Under 300 seconds earns the achievement even when the run is too short (60
					// or less) to be sent to the leaderboard.
					if (seconds[i] < 300) {
						AchievementManager.SetAchievement("SPEED_ACHIEVEMENT_1",true);
					}
					break;
				//Facility level
				case GameManager.lvl_facility:
					if (seconds[i] < SaveManager.GetInt("FactoryTime" + DIFFICULTY) || SaveManager.GetInt("FactoryTime" + DIFFICULTY) == 0) {
						SaveManager.SetInt("FactoryTime"+DIFFICULTY,seconds[i]);
					}
					if (Debug.isDebugBuild) Debug.Log ("Set FactoryTime to " + seconds[i]);
					if (seconds[i] > 60) {
						LeaderboardManager.UpdateLeaderBoard("FactoryTime" + DIFFICULTY, seconds[i]);
					}
					if (seconds[i] < 300) {
						AchievementManager.SetAchievement("SPEED_ACHIEVEMENT_2",true);
					}
					break;
				//Kate's Fear level
				case GameManager.lvl_kate:
					// The kate scene's count is stored under the FlashbackTime keys; lvl_flashback
					// (16) has no case, so its count is not saved.
					if (seconds[i] < SaveManager.GetInt("FlashbackTime" + DIFFICULTY) || SaveManager.GetInt("FlashbackTime" + DIFFICULTY) == 0) {
						SaveManager.SetInt("FlashbackTime"+DIFFICULTY,seconds[i]);
					}
					if (Debug.isDebugBuild) Debug.Log ("Set FlashbackTime to " + seconds[i]);
					if (seconds[i] > 30) {
						LeaderboardManager.UpdateLeaderBoard("FlashbackTime" + DIFFICULTY, seconds[i]);
					}
					break;
				//Mountains level
				case GameManager.lvl_mountains:
					if (seconds[i] < SaveManager.GetInt("MountainsTime" + DIFFICULTY) || SaveManager.GetInt("MountainsTime" + DIFFICULTY) == 0) {
						SaveManager.SetInt("MountainsTime"+DIFFICULTY,seconds[i]);
					}
					if (Debug.isDebugBuild) Debug.Log ("Set MountainsTime to " + seconds[i]);
					if (seconds[i] > 30) {
						LeaderboardManager.UpdateLeaderBoard("MountainsTime" + DIFFICULTY, seconds[i]);
					}
					if (GameManager.timesBurned == 0) {
						AchievementManager.SetAchievement("FIREPROOF_ACHIEVEMENT_1",true);
					}
					break;
				case GameManager.lvl_homestead:
					if (seconds[i] < SaveManager.GetInt("HomesteadTime" + DIFFICULTY) || SaveManager.GetInt("HomesteadTime" + DIFFICULTY) == 0) {
						SaveManager.SetInt("HomesteadTime"+DIFFICULTY,seconds[i]);
					}
					if (Debug.isDebugBuild) Debug.Log ("Set HomesteadTime to " + seconds[i]);
					if (seconds[i] > 30) {
						LeaderboardManager.UpdateLeaderBoard("HomesteadTime" + DIFFICULTY, seconds[i]);
					}
					break;
				case GameManager.lvl_forest2:
					if (seconds[i] < SaveManager.GetInt("GenesisTime" + DIFFICULTY) || SaveManager.GetInt("GenesisTime" + DIFFICULTY) == 0) {
						SaveManager.SetInt("GenesisTime"+DIFFICULTY,seconds[i]);
					}
					if (Debug.isDebugBuild) Debug.Log ("Set GenesisTime to " + seconds[i]);
					if (seconds[i] > 60) {
						LeaderboardManager.UpdateLeaderBoard("GenesisTime" + DIFFICULTY, seconds[i]);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Always zeroes every per-scene count and leaves totalseconds untouched. With full true, the
	/// loop passes indices 0 to 6 once each, so each of the seven stored best times for the current
	/// difficulty is cleared exactly once.
	/// </summary>
	public static void ResetTimes(bool full=false) {
		string DIFFICULTY = string.Empty;
		if (isEasy()) {
			DIFFICULTY = "Easy";
		} else if (isHardcore()) {
			DIFFICULTY = "Hard";
		}
		for(int i = 0; i < seconds.Length; i++) {
			seconds[i] = 0;
			if (full) { 
				switch(i) {
				// These cases match indices 0 to 6, not the level constants that UpdateTimes uses.
				case 0:
					SaveManager.SetInt("IntroTime" + DIFFICULTY,0);
					break;
				case 1:
					SaveManager.SetInt("ForestTime" + DIFFICULTY,0);
					break;
				case 2:
					SaveManager.SetInt("FactoryTime" + DIFFICULTY,0);
					break;
				case 3:
					SaveManager.SetInt("FlashbackTime" + DIFFICULTY,0);
					break;
				case 4:
					SaveManager.SetInt("MountainsTime" + DIFFICULTY,0);
					break;
				case 5:
					SaveManager.SetInt("HomesteadTime" + DIFFICULTY,0);
					break;
				case 6:
					SaveManager.SetInt("GenesisTime" + DIFFICULTY,0);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Switches speaker mode only when the saved choice differs from the current mode: 0 means
	/// stereo, 1 means surround, and any other value leaves the mode unchanged.
	/// </summary>
	public static void ApplyAudioSettings() {
		if (SaveManager.HasKey("SpeakerConfig")) { 
			if (SaveManager.GetInt("SpeakerConfig") == 0 && AudioSettings.speakerMode != AudioSpeakerMode.Stereo) {
				SetAudioModeStereo();
			} else if (SaveManager.GetInt("SpeakerConfig") == 1 && AudioSettings.speakerMode != AudioSpeakerMode.Surround) {
				SetAudioModeSurround();
			}
		}
		if (SaveManager.HasKey("Volume")) {
			SetVolumeLevel(SaveManager.GetFloat("Volume"));
		}
	}

	/// <summary>
	/// Both axes get the saved sensitivity clamped to 1..5, so a saved 8 applies as 5. While the
	/// game is paused the change is deferred to a coroutine hosted on the camera script, which
	/// applies it once the game is unpaused.
	/// </summary>
	public static void ApplyGameplaySettings() {
		if (Game.values != null) { 
			MouseInverted = BaseScript.IntToBool(SaveManager.GetInt("MouseInvert"));
			if (!Game.controls.isPaused()) {
				Game.camscript.MouseSensitivity = new Vector2(Mathf.Clamp(SaveManager.GetFloat("MouseSensitivity"),1f,5f),Mathf.Clamp(SaveManager.GetFloat("MouseSensitivity"),1f,5f));
			} else {
				Game.camscript.StartCoroutine(WaitForPauseEnd());
			}
		}
	}

	/// <summary>
	/// Polls once per frame and reads the saved value only when the pause ends, so the most recent
	/// setting is applied even if several calls arrived while paused.
	/// </summary>
	private static IEnumerator WaitForPauseEnd() {
		if (running)
			yield break;
		running = true;
		while(true) {
			if (!Game.controls.isPaused()) { 
				Game.camscript.MouseSensitivity = new Vector2(Mathf.Clamp(SaveManager.GetFloat("MouseSensitivity"),1f,5f),Mathf.Clamp(SaveManager.GetFloat("MouseSensitivity"),1f,5f));
				running = false;
				yield break;
			}
			yield return null;
		}
	}

	public static void ApplyGraphicsSettings() {
		// Camera, post-effect and scene-dependent options need Game's references, so they run only
		// in a scene whose Game has woken; textures and anisotropic filtering below apply in every
		// scene, the main menu included.
		if (Game.values != null) { 
			Game.guicam.GetComponent<CameraAspect>().RefreshCameraAspect();
			Game.textcam.GetComponent<CameraAspect>().RefreshCameraAspect();
			CameraManager.ToggleCamera(Game.guicam.camera ,true);
			CameraManager.ToggleCamera(Game.crosscam.camera ,true);
	
			//Fisheye and Noise activated together
			Game.endgame.GetComponent<NoiseEffect>().enabled = true;
			Game.endgame.GetComponent<Fisheye>().enabled = true;
	
			Game.textcam.GetComponent<GammaCorrectionEffect>().enabled = false;
			Game.cam.GetComponent<GammaCorrectionEffect>().enabled = true;
			Game.cam.GetComponent<AntialiasingAsPostEffect>().enabled = true;
			Game.cam.GetComponent<AntialiasingAsPostEffect>().mode = AAMode.FXAA3Console;
	
			GraphicsOptions.Shadows();
			GraphicsOptions.TerrainDetail();
			GraphicsOptions.LightFX();
			GraphicsOptions.Vignette ();
			GraphicsOptions.MotionBlur();
			GraphicsOptions.Vsync();
		}
		GraphicsOptions.Textures();
		GraphicsOptions.Aniso();
	}

	/// <summary>
	/// Only sources playing at call time are pushed; EnableSources later plays the stack again.
	/// </summary>
	public static Stack<AudioSource> GetActiveSources() {
		Stack<AudioSource> currentlyPlaying = new Stack<AudioSource>();
		AudioSource[] audios = Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource source in audios) {
			if (source.isPlaying) {
				currentlyPlaying.Push(source);
			}
		}
		return currentlyPlaying;
	}

	public static void EnableSources(Stack<AudioSource> sources) {
		foreach (AudioSource source in sources) {
			source.Play();
		}
	}

	public static void SetAudioModeStereo() {
		if (Debug.isDebugBuild) Debug.Log ("Setting Stereo Mode");
		// Sources playing before the switch are collected and played again afterwards, so sounds
		// that were audible keep going, with Play starting each clip over.
		Stack<AudioSource> currentlyPlaying = GetActiveSources();
		AudioSettings.speakerMode = AudioSpeakerMode.Stereo;
		EnableSources(currentlyPlaying);
	}

	public static void SetAudioModeSurround() {
		if (Debug.isDebugBuild) Debug.Log ("Setting Surround Mode");
		Stack<AudioSource> currentlyPlaying = GetActiveSources();
		AudioSettings.speakerMode = AudioSpeakerMode.Surround;
		EnableSources(currentlyPlaying);
	}

	public static void SetVolumeLevel(float level) {
		AudioListener.volume = level;
	}

	/// <summary>
	/// Difficulty 2 is hardcore and 0 is easy; any other value is neither, which gives the empty
	/// key suffix.
	/// </summary>
	public static bool isHardcore() {
		return (SaveManager.GetInt("Difficulty") == 2);
	}

	public static bool isEasy() {
		return (SaveManager.GetInt("Difficulty") == 0);
	}

	public static bool VREnabled() {
		return Game.IntToBool(SaveManager.GetInt("VREnabled"));
	}

	/// <summary>
	/// -1 flips the stored flag and any other value is stored as given; because VREnabled reads the
	/// flag through IntToBool, only 1 counts as on.
	/// </summary>
	public static void ToggleVR(int val= -1) {
		if (val == -1) { 
			SaveManager.SetInt("VREnabled",Game.BoolToInt(!Game.IntToBool(SaveManager.GetInt("VREnabled"))));
		} else {
			SaveManager.SetInt("VREnabled",val);
		}
	}

	public static bool AutoVsync() {
		return false;
	}

}
