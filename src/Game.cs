/*
 * Caches scene objects and their components in static fields when a gameplay scene wakes, so other
 * scripts and GameManager can reach the camera, player, controls, GUI cameras and enemy scripts
 * without searching the scene. Awake does nothing on the main menu scene, which leaves every
 * static field as it was. Load turns off pausing and resolves a loading screen once. It then
 * records the level index in GameManager.lvl_current and hands that index and the transition
 * options to the loading screen. Small helpers convert between bool and int for saved settings.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	/// <summary>
	/// Assigned only after every lookup in Awake has run without throwing, so GameManager treats a
	/// non-null value as a sign that the other fields were filled for this scene.
	/// </summary>
	public static Game values;

	//Extra Objects
	[System.NonSerialized] public static AudioEngine audioEngine;
	[System.NonSerialized] public static PlayerScript view;
	[System.NonSerialized] public static vp_FPSController mover;
	[System.NonSerialized] public static vp_FPSPlayer controller;
	[System.NonSerialized] public static vp_FPSCamera camscript;
	[System.NonSerialized] public static SlenderMan slender;
	[System.NonSerialized] public static Chaser chaser;
	[System.NonSerialized] public static ChaserV2 chaserv2;
	[System.NonSerialized] public static GUIManager gamegui;
	[System.NonSerialized] public static IntroScript startgame;
	[System.NonSerialized] public static LoseScript endgame;
	[System.NonSerialized] public static Glitch glitch;
	[System.NonSerialized] public static Light sun;
	[System.NonSerialized] public static interaction_player_control interaction;
	[System.NonSerialized] public static inventory_player_flashlight flashlight;
	[System.NonSerialized] public static controls_player_manager controls;
	[System.NonSerialized] public static DenserFog fog;
	[System.NonSerialized] public static LoadingScreen loader;
	[System.NonSerialized] public static AmbientScript ambiance;

	//Game Objects
	[System.NonSerialized] public static GameObject intro;
	[System.NonSerialized] public static GameObject cam;
	[System.NonSerialized] public static GameObject wepcam;
	[System.NonSerialized] public static GameObject guicam;
	[System.NonSerialized] public static GameObject crosscam;
	[System.NonSerialized] public static GameObject textcam;
	[System.NonSerialized] public static GameObject player;
	[System.NonSerialized] public static GameObject gamelogic;
	[System.NonSerialized] public static GameObject dummyFPS;
	[System.NonSerialized] public static GameObject OVRTheatre;
	[System.NonSerialized] public static GameObject MovieTheatre;

	public void Awake () {
		if (Application.loadedLevel == GameManager.lvl_mainMenu) return;

		// A slash in the name makes Find follow the hierarchy path. The results for Intro, FPS,
		// FPS/Main Camera, GUITextCam and YouLose are dereferenced below, so those objects must
		// exist in every non-menu scene or Awake throws before values is set.
		intro = GameObject.Find ("Intro");
		cam = GameObject.Find ("FPS/Main Camera");
		wepcam = GameObject.Find ("FPS/Main Camera/WeaponCamera");
		guicam = GameObject.Find ("GUICam");
		crosscam = GameObject.Find ("GUICrossCam");
		textcam = GameObject.Find ("GUITextCam");
		player = GameObject.Find ("FPS");
		gamelogic = GameObject.Find ("Game Logic");
		dummyFPS = GameObject.Find ("DummyFPS");
		OVRTheatre = GameObject.Find ("OVRTheatre");
		MovieTheatre = GameObject.Find ("MovieTheatre");
		endgame = GameObject.Find ("YouLose").GetComponent<LoseScript>();

		flashlight = cam.GetComponentInChildren<inventory_player_flashlight>();
		mover = player.GetComponent<vp_FPSController>();
		controller = player.GetComponent<vp_FPSPlayer>();
		camscript = cam.GetComponent<vp_FPSCamera>();
		view = cam.GetComponent<PlayerScript>();
		interaction = cam.GetComponent<interaction_player_control>();
		controls = intro.GetComponent<controls_player_manager>();
		startgame = intro.GetComponent<IntroScript>();
		gamegui = textcam.GetComponent<GUIManager>();
		glitch = intro.GetComponent<Glitch>();
		fog = intro.GetComponent<DenserFog>();
		audioEngine = intro.GetComponent<AudioEngine>();
		ambiance = player.transform.FindChild("AmbientSounds").GetComponent<AmbientScript>();

		// Sun, SlenderMan and Chaser are optional; when one is absent, its static field is not
		// reassigned and keeps whatever it held before this scene.
		if (GameObject.Find("Sun")) sun = GameObject.Find ("Sun").light;
		if (GameObject.Find("SlenderMan")) slender = GameObject.Find ("SlenderMan").GetComponent<SlenderMan>();
		if (GameObject.Find("Chaser")) { 
			chaser = GameObject.Find ("Chaser").GetComponent<Chaser>();
			chaserv2 = GameObject.Find ("Chaser").GetComponent<ChaserV2>();
		}
		values = this;
	}

	public static void Load(int index, LoadingScreen.loadScreens loadScreen = LoadingScreen.loadScreens.DEFAULT, bool fadeVolume=true, float fadeSpeed = 0.01f, float delay = 0, bool showTip=true, string customTip="") {
		if (controls != null) {
			if (controls.isPaused())
				controls.TogglePauseGame (false);
			controls.pauseable = false;
		}
		// The Unity null check also treats a destroyed loader as missing, so a fresh one is looked
		// up once it is gone; otherwise the cached one is reused.
		if (loader == null) {
			if (startgame != null) { 
				loader = startgame.loadercache;
			} else {
				loader = GameObject.Find("Loader").GetComponent<LoadingScreen>();
			}
		}
		GameManager.lvl_current = index;
		loader.Load (index, loadScreen, fadeVolume, fadeSpeed, delay, showTip, customTip);
	}

	public static int BoolToInt(bool value) {
		if (value)
			return 1;
		return 0;
	}
	
	/// <summary>
	/// Only 1 maps to true, so a stored 2 or -1 reads as false.
	/// </summary>
	public static bool IntToBool(int num) {
		if (num == 1)
			return true;
		return false;
	}
	
	public static bool IntMatchAsBool(int match, int to) {
		if (match == to)
			return true;
		return false;
	}

}
