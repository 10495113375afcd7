/*
 * Handles the player's in-game keys and the pause state. Awake collects the gamma effects, pause
 * camera and menu manager from inherited references; Start turns the pause camera off, hides the
 * main menu and, after 0.2 s, starts the Controls coroutine, which polls each frame for
 * flashlight, HUD, menu and editor debug keys. TogglePauseGame swaps menu and game GUI, cameras,
 * audio, cursor, time scale and gamma between paused and playing, stopping Controls on pause and
 * restarting it on resume. isPaused and hasControl expose state; TogglePlayerControls and
 * ToggleMouse set the control flag.
 */
using UnityEngine;
using System.Collections;

public class controls_player_manager : BaseScript
{
	public bool debug = true;
	public bool pauseable = true;
	
	/// <summary>
	/// Assigned at the end of TogglePauseGame, so inside that call it still holds the previous
	/// state.
	/// </summary>
	private bool paused = false;
	/// <summary>
	/// Starts false and is set only by TogglePlayerControls or ToggleMouse; the flashlight key
	/// needs it.
	/// </summary>
	private bool playerHasControl = false;
	private Camera pausecam;
	private Vector3 cambackup;
	private menu_manager menuManager;
	private bool guicamtoggle = true;
	/// <summary>
	/// Kept apart from paused: F12 freezes time and audio without touching the menu, the pause
	/// camera or Controls.
	/// </summary>
	private bool debugPause = false;
	private Vector3 playerPosition;
	private Quaternion playerRotation;
	private GammaCorrectionEffect overlayGamma;
	private GammaCorrectionEffect mainCamGamma;

	void Awake()
	{
		// Runs before the lookups below, which read wepcam, cam and intro.
		base.Awake();
		overlayGamma = wepcam.GetComponent<GammaCorrectionEffect>();
		mainCamGamma = cam.GetComponent<GammaCorrectionEffect>();
		pausecam = GameObject.Find("GUIPauseCam").camera;
		menuManager = intro.GetComponent<menu_manager>();
	}
	
	IEnumerator Start()
	{
		// Both delays are 0.2 s, so Controls starts about when the main menu is hidden.
		Invoke("StartControls", 0.2f);

		CameraManager.ToggleCamera(pausecam, false); // guarantee that the pause cam is off at the start of each game

		yield return new WaitForSeconds(0.2f);

		if (menuManager.mainMenu != null)
			menuManager.mainMenu.SetActive(false);
	}

	void StartControls()
	{
		StartCoroutine(Controls());
	}

	IEnumerator Controls()
	{
		while(true)
		{
			if (paused)
			{
				// At the paused time scale of 0.0001 this 0.1 s wait lasts about 1000 real
				// seconds.
				yield return new WaitForSeconds(0.1f);
			}

			if (!view.lost && !paused)
			{
				// One action per frame: the else-if chain checks flashlight, then HUD, then menu,
				// and debug keys run only on frames with none of these.
				if (input_manager.FlashlightKeyDown() && playerHasControl)
				{
					flashlight.ToggleFlashlight();
				}
				else if (Input.GetButtonDown("Toggle HUD"))
				{
					guicamtoggle = !guicamtoggle;
					CameraManager.ToggleCamera(guicam.camera, guicamtoggle);
				}
				else if (input_manager.MenuKeyDown())
				{
					// Pausing needs Sanity exactly 100; any other value turns the attempt into a
					// glitch effect and a counted failed pause, and loading blocks both.
					if (view.Sanity == 100 && pauseable && !GameManager.loading)
					{
						TogglePauseGame(true);
					}
					else if (pauseable && !GameManager.loading)
					{
						glitch.GlitchEffect(0.12f, 500f);
						GameManager.AddFailedPause();
					}
				}
				else
				{
					CheckDebug();
				}
			}
			
			yield return null;
		}
	}

	public void TogglePauseGame(bool pausetoggle)
	{
		// Stops Controls so the loop can't run while paused; resuming starts a fresh copy below.
		StopAllCoroutines();
		
		menuManager.enabled = pausetoggle;
		gamegui.enabled = !pausetoggle;

		//Showing/hiding the in game GUI
		if (menuManager.mainMenu != null) 
			menuManager.mainMenu.SetActive(pausetoggle);
		
		CameraManager.ToggleCamera(pausecam, pausetoggle);
		AudioListener.pause = pausetoggle;
		Screen.lockCursor = !pausetoggle;
		
		if (pausetoggle)
		{
			mover.Stop();
			camscript.MouseSensitivity = Vector2.zero;
			
			gamegui.InitializeGUI("minorobjective", 3f, GUIManager.displayanimations.NONE, 1);  
			
			overlayGamma.enabled = true;
			mainCamGamma.enabled = false;
			// 0.0001 slows the game 10000-fold rather than setting time to zero.
			Time.timeScale = 0.0001f;
			
			HapticsManager.StopVibration(0);
			iTween.StopByName("TimeWarp");
		}
		else
		{
			// Mouse settings are reloaded from save on resume, with sensitivity clamped to 1..10:
			// a saved 0 gives 1, a saved 15 gives 10.
			float mouseVal = Mathf.Clamp(SaveManager.GetFloat("MouseSensitivity"), 1f, 10f);
			GameManager.MouseInverted = BaseScript.IntToBool(SaveManager.GetInt("MouseInvert"));
			camscript.MouseSensitivity = new Vector2(mouseVal, mouseVal);
			gamegui.Reset();
			Time.timeScale = 1.0f;
			StartCoroutine(Controls());

			overlayGamma.enabled = false;
			mainCamGamma.enabled = true;
			// The main camera takes the overlay effect's gamma, so both match after resuming.
			mainCamGamma.gamma = overlayGamma.gamma;
			
			// paused still holds the old value here, so Save runs only when leaving an actual
			// pause, not on an unpause while already playing.
			if (paused) Invoke("Save", 0.1f);
		}
		paused = pausetoggle;
	}

	public bool isPaused()
	{
		return paused;
	}

	public bool hasControl()
	{
		return playerHasControl;
	}

	public void TogglePlayerControls(bool toggle)
	{
		if (Debug.isDebugBuild) Debug.Log("Toggling player controls: " + toggle);
	
		playerHasControl = toggle;
		// Unlike ToggleMouse, this also switches the controller and interaction and stops the
		// mover.
		controller.enabled = toggle;
		camscript.enabled = toggle;
		interaction.enabled = toggle;
		mover.Stop();
	}

	public void ToggleMouse(bool toggle)
	{
		if (Debug.isDebugBuild) Debug.Log("Toggling mouse: " + toggle);
	
		camscript.enabled = toggle;
		playerHasControl = toggle;
	}
	
	void CheckDebug()
	{
		// Debug keys work only in the editor with debug set; each block below tests its own key,
		// so several can fire in one frame.
		if (debug && Application.isEditor)
		{
			if (Input.GetKeyDown("f1"))
			{
				// F1 enables the slender object, sets view range and fog, and jumps progress to 7.
				slender.isEnabled(true);
				view.maxrange = 30;
				view.minrange = 10;
				fog.targetfog = 0.1f;
				RenderSettings.fogDensity = 0.1f;
				view.ProgressChange(7, 99);
				gamegui.InitializeGUI("page", 4f, GUIManager.displayanimations.FADEINOUT, 1);
			}
			
			if (Input.GetKeyDown("f2"))
			{
				slender.isEnabled(true);
				view.ProgressChange(view.progress + 1, 99);
				gamegui.InitializeGUI("page", 4f, GUIManager.displayanimations.FADEINOUT, 1);
			}
			
			// F3 sets progress to 8 and forces a loss.
			if (Input.GetKeyDown("f3"))
			{
				view.ProgressChange(8, 99);
				endgame.PlayerLost(true, 9999);
			}
			
			if (Input.GetKeyDown("f4"))
			{
				view.toolong = 60;
			}
			
			// F6 is ignored in lvl_kate; facility and intro share one branch, with some steps
			// skipped in intro, and mountains have their own.
			if (Input.GetKeyDown("f6") && Application.loadedLevel != GameManager.lvl_kate)
			{
				if (Application.loadedLevel == GameManager.lvl_facility || Application.loadedLevel == GameManager.lvl_intro)
				{
					if (Application.loadedLevel == GameManager.lvl_facility && RenderSettings.skybox != null)
					{
						RenderSettings.skybox.SetFloat("_Blend", 1);
					}
					
					if (sun != null)
					{
						if (Application.loadedLevel != GameManager.lvl_intro)
						{
							sun.enabled = false;
						}
						
						GameObject.Find("Game Logic").GetComponentInChildren<camera_effects_tween>().twoWay = false;
						GameObject.Find("Game Logic").GetComponentInChildren<camera_effects_tween>().currentDistance = -1;
					}
					
					if (Application.loadedLevel != GameManager.lvl_intro)
					{
						GameObject.Find("FPS/AmbientSounds").GetComponent<AmbientScript>().ToggleOutside(false);
					}
				}
				else if (Application.loadedLevel == GameManager.lvl_mountains)
				{
					ObjectiveManager.SetObjective(ObjectiveManager.objectives.ESCAPE, false);
					GameObject.Find("Fire Emitter Large").GetComponent<FirePoints>().SpawnFire();
					GameObject.Find("Fire Emitter Medium").GetComponent<FirePoints>().SpawnFire();
					GameObject.Find("Fire Emitter Small").GetComponent<FirePoints>().SpawnFire();
					GameObject.Find("Light Settings_Fire").GetComponent<camera_effects_tween>().currentDistance = -1;
					
					if (GameObject.Find("Pano"))
					{
						GameObject.Find("Pano").SetActive(false);
					}
					
					GameObject.Find("Storage Building").SetActive(false);
					
					if (QualitySettings.GetQualityLevel() < 2)
					{
						Game.sun.enabled = false; 
					}
					else
					{
						TurnOnLightAndScatter.instance.OnTriggerEnter();
					}
					
					ambiance.fire = true;
					Game.audioEngine.withinsight.Stop();
					Game.ambiance.PlaySound();
				}
				
				// In every level that reaches here, the view's parent moves to the object named
				// Teleport if there is one.
				if (GameObject.Find("Teleport"))
				{
					view.transform.parent.position = GameObject.Find("Teleport").transform.position;
				}
			}
			
			if (Input.GetKeyDown("f7"))
			{
				glitch.GlitchEffect(Random.Range(0.06f, 1.0f), Random.Range(0, 100));
			}
			
			if (Input.GetKeyDown("f8"))
			{
				inventory_player_manager.AddItem("Flashlight");
			}
			
			if (Input.GetKeyDown("f9") && chaser != null)
			{
				RaycastHit hit = new RaycastHit();
				// F9 sends the chaser's navigation to the point the view looks at, if the ray hits
				// anything.
				if (Physics.Raycast(view.transform.position, view.transform.forward, out hit))
				{
					chaser.nav.SetDestination(hit.point);
				}
			}
			
			if (Input.GetKeyDown("f10") && Game.chaserv2 != null)
			{
				Game.chaserv2.isEnabled(true);
			}
			
			if (Input.GetKeyDown("f11"))
			{
				// F11 moves the player to Teleport3 and turns the camera to its yaw.
				player.transform.position = GameObject.Find("Teleport3").transform.position;
				camscript.SetAngle(GameObject.Find("Teleport3").transform.localEulerAngles.y, camscript.Angle.y);

				if (Application.loadedLevel == GameManager.lvl_homestead)
				{
					ChangeEnvironment changeEnv = FindObjectOfType(typeof(ChangeEnvironment)) as ChangeEnvironment;
					changeEnv.ChangeEnv(true);

					RenderSettings.fogColor = changeEnv.newSettings.endingFogColor;
					RenderSettings.fogDensity = changeEnv.newSettings.endingDensity;
					RenderSettings.fogStartDistance = changeEnv.newSettings.endingDistanceNear;
					RenderSettings.fogEndDistance = changeEnv.newSettings.endingDistanceFar;

					changeEnv.cellarRegion.currentDistance = changeEnv.cellarRegion.activationDistance - 1;
					changeEnv.cellarRegion.Update();

					// On retry 1 without a Gas Canister only the item is given; otherwise the
					// later environment stage is applied and the door and entry triggers are
					// switched off.
					if (GameManager.retry == 1 && !inventory_player_manager.HasItem("Gas Canister"))
					{
						inventory_player_manager.AddItem("Gas Canister");
					}
					else
					{
						changeEnv.ChangeEnv2(true);

						changeEnv.siloTweenToActivate.currentDistance = -1;
						GameObject.Find("CloseChurchDoorExit").GetComponent<HomeSteadSlamDoor2>().houseChaseTriggerToSetActive.SetActive(true);
						GameObject.Find("CloseChurchDoorExit").SetActive(false);
						GameObject.Find("Enter Attic").SetActive(false);
						GameObject.Find("Enter House").SetActive(false);
					}
				}
			}
			
			if (Input.GetKeyDown("f12"))
			{
				if (!debugPause)
				{
					AudioListener.pause = true;
					Time.timeScale = 0.0001f;
					debugPause = true;
				}
				else
				{
					Time.timeScale = 1;
					AudioListener.pause = false;
					debugPause = false;
				}
			}
		}
	}

	/// <summary>
	/// Called by Invoke 0.1 s after leaving a pause.
	/// </summary>
	void Save()
	{
		AutoSave.Save();
	}
}
