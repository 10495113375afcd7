/*
 * Gives each test its own temporary folder for prefs and cloud saves, clears the game's statics,
 * sends console output to log and builds a SceneScript that has already run the Loader lines. The
 * string constants are scene script text that subclasses join as "scene N\n" + text + extra lines;
 * Scrapbook is shared by the main menu and the level rig. Dispose puts the console back and
 * removes the folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, fresh saves and the game's shared statics reset for every test; the scenes are
/// built from the same script lines as the example's demo.
/// </summary>
public abstract class GameTest : IDisposable
{
	// The shared Loader prefab every level's IntroScript instantiates.
	public const string Loader = @"object Loader
add Loader LoadingScreen
prefab Prefabs/Loader Loader
";

	// The scrapbook menu of the main menu and the pause menu.
	public const string Scrapbook = @"object ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu""
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu"" AudioSource
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu"" scrapbook_manager
object ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - ArrowLeft""
object ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - ArrowRight""
object ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - View/Icon""
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - View"" Renderer
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Button - View/Icon"" Renderer
object ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Info""
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Info"" Renderer
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Info"" TextMesh
object ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Empty""
add ""Intro/EXTRAS_SCRAPBOOK/Scrapbook Menu/Empty"" Renderer
";

	// The main menu (level 4): call as "scene 4\n" + Menu.
	public const string Menu = @"object Intro
add Intro Camera
add Intro AudioEngine
add Intro menu_manager
add Intro IntroScript
object GUICam
add GUICam Camera
object GUITextCam
add GUITextCam Camera
add GUITextCam GUIManager
# menu MAIN: a stage tile (locked until the forest was visited) and two menu items
object Intro/MAIN/Forest
add Intro/MAIN/Forest Renderer
add Intro/MAIN/Forest BoxCollider
add Intro/MAIN/Forest stagemenu_forest
object Intro/MAIN/Options
add Intro/MAIN/Options Renderer
add Intro/MAIN/Options menu_base
set Intro/MAIN/Options menu_base menu OPTIONS_GAMEPLAY
object Intro/MAIN/Scrapbook
add Intro/MAIN/Scrapbook Renderer
add Intro/MAIN/Scrapbook menu_base
set Intro/MAIN/Scrapbook menu_base menu EXTRAS_SCRAPBOOK
# menu OPTIONS_GAMEPLAY: the VSync setting
object Intro/OPTIONS_GAMEPLAY inactive
object Intro/OPTIONS_GAMEPLAY/Hoverer
object Intro/OPTIONS_GAMEPLAY/VSync
add Intro/OPTIONS_GAMEPLAY/VSync Renderer
add Intro/OPTIONS_GAMEPLAY/VSync optionsmenu_vsync
object Intro/OPTIONS_GAMEPLAY/VSync/Label
add Intro/OPTIONS_GAMEPLAY/VSync/Label TextMesh
# menu EXTRAS_SCRAPBOOK: the scrapbook of collected pages
object Intro/EXTRAS_SCRAPBOOK inactive
" + Scrapbook;

	// The player rig and the game's logic of a playable level: "scene N\n" + Rig + the level's own objects.
	public const string Rig = @"object Sun
add Sun Light
# the player rig
object FPS
add FPS BoxCollider
add FPS vp_FPSController
add FPS vp_FPSPlayer
object FPS/AmbientSounds
add FPS/AmbientSounds AmbientScript
object ""FPS/Main Camera""
add ""FPS/Main Camera"" Camera
add ""FPS/Main Camera"" vp_FPSCamera
add ""FPS/Main Camera"" PlayerScript
add ""FPS/Main Camera"" interaction_player_control
add ""FPS/Main Camera"" GammaCorrectionEffect
add ""FPS/Main Camera"" AntialiasingAsPostEffect
object ""FPS/Main Camera/WeaponCamera""
add ""FPS/Main Camera/WeaponCamera"" Camera
add ""FPS/Main Camera/WeaponCamera"" GammaCorrectionEffect
add ""FPS/Main Camera/WeaponCamera"" Vignetting
object ""FPS/Main Camera/Flashlight""
add ""FPS/Main Camera/Flashlight"" Light
add ""FPS/Main Camera/Flashlight"" inventory_player_flashlight
object ""FPS/Main Camera/V-Light""
add ""FPS/Main Camera/V-Light"" Renderer
# the game's logic and effects on ""Intro""
object Intro
add Intro controls_player_manager
add Intro IntroScript
add Intro Glitch
add Intro DenserFog
add Intro AudioEngine
add Intro menu_manager
# the pause menus, hidden once the level has started: MAIN with its buttons, and the scrapbook (a page looks it up)
object Intro/MAIN
object Intro/MAIN/Return
add Intro/MAIN/Return Renderer
add Intro/MAIN/Return BoxCollider
add Intro/MAIN/Return pausemenu_return
object Intro/MAIN/MainMenu
add Intro/MAIN/MainMenu Renderer
add Intro/MAIN/MainMenu BoxCollider
add Intro/MAIN/MainMenu pausemenu_mainmenu
" + Scrapbook + @"# the cameras of the HUD, the pause menu and the loss screen
object GUICam
add GUICam Camera
add GUICam CameraAspect
object GUICrossCam
add GUICrossCam Camera
add GUICrossCam NoiseEffect
add GUICrossCam Fisheye
object GUITextCam
add GUITextCam Camera
add GUITextCam CameraAspect
add GUITextCam GUIManager
add GUITextCam GammaCorrectionEffect
object GUIPauseCam
add GUIPauseCam Camera
object ""Game Logic""
object DummyFPS
object YouLose
add YouLose Camera
add YouLose NoiseEffect
add YouLose Fisheye
add YouLose LoseScript
object YouLose/RetryMenu
object YouLose/Spotlight
add YouLose/Spotlight Light
";

	/// <summary>
	/// Receives all console output, both as Console.Out and as the SceneScript's writer, so tests
	/// can search it for lines such as level loads.
	/// </summary>
	protected readonly StringWriter log = new StringWriter();
	protected readonly SceneScript scene;
	protected readonly string folder;
	/// <summary>
	/// Console.Out as it was before the constructor redirected it, put back in Dispose.
	/// </summary>
	readonly TextWriter output = Console.Out;

	protected GameTest()
	{
		// A new GUID in "N" form, 32 hex digits, keeps each test's folder apart, so saved prefs or
		// cloud files never reach the next test.
		folder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		EngineHost.PrefsPath = Path.Combine(folder, "prefs.txt");
		Steamworks.SteamInterface.Cloud.Folder = folder;
		// These statics live for the whole process; clearing them here means nothing a previous
		// test set carries over.
		SaveManager.playerPref = null;
		GameManager.loading = false;
		GameManager.retry = 0;
		// Redirected before the scene is built, so output during the Loader setup already lands in
		// log.
		Console.SetOut(log);
		scene = new SceneScript(log);
		// Runs once per test before any other scene line, so the Loader prefab exists whichever
		// level a test plays first.
		scene.Run(Loader);
	}

	/// <summary>Runs script lines (scene definitions, play, input, run ...).</summary>
	protected void Run(string script) { scene.Run(script); }

	/// <summary>Defines level N as the rig plus the given lines, loads it and runs a second.</summary>
	protected void Play(int level, string extra = "")
	{
		// For example, Play(6) runs "scene 6", the rig, the extra lines, "play 6" and then one
		// second.
		Run("scene " + level + "\n" + Rig + extra + "\nplay " + level + "\nrun 1");
	}

	protected GameObject Find(string path) { return scene.Find(path); }

	protected T Get<T>(string path) where T : Component { return scene.Find(path).GetComponent<T>(); }

	public virtual void Dispose()
	{
		Console.SetOut(output);
		// Only IOException is caught, so a file still open leaves the folder behind without
		// failing the test; any other exception still propagates.
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}
}
