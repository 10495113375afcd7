/*
 * Bootstraps each scene: Awake ensures a Loader exists and sets up cameras and preferences, Start
 * applies settings and, for gameplay levels, resets player state and calls SetupScene for
 * per-level setup. GameManager.retry carries a checkpoint number across the load; when above zero,
 * StartFromCheckPoint restores that checkpoint's world state and teleports the player, then resets
 * retry to 0. Many steps are deferred with Invoke, so they run after Start finishes.
 */
using UnityEngine;
using System.Collections;

public class IntroScript : BaseScript
{
	[System.NonSerialized] public bool gamestarted;
	[System.NonSerialized] public LoadingScreen loadercache;

	void Awake()
	{
		// Instantiates the Loader prefab only when none is in the scene, so the lookup below finds
		// one to cache.
		if (!GameObject.Find("Loader"))
		{
			GameObject loaderObject = (GameObject)Instantiate(Resources.Load("Prefabs/Loader", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			loaderObject.name = "Loader";
		}
		loadercache = GameObject.Find("Loader").GetComponent<LoadingScreen>();
		base.Awake();
		CameraManager.SetupCameras();
		GameManager.InitializePlayerPrefs(false);
	}

	void Start()
	{
		GameManager.ApplyGraphicsSettings();
		GameManager.ApplyAudioSettings();

		// Run times are reset only on a fresh start, not when reloading at a checkpoint.
		if (GameManager.retry == 0)
			GameManager.ResetTimes(false);

		FlashbackManager.Clear();

		if (Application.loadedLevel == GameManager.lvl_mainMenu)
			GameManager.retry = 0;

		// The main menu, or any scene without a player, only gets a delayed save and skips all
		// gameplay setup.
		if (Application.loadedLevel == GameManager.lvl_mainMenu || player == null)
		{
			Invoke("Save", .1f);
			return;
		}
		GameManager.ApplyGameplaySettings();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		cam.SetActive(true);
		GameManager.timesBurned = 0;
		gamestarted = true;
		Screen.lockCursor = true;
		Time.timeScale = 1;
		controls.TogglePlayerControls(true);

		if(Debug.isDebugBuild)
			Debug.Log("Game Started");

		if (Debug.isDebugBuild)
			Debug.Log("FlashbackTime: "+SaveManager.GetInt("FlashbackTime"+GameManager.GetDifficulty()));

		inventory_player_manager.ClearInventory();
		// Called after the inventory is cleared, so items added per level start from empty.
		SetupScene(Application.loadedLevel);

		// Checkpoint restoration runs as a coroutine, so SetupScene's per-level defaults are
		// applied first.
		if (GameManager.retry > 0)
			StartCoroutine(StartFromCheckPoint());
	}

	public void SetupScene(int scene)
	{
		if (Debug.isDebugBuild)
			Debug.Log("Current scene index is: "+scene);

		// Saving is delayed one second, after the per-level setup in this call has run.
		Invoke("Save", 1f);

		// The level index as a string keys a saved flag, so the progress message shows only on the
		// first visit to each level.
		if(!IntToBool(SaveManager.GetInt(Application.loadedLevel.ToString())))
		{
			SaveManager.SetInt(Application.loadedLevel.ToString(), 1);
			gamegui.InitializeGUI("progress", 4, GUIManager.displayanimations.FADEINOUT, 1);
		}

		switch (scene)
		{
			case GameManager.lvl_intro:
				LeaderboardManager.UpdateStat("INTRO_TIMES_PLAYED", 1);
				// Delayed so it runs after Start has enabled controls, leaving the intro without
				// player control.
				Invoke("DisableControls", .1f);
				Game.controls.pauseable = false;
				CameraManager.ToggleCamera(Game.crosscam.camera, false);
				CameraManager.ToggleCamera(Game.guicam.camera, false);
				CameraManager.ToggleCamera(Game.wepcam.camera, false);
				if (!GameManager.VREnabled())
				{
					CameraManager.ToggleCamera(Game.cam.camera, false);
				}
				else
				{
					// In VR the camera stays on but renders only layer 26 over a solid background
					// instead of being switched off.
					CameraManager.SetCameraCullingMask(cam.camera, (1 << 26), CameraClearFlags.SolidColor);
				}
                gamelogic.GetComponent<DoorStates>().Init();
			break;

			case GameManager.lvl_forest:
				LeaderboardManager.UpdateStat("FOREST_TIMES_PLAYED", 1);
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDCLUES, false);
                inventory_player_manager.AddItem("Flashlight");
                // Half a second after the flashlight is added, it is toggled.
                Invoke("SwitchToFlashlight", .5f);
			break;

			case GameManager.lvl_forest2:
				LeaderboardManager.UpdateStat("GENESIS_TIMES_PLAYED", 1);
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDPAGES, false);
				inventory_player_manager.AddItem("Flashlight");
				Invoke("SwitchToFlashlight", .5f);
			break;

			case GameManager.lvl_facility:
				LeaderboardManager.UpdateStat("FACILITY_TIMES_PLAYED", 1);
				Game.controls.pauseable = false;
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.EXPLORE, false);
				inventory_player_manager.AddItem("Flashlight");
				FindObjectOfType<interaction_player_switch>().SpawnSwitches();
			break;

			case GameManager.lvl_flashback:
				LeaderboardManager.UpdateStat("FLASHBACK_TIMES_PLAYED", 1);
				ObjectiveManager.hideInstruct = false;
				ObjectiveManager.playedOutsideWarn = false;
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.EXPLORE, false);
				inventory_player_manager.AddItem("Flashlight");
				GameObject.Find("TVCam").camera.enabled = true;
				// Returning from the Charlie level places the player at its completion point with
				// the ending lighting, and clears the flag; the Kate and Homestead flags below are
				// left set.
				if (FlashbackManager.charlieLevelCompleted)
				{
					ambiance.outside = true;
					GameObject.Find("TweenLightElevator").GetComponent<camera_effects_tween>().currentDistance = -1;
					GameObject.Find("TweenLightElevator").GetComponent<camera_effects_tween>().enabled = false;
					RenderSettings.ambientLight = GameObject.Find("TweenLightElevator").GetComponent<camera_effects_tween>().endingAmbientLightColor;
					GameObject.Find("ExploreMusic").SetActive(false);
					GameObject.Find("teddybroken").GetComponent<interaction_player_bear>().bHighlightable = false;
					Transform levelCompletePoint = GameObject.Find("CharlieLevelCompletePoint").transform;
					player.transform.position = levelCompletePoint.position;
					camscript.SetAngle(levelCompletePoint.localEulerAngles.y, camscript.Angle.y);
					FlashbackManager.charlieLevelCompleted = false;
				}
				if (FlashbackManager.kateLevelCompleted)
				{
					interaction_player_vhstape.CloseDoorBehindPlayer();
					GameObject.Find("KateItems").SetActive(false);
					Transform levelCompletePoint = GameObject.Find("KateHomesteadLevelCompletePoint").transform;
					player.transform.position = levelCompletePoint.position;
					camscript.SetAngle(levelCompletePoint.localEulerAngles.y, camscript.Angle.y);
				}
				if (FlashbackManager.homesteadLevelCompleted)
				{
					interaction_player_vhstape.CloseDoorBehindPlayer();
					GameObject.Find("cb_39").SetActive(false);
					Transform levelCompletePoint = GameObject.Find("KateHomesteadLevelCompletePoint").transform;
					player.transform.position = levelCompletePoint.position;
					camscript.SetAngle(levelCompletePoint.localEulerAngles.y, camscript.Angle.y);
				}
			break;

			case GameManager.lvl_mountains:
				LeaderboardManager.UpdateStat("MOUNTAINS_TIMES_PLAYED", 1);
				// Music and the inside state apply only on a fresh start; checkpoint loads set
				// their own ambience.
				if (GameManager.retry == 0)
				{
					Invoke("MountainMusic", .2f);
					ambiance.outside = false;
				}
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDKATE, false);
				inventory_player_manager.AddItem("Flashlight");
			break;

			case GameManager.lvl_charlie:
				LeaderboardManager.UpdateStat("CHARLIE_TIMES_PLAYED", 1);
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.CHARLIE, false);
				camscript.SetAngle(-36, 30);
			break;

			case GameManager.lvl_kate:
				LeaderboardManager.UpdateStat("KATE_TIMES_PLAYED", 1);
				ObjectiveManager.hideInstruct = false;
				ObjectiveManager.playedOutsideWarn = false;
				inventory_player_manager.AddItem("Flashlight");
			break;

			case GameManager.lvl_homestead:
				view.invincible = true;
				CameraGUI.ChangeToPlayMode();
				LeaderboardManager.UpdateStat("HOMESTEAD_TIMES_PLAYED", 1);
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.HOMESTEADCLUES, false);
				// A fresh start plays the homestead intro with pausing off; a checkpoint load
				// allows pausing at once.
				if (GameManager.retry == 0)
				{
					Game.controls.pauseable = false;
					HomsteadIntro.StartHomeSteadIntro();
				}
				else
				{
					controls.pauseable = true;
				}
		    break;
		}
	}

	public void SwitchToFlashlight()
	{
		// Toggles rather than forcing on, so calling it while the light is already on switches it
		// off.
		flashlight.ToggleFlashlight();
	}

	public IEnumerator StartFromCheckPoint()
	{
		// Runs 0.2 s after Start; the Kate level skips all restoration and only has retry reset.
		yield return new WaitForSeconds(.2f);
		if (Application.loadedLevel != GameManager.lvl_kate)
		{
			if (Application.loadedLevel == GameManager.lvl_facility || Application.loadedLevel == GameManager.lvl_intro)
			{
				// Skybox blending is set only on the facility level, and only when a skybox
				// exists.
				if (Application.loadedLevel == GameManager.lvl_facility && RenderSettings.skybox != null)
				{
					RenderSettings.skybox.SetFloat("_Blend", 1f);
				}
				controls.pauseable = true;
				if (sun != null)
				{
					sun.enabled = false;
					GameObject.Find("Game Logic").GetComponentInChildren<camera_effects_tween>().twoWay = false;
					GameObject.Find("Game Logic").GetComponentInChildren<camera_effects_tween>().currentDistance = -1;
				}
				GameObject.Find("FPS/AmbientSounds").GetComponent<AmbientScript>().ToggleOutside(false);
				if (!flashlight.isOn())
					flashlight.ToggleFlashlight();
			}
			else if (Application.loadedLevel == GameManager.lvl_mountains)
			{
				// Puts the mountains level into its fire state: fire ambience, escape objective,
				// fires spawned, lighting tween forced to its end and some buildings hidden.
				ambiance.fire = true;
				ambiance.outside = false;
				Game.ambiance.PlaySound();
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.ESCAPE, false);
				Game.player.AddComponent<PlayWithTime>();
				GameObject.Find("Fire Emitter Large").GetComponent<FirePoints>().SpawnFire();
				GameObject.Find("Fire Emitter Medium").GetComponent<FirePoints>().SpawnFire();
				GameObject.Find("Fire Emitter Small").GetComponent<FirePoints>().SpawnFire();
				GameObject.Find("Light Settings_Fire").GetComponent<camera_effects_tween>().currentDistance = -1;
				if (GameObject.Find("Pano"))
					GameObject.Find("Pano").SetActive(false);
				GameObject.Find("Storage Building").SetActive(false);
				// Quality levels below 2 turn the sun off instead of enabling light shafts.
				if (QualitySettings.GetQualityLevel() < 2)
					Game.sun.enabled = false;
				else
					TurnOnLightAndScatter.instance.OnTriggerEnter();
			}
			else if (Application.loadedLevel == GameManager.lvl_homestead)
			{
				ChangeEnvironment checkpointSettings = FindObjectOfType(typeof(ChangeEnvironment)) as ChangeEnvironment;
				checkpointSettings.ChangeEnv(true);
				RenderSettings.fogColor = checkpointSettings.newSettings.endingFogColor;
				RenderSettings.fogDensity = checkpointSettings.newSettings.endingDensity;
				RenderSettings.fogStartDistance = checkpointSettings.newSettings.endingDistanceNear;
				RenderSettings.fogEndDistance = checkpointSettings.newSettings.endingDistanceFar;
				// Setting the distance one unit inside activationDistance and calling Update makes
				// the cellar region act as if the player were just inside its activation range.
				checkpointSettings.cellarRegion.currentDistance = checkpointSettings.cellarRegion.activationDistance - 1;
				checkpointSettings.cellarRegion.Update();
				// Checkpoint 1 without a gas canister gives one with its objective; any other case
				// applies the second environment change, and checkpoint 3 also arms the house
				// chase and disables the church, attic and house triggers.
				if (GameManager.retry == 1 && !inventory_player_manager.HasItem("Gas Canister"))
				{
					ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDGASCANISTER, false);
					inventory_player_manager.AddItem("Gas Canister");
				}
				else
				{
					checkpointSettings.ChangeEnv2(true);
					checkpointSettings.siloTweenToActivate.currentDistance = -1;
					if (GameManager.retry == 3)
					{
						GameObject.Find("CloseChurchDoorExit").GetComponent<HomeSteadSlamDoor2>().houseChaseTriggerToSetActive.SetActive(true);
						GameObject.Find("CloseChurchDoorExit").SetActive(false);
						GameObject.Find("Enter Attic").SetActive(false);
						GameObject.Find("Enter House").SetActive(false);
					}
				}
			}
			if (GameManager.retry > 0)
			{
				GameObject teleport;
									// Checkpoint 1 uses the object named Teleport, later ones
									// append the number, e.g. retry 3 finds Teleport3; if none is
									// found the player stays put.
									if(GameManager.retry == 1) 
					teleport = GameObject.Find("Teleport");
				else
					teleport = GameObject.Find("Teleport"+GameManager.retry);
				if (teleport != null)
				{
					player.transform.position = teleport.transform.position;
					camscript.SetAngle(teleport.transform.localEulerAngles.y, camscript.Angle.y);
				}
			}
			// In VR, the camera and dummy body are aligned with the moved player.
			if (GameManager.VREnabled())
			{
				GameObject VrCam = GameObject.Find("OVRMain Camera");
				Transform DummyFPS = GameObject.Find("DummyFPS").transform;
				VrCam.transform.position = player.transform.position;
				DummyFPS.transform.rotation = player.transform.rotation;
			}
		}
		// retry is cleared one frame after restoration, so later loads start fresh unless it is
		// set again.
		yield return null;
		GameManager.retry = 0;
	}

	private void DisableControls()
	{
		controls.TogglePlayerControls(false);
	}

	private void MountainMusic()
	{
		audioEngine.withinsight.Play();
	}

	private void Save()
	{
		AutoSave.Save();
	}
}
