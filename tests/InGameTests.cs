/*
 * Drives in-game scenes through the GameTest harness's text scripts and checks the game's static
 * managers, saved keys and Steam stats: level start, the pause menu, the flashlight and HUD, and
 * readable pages and notes. Each script is a newline-separated list of commands such as object,
 * add, set, move, tap, run and click. The tests build these scripts from the string constants and
 * from Readable, then pass them to Play or Run. The constructor clears the static state the tests
 * write to, so no test depends on the values another one left behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>In game: level start, pause menu, flashlight and HUD, pages and notes.</summary>
public class InGameTests : GameTest
{
	/// <summary>
	/// Object path and component name joined as the target of a set command, so "set " + Light + "
	/// field value" changes a field on the player's flashlight component.
	/// </summary>
	const string Light = "\"FPS/Main Camera/Flashlight\" inventory_player_flashlight";
	/// <summary>
	/// The first Interact tap opens the readable in front of the player and the second closes it.
	/// The run steps between them give each tap time to take effect.
	/// </summary>
	const string Read = "tap Interact\nrun 0.3\ntap Interact\nrun 0.5";
	/// <summary>
	/// Page cb_01 as a plain readable. Tests append it to a level script and collect it with Read.
	/// </summary>
	static readonly string Page = Readable("cb_01", "interaction_player_readable");

	// A readable two metres in front of the player, in reach of the interact input.
	static string Readable(string name, string type)
	{
		// Next to the readable component, the object gets a renderer and a box collider. Every
		// command ends in a newline so the returned text can be joined to further script lines.
		return "object " + name + "\nadd " + name + " Renderer\nadd " + name + " BoxCollider\nadd " + name + " " + type + "\nmove " + name + " 0,0,2\n";
	}
	/// <summary>
	/// Ends partway through an add command. The caller appends a component name, which yields a
	/// clickable button B under the pause menu's MAIN object.
	/// </summary>
	const string Button = "object Intro/MAIN/B\nadd Intro/MAIN/B Renderer\nadd Intro/MAIN/B BoxCollider\nadd Intro/MAIN/B ";

	/// <summary>
	/// The Steam stats object whose StatValues and Achievements the tests read. It is static, so
	/// its values carry over between tests unless they are cleared.
	/// </summary>
	static ManagedSteam.SteamStats Stats { get { return Steamworks.SteamInterface.Stats; } }

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. It resets the
	/// stats, the achievements, the per-level seconds and the listener's volume and pause state.
	/// </summary>
	public InGameTests()
	{
		Stats.StatValues.Clear();
		Stats.Achievements.Clear();
		System.Array.Clear(GameManager.seconds, 0, GameManager.seconds.Length);
		AudioListener.volume = 1f;
		AudioListener.pause = false;
	}

	/// <summary>
	/// Looked up through Get on every access, so it reflects whichever scene is loaded at the time.
	/// </summary>
	controls_player_manager Controls { get { return Get<controls_player_manager>("Intro"); } }
	/// <summary>
	/// The text the GUIManager on GUITextCam currently shows. Tests compare it with message keys
	/// such as findclues, progress or item.
	/// </summary>
	string Message { get { return Get<GUIManager>("GUITextCam").message; } }

	// ---- level start ----

	[Fact]
	public void LevelStartAppliesSettingsSetsUpTheForestAndAutosaves()
	{
		SaveManager.SetFloat("Volume", 0.4f);
		// Level 6 starts with 50 seconds recorded so that the reset to 0 on a fresh start can be
		// seen.
		GameManager.seconds[6] = 50;
		Play(6);
		Run("run 0.1");
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.Equal(AAMode.FXAA3Console, Get<AntialiasingAsPostEffect>("FPS/Main Camera").mode);
		Assert.Equal(0, GameManager.seconds[6]);
		Assert.Equal(1, Stats.StatValues["FOREST_TIMES_PLAYED"]);
		Assert.Equal("findclues", Message);
		Assert.True(inventory_player_manager.HasItem("Flashlight"));
		Assert.True(Game.flashlight.isOn());
		// The autosave writes the level 6 visit flag and the volume to PlayerPrefs as strings, "1"
		// and "0.4".
		Assert.Equal("1", PlayerPrefs.GetString("6"));
		Assert.Equal("0.4", PlayerPrefs.GetString("Volume"));
	}

	// The progress screen shows on the first visit of a level only (level 17 sets nothing else up).
	[Theory]
	[InlineData(false, "progress")]
	[InlineData(true, "")]
	public void FirstVisitShowsTheProgressScreen(bool visited, string message)
	{
		if (visited) SaveManager.SetInt("17", 1);
		Play(17);
		Assert.Equal(message, Message);
		// In both rows the level is marked as visited once it has loaded.
		Assert.Equal(1, SaveManager.GetInt("17"));
	}

	/// <summary>
	/// Retry 1 moves the player to the object named Teleport and retry n to TeleportN. The script
	/// has no Teleport2, so retry 2 leaves the player at x 0. The retry value is consumed, and the
	/// level's seconds are kept rather than reset.
	/// </summary>
	[Theory]
	[InlineData(1, 10f)]
	[InlineData(3, 30f)]
	[InlineData(2, 0f)]
	public void CheckpointRetryTeleportsToTeleportN(int retry, float x)
	{
		GameManager.retry = retry;
		GameManager.seconds[6] = 50;
		Play(6, "object Teleport\nmove Teleport 10,0,0\nobject Teleport3\nmove Teleport3 30,0,0");
		Assert.Equal(x, Find("FPS").transform.position.x);
		Assert.Equal(0, GameManager.retry);
		Assert.True(GameManager.seconds[6] >= 50);
	}

	// The light manager runs with no exclude list set: far lights fade out, near ones stay.
	[Fact]
	public void LightManagerFadesOutLightsFarFromThePlayer()
	{
		// Far sits 100 units away along z. Near is left where it was created.
		Play(6, "object Far\nadd Far Light\nmove Far 0,0,100\nobject Near\nadd Near Light\nobject Lights\nadd Lights LightManager");
		Run("run 1.5");
		Assert.Equal(0f, Get<Light>("Far").intensity);
		Assert.Equal(1f, Get<Light>("Near").intensity);
	}

	// ---- pause menu ----

	[Fact]
	public void PauseAtFullSanityAndReturn()
	{
		Play(6);
		Run("run 0.5\ntap \"Show Menu\"\nrun 0.2");
		Assert.True(Controls.isPaused());
		// Pausing scales time down to 0.0001 rather than to zero.
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(Find("Intro/MAIN").activeSelf);
		Assert.True(Get<Camera>("GUIPauseCam").enabled);
		Assert.True(AudioListener.pause);
		// A key set while paused appears in PlayerPrefs after Return, which shows that leaving the
		// pause menu saves.
		SaveManager.SetInt("probe", 1);
		Run("click Intro/MAIN/Return\nrun 0.2");
		Assert.False(Controls.isPaused());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("Intro/MAIN").activeSelf);
		Assert.False(AudioListener.pause);
		Assert.Equal("1", PlayerPrefs.GetString("probe"));
	}

	/// <summary>
	/// Sanity 99 makes the pause fail. Each difficulty counts failures under its own key. Easy
	/// going from 0 to 1 gives no achievement, normal going from 9 to 10 gives the first, and hard
	/// going from 49 to 50 gives both.
	/// </summary>
	[Theory]
	[InlineData(0, "FailedPauseEasy", 0, false, false)]
	[InlineData(1, "FailedPause", 9, true, false)]
	[InlineData(2, "FailedPauseHard", 49, true, true)]
	public void PauseBelowFullSanityFailsAndCounts(int difficulty, string key, int before, bool first, bool second)
	{
		SaveManager.SetInt("Difficulty", difficulty);
		SaveManager.SetInt(key, before);
		Play(6, "set \"FPS/Main Camera\" PlayerScript Sanity 99");
		Run("run 0.2\ntap \"Show Menu\"\nrun 0.2");
		Assert.False(Controls.isPaused());
		Assert.Equal(before + 1, SaveManager.GetInt(key));
		Assert.Equal(first, Stats.Achievements.Contains("PAUSE_ACHIEVEMENT_1"));
		Assert.Equal(second, Stats.Achievements.Contains("PAUSE_ACHIEVEMENT_2"));
		// SaveToSteam copies the FailedPause key into the FAILED_PAUSES stat, so the stat equals
		// whatever GetInt returns for that key in each row.
		SteamCloudManager.SaveToSteam();
		Assert.Equal(SaveManager.GetInt("FailedPause"), Stats.StatValues["FAILED_PAUSES"]);
	}

	[Fact]
	public void NoPauseNorFailedPauseWhenNotPauseable()
	{
		// With pauseable off, the Show Menu tap neither pauses the game nor counts a failed pause.
		Play(6, "set Intro controls_player_manager pauseable false");
		Run("run 0.2\ntap \"Show Menu\"\nrun 0.2");
		Assert.False(Controls.isPaused());
		Assert.False(SaveManager.HasKey("FailedPauseEasy"));
	}

	[Theory]
	[InlineData("pausemenu_options", "OPTIONS_GAMEPLAY")]
	[InlineData("pausemenu_scrapbook", "EXTRAS_SCRAPBOOK")]
	public void PauseMenuButtonOpensItsMenu(string button, string menu)
	{
		// OPTIONS_GAMEPLAY is created inactive so the options button has a menu to open.
		Play(6, "object Intro/OPTIONS_GAMEPLAY inactive\n" + Button + button);
		Run("run 0.2\ntap \"Show Menu\"\nrun 0.2\nhover Intro/MAIN/B\nclick Intro/MAIN/B\nrun 0.1");
		Assert.Same(Find("Intro/" + menu), Get<menu_manager>("Intro").activeMenu);
		Assert.False(Find("Intro/MAIN").activeSelf);
		// The button is hovered before the click, and its material is left at alpha 0.3 once its
		// menu has opened.
		Assert.Equal(0.3f, Get<Renderer>("Intro/MAIN/B").material.color.a);
	}

	// The popup asks first: crouch cancels it and the game stays paused; select on the pad confirms.
	[Theory]
	[InlineData("pausemenu_mainmenu", 4, false)]
	[InlineData("pausemenu_exit", 6, true)]
	public void PauseMenuLeavesOnlyAfterThePopupIsConfirmed(string button, int level, bool quit)
	{
		// Pad mode is switched on before the level loads.
		Run("joystick on");
		Play(6, Button + button);
		// The first click only opens the popup: a second later the level is still 6 and no quit
		// has been requested.
		Run("run 0.2\ntap \"Show Menu\"\nrun 0.2\nclick Intro/MAIN/B\nrun 1");
		Assert.True(GlobalMessagePopup.isActive);
		Assert.Equal(6, Application.loadedLevel);
		Assert.False(EngineHost.QuitRequested);
		Run("tap Crouch\nrun 0.1");
		Assert.False(GlobalMessagePopup.isActive);
		Assert.True(Controls.isPaused());
		// The second click opens the popup again. After select, the main menu button loads level
		// 4, and the exit button stays on level 6 but requests a quit.
		Run("click Intro/MAIN/B\nrun 0.1\ntap \"Joystick Select\"\nrun 4");
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(quit, EngineHost.QuitRequested);
	}

	// ---- flashlight and HUD ----

	[Fact]
	public void FlashlightItemTurnsTheBeamOnAndOff()
	{
		// Level 6 starts with the flashlight item switched on at intensity 1. A Flashlight tap
		// switches it off and sets the intensity to 0.
		Play(6);
		inventory_player_flashlight f = Game.flashlight;
		Assert.True(f.isOn());
		Assert.Equal(1f, f.light.intensity);
		Run("tap Flashlight\nrun 0.5");
		Assert.False(f.isOn());
		Assert.Equal(0f, f.light.intensity);
	}

	// Three taps: on, off and on again.
	[Theory]
	[InlineData(100f, 0.5f, true, "progress", 1)]
	[InlineData(30f, 0.6f, true, "progress", 1)]
	[InlineData(0f, 0f, false, "flashlightdead", 1)]
	[InlineData(30f, 0.6f, true, "progress", 3)]
	public void RaisedBeamFollowsTheBattery(float battery, float intensity, bool on, string message, int taps)
	{
		// On level 8, fBatteryLife is set before the taps. Battery 100 gives intensity 0.5 and
		// battery 30 gives 0.6, both with the progress message. An empty battery leaves the beam
		// off and shows flashlightdead. Three taps end in the same state as one tap.
		Play(8, "set " + Light + " fBatteryLife " + battery);
		for (int i = 0; i < taps; i++) Run("run 0.1\ntap Flashlight\nrun 0.5");
		Assert.Equal(on, Game.flashlight.isOn());
		// Compared to three decimal places.
		Assert.Equal(intensity, Game.flashlight.light.intensity, 3);
		Assert.Equal(message, Message);
	}

	[Fact]
	public void WithoutTheItemTheFlashlightStaysOff()
	{
		// Level 17 does not hand out the item, so the tap leaves the light off and shows
		// noflashlight.
		Play(17);
		Run("run 0.1\ntap Flashlight\nrun 0.5");
		Assert.False(Game.flashlight.isOn());
		Assert.Equal("noflashlight", Message);
	}

	[Theory]
	[InlineData(2, 0f, false)]
	[InlineData(1, 3f, true)]
	public void OnlyHardcoreDrainsTheBatteryUntilTheLightDies(int difficulty, float left, bool on)
	{
		// Battery 3, draining one percent every 0.1 seconds, would run out in 0.3 seconds. On
		// difficulty 2 it reaches 0 and the light goes off within the two seconds. On difficulty 1
		// it stays at 3.
		SaveManager.SetInt("Difficulty", difficulty);
		Play(6, "set " + Light + " fBatteryLife 3\nset " + Light + " fTimeToDrainOnePercent 0.1");
		Run("run 2");
		Assert.Equal(left, Game.flashlight.fBatteryLife);
		Assert.Equal(on, Game.flashlight.isOn());
	}

	[Fact]
	public void LineModeNarrowsTheBeamAndBackRestoresIt()
	{
		Play(6);
		Light l = Game.flashlight.light;
		// ToggleMode switches between two beams: line mode sets intensity 2, spot angle 15 and
		// range 250, and a second call restores 1, 50 and 200.
		Game.flashlight.ToggleMode();
		Assert.True(Game.flashlight.isLined());
		Assert.Equal(new[] { 2f, 15f, 250f }, new[] { l.intensity, l.spotAngle, l.range });
		Game.flashlight.ToggleMode();
		Assert.False(Game.flashlight.isLined());
		Assert.Equal(new[] { 1f, 50f, 200f }, new[] { l.intensity, l.spotAngle, l.range });
	}

	[Fact]
	public void BatteryBarShowsTheBatteryLeft()
	{
		// A HUD flashlight with 40 battery scales the BatteryLife object on x, and the indicator's
		// texture, to 40 / 100 = 0.4.
		Play(6, @"object ""Hud/Player Flashlight""
object Hud/V-Light
add Hud/V-Light Renderer
add ""Hud/Player Flashlight"" Light
add ""Hud/Player Flashlight"" inventory_player_flashlight
set ""Hud/Player Flashlight"" inventory_player_flashlight fBatteryLife 40
object BatteryLife/BatteryLifeIndicator
add BatteryLife/BatteryLifeIndicator Renderer
add BatteryLife hud_player_batterylife");
		Assert.Equal(0.4f, Find("BatteryLife").transform.localScale.x, 3);
		Assert.Equal(0.4f, Get<Renderer>("BatteryLife/BatteryLifeIndicator").material.mainTextureScale.x, 3);
	}

	[Fact]
	public void HudFadesInAndOut()
	{
		// ToggleHudDisplay fades the alpha of Hud's children. After 0.8 seconds it is about
		// halfway, by 2.3 seconds it is fully in, and within 2 seconds of a second toggle it is
		// back out.
		Play(6, "object Hud/A\nadd Hud/A Renderer\nadd Hud hud_player_displaytoggle");
		Renderer r = Get<Renderer>("Hud/A");
		Run("send Hud ToggleHudDisplay\nrun 0.8");
		Assert.InRange(r.material.color.a, 0.3f, 0.7f);
		Run("run 1.5");
		Assert.True(r.material.color.a >= 0.99f);
		Run("send Hud ToggleHudDisplay\nrun 2");
		Assert.True(r.material.color.a <= 0.01f);
	}

	[Fact]
	public void DyingFlashlightShutsTheDoorFlickersAndDies()
	{
		// Entering the trigger barricades the door, turns it to about 91 degrees, disables the
		// trigger's collider and adds a flicker to the flashlight, which stays on. One second
		// later the battery is 0 and the light is off.
		Play(6, "object Door\nadd Door interaction_player_doorState\nobject Dies\nadd Dies BoxCollider\nadd Dies FlashlightDies\nset Dies FlashlightDies closeDoor @Door");
		Run("enter Dies\nrun 1.5");
		Assert.True(Get<interaction_player_doorState>("Door").bIsBarricaded);
		Assert.Equal(91f, Find("Door").transform.eulerAngles.y, 1);
		Assert.False(Get<Collider>("Dies").enabled);
		Assert.NotNull(Game.flashlight.GetComponent<light_effects_flicker>());
		Assert.True(Game.flashlight.isOn());
		Run("run 1");
		Assert.Equal(0f, Game.flashlight.fBatteryLife);
		Assert.False(Game.flashlight.light.enabled);
		Assert.False(Game.flashlight.isOn());
	}

	// ---- pages and notes ----

	// The pause menu's scrapbook may be hidden when the level loads, so the page finds no menu.
	[Theory]
	[InlineData("")]
	[InlineData(" inactive")]
	public void ReadingAPageCollectsIt(string book)
	{
		// Rig's Scrapbook Menu line is rewritten to end with " inactive" or with nothing. The page
		// and the level 6 start are appended after it, and run 1 lets the level settle before the
		// first tap.
		Run("scene 6\n" + Rig.Replace("Scrapbook Menu\"\n", "Scrapbook Menu\"" + book + "\n") + Page + "play 6\nrun 1");
		Run("tap Interact\nrun 0.3");
		// While the page is open, the player cannot pause and the page is parked at y -500.
		// Closing it restores pausing, disables the readable, shows item and saves cb_01.
		Assert.False(Controls.pauseable);
		Assert.Equal(-500f, Find("cb_01").transform.position.y);
		Run("tap Interact\nrun 0.5");
		Assert.True(Controls.pauseable);
		Assert.False(Get<interaction_player_readable>("cb_01").enabled);
		Assert.Equal("item", Message);
		Assert.Equal("1", PlayerPrefs.GetString("cb_01"));
	}

	// Pages count from cb_00 up to the first one missing; page 13 always counts.
	[Theory]
	[InlineData(11, false, false, false)]
	[InlineData(12, false, true, false)]
	[InlineData(50, false, true, true)]
	[InlineData(50, true, false, false)]
	public void CollectorAchievementsCountAnUnbrokenRun(int last, bool readBefore, bool first, bool second)
	{
		// Every page from cb_00 to last is marked read except cb_01, which Page collects, and
		// cb_13. Reading cb_01 then completes the run. With last 11 nothing is earned, with 12 the
		// first achievement is earned, and with 50 both are.
		for (int i = 0; i <= last; i++)
			if (i != 1 && i != 13) SaveManager.SetInt("cb_" + i.ToString("00"), 1);
		// If cb_01 was already read, reading it again earns neither achievement, even with pages
		// up to cb_50 saved.
		if (readBefore) SaveManager.SetInt("cb_01", 1);
		Play(6, Page);
		Run(Read);
		Assert.Equal(first, Stats.Achievements.Contains("COLLECTOR_ACHIEVEMENT_1"));
		Assert.Equal(second, Stats.Achievements.Contains("COLLECTOR_ACHIEVEMENT_2"));
	}

	[Theory]
	[InlineData("Notebook", "CR")]
	[InlineData("CR", "Notebook")]
	public void BothStoryNotesReadShowKate(string firstNote, string secondNote)
	{
		// Each note is wired to the other note and to Kate, Charlie and the stairs. The second
		// note starts 50 units away, and the two swap places after the first read, so each read
		// happens with one note in reach.
		string lines = Readable("Notebook", "BurntNotebook") + Readable("CR", "CRFinal") + "object Kate inactive\nobject Charlie\nobject Stairs\n"
			+ "set Notebook BurntNotebook crfinal @CR\nset CR CRFinal burntnotebook @Notebook\nmove " + secondNote + " 0,0,50\n";
		foreach (string n in new[] { "Notebook BurntNotebook", "CR CRFinal" })
			lines += "set " + n + " kate @Kate\nset " + n + " charlie @Charlie\nset " + n + " stairCollision @Stairs\n";
		Play(6, lines);
		Run(Read + "\nmove " + firstNote + " 0,0,50\nmove " + secondNote + " 0,0,2");
		Assert.False(Find("Kate").activeSelf);
		Run(Read);
		// Kate appears, and Charlie and the stairs are hidden, only after both notes have been
		// read, in either order.
		Assert.True(Find("Kate").activeSelf);
		Assert.False(Find("Charlie").activeSelf);
		Assert.False(Find("Stairs").activeSelf);
	}

	[Fact]
	public void IntroTransitionPlaysTheVideoThenLoadsTheNextLevel()
	{
		// The note also carries an audio clip and a video that leads to level 7. After it is read,
		// the main camera is off and the clip is playing. Four seconds later level 7 is loaded.
		Play(6, Readable("Note", "IntroTransitionScript") + "add Note AudioSource\nset Note AudioSource clip asset movie\nadd Note Video\nset Note Video nextLevel 7");
		Run(Read + "\nrun 1.1");
		Assert.False(Get<Camera>("FPS/Main Camera").enabled);
		Assert.True(Get<AudioSource>("Note").isPlaying);
		Run("run 4");
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void PageSpawnPlacesPagesApartAndMakesThemClassic()
	{
		// Two page prefabs, P1 and P2, and three spawn points tagged Finish at x 0, 10 and 100.
		// After the spawn no Finish-tagged object remains, both pages are classic pages, and they
		// stand at least 60 apart. That rules out using the points at 0 and 10 together.
		string lines = "";
		foreach (string p in new[] { "P1", "P2" })
			lines += "object " + p + "\nadd " + p + " Renderer\nadd " + p + " interaction_player_page\nprefab Prefabs/ForestPages/" + p + " " + p + "\n";
		foreach (string s in new[] { "0,0,0", "10,0,0", "100,0,0" })
			lines += "object S" + s + "\ntag S" + s + " Finish\nmove S" + s + " " + s + "\n";
		Play(6, lines + "object Spawner\nadd Spawner PageSpawn");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Finish"));
		interaction_player_page[] pages = Object.FindObjectsOfType<interaction_player_page>();
		Assert.Equal(2, pages.Length);
		Assert.All(pages, p => Assert.IsType<interaction_player_classicpage>(p));
		Assert.True(Vector3.Distance(pages[0].transform.position, pages[1].transform.position) >= 60f);
	}
}
