/*
 * Drives a chaser catching the player and, on the mountains level, the closing cutscene with its
 * save and achievement updates. SwivelPlayer turns the player toward the chaser and saves the
 * camera's local position. SyncPlayer parents the camera to the chaser's head and schedules
 * AttackPlayer half a second later, which starts two per-frame camera coroutines. RunAway then
 * ends the game, loses the player, or tweens the camera back to the saved position and calls GetUp
 * when the tween finishes. GetUp stops those coroutines and hands control back, while the attacked
 * and ended flags keep AttackPlayer and the ending from running twice.
 */
using System;
using System.Collections;
using UnityEngine;


public class AIAnimationEvents : BaseScript
{
	private void Start()
	{
		// Either nav or navAgent is used below depending on which one is non-null; one of the two must
		// exist on the parent.
		this.nav = base.transform.parent.GetComponent<MoveWithAnimation>();
		this.navAgent = base.transform.parent.GetComponent<GenericNavmeshAgentController>();
		this.anim = base.transform.parent.GetComponent<ChaserAnimation>();
		// The head joint is looked up by rig path under this object; the camera is later parented
		// to it and aimed at it, so a renamed joint leaves it null.
		this.chaserhead = base.transform.FindChild("Chaser_Rig:Neck_Joint/Chaser_Rig:Head_Joint");
	}

	public void Footstep()
	{
		audioEngine.PhysMat(base.transform.parent.gameObject, true);
		audioEngine.npproceduralFoley.Play(0.2f, base.transform.parent.gameObject, string.Empty, 500f, false);
	}

	public void Punch()
	{
		audioEngine.chaserpunch.Play(0.2f, base.transform.parent.gameObject, string.Empty, 500f, false);
	}

	public void SwivelPlayer()
	{
		audioEngine.chaserscream.Play(1f, base.transform.parent.gameObject, string.Empty, 500f, false);
		glitch.GlitchEffect(2f, 40f);
		// Near clip drops to 0.01 while the camera is pressed against the chaser; GetUp sets 0.1
		// again on cam's camera.
		CameraManager.SetClippingRange(view.camera, 0.01f, -1f);
		if (flashlight.isOn())
		{
			flashlight.ToggleFlashlight();
		}
		// Saved so RunAway can tween the view back to exactly this local offset before GetUp.
		this.playerposition = cam.transform.localPosition;
		if (controls.hasControl())
		{
			controls.TogglePlayerControls(false);
		}
		if (GameManager.VREnabled())
		{
			// In VR the dummyFPS object is moved to the player and turned, rather than the player
			// itself.
			Game.dummyFPS.transform.position = player.transform.position;
			iTween.LookUpdate(Game.dummyFPS, base.transform.position, 0.4f);
		}
		else
		{
			iTween.LookUpdate(player, base.transform.position, 0.4f);
		}
		if (this.nav != null)
		{
			// Destination is the player's position mirrored away from the chaser: chaser at
			// (0,0,0) and player at (2,0,0) give (4,0,0), as far past the player as the chaser
			// stood before it.
			this.nav.SetDestination(player.transform.position + (player.transform.position - base.transform.position));
		}
		else
		{
			this.navAgent.SetDestination(player.transform.position + (player.transform.position - base.transform.position), false);
		}
		audioEngine.wrestle.Play(1f, null, string.Empty, 500f, false);
	}

	public void SyncPlayer()
	{
		// Ends the move started in SwivelPlayer, through whichever controller Start found.
		if (this.nav != null)
		{
			this.nav.OnTargetReached();
		}
		else
		{
			this.navAgent.OnTargetReached();
		}
		glitch.GlitchEffect(0.8f, 35f);
		CameraManager.ZeroCamera(cam, true);
		// Unparenting first lets the world position be set directly; after reattaching under the
		// head, the local offset puts the camera half a unit below the head joint's own local
		// position.
		CameraManager.GetCurrentCamera(cam).transform.parent = null;
		CameraManager.GetCurrentCamera(cam).transform.position = base.transform.parent.position;
		CameraManager.GetCurrentCamera(cam).transform.parent = this.chaserhead;
		CameraManager.GetCurrentCamera(cam).transform.localPosition = this.chaserhead.localPosition + new Vector3(0f, -0.5f, 0f);
		Game.dummyFPS.transform.position = CameraManager.GetCurrentCamera(cam).transform.position;
		audioEngine.fallImpact.Play(1f, null, string.Empty, 500f, false);
		// Invoke finds AttackPlayer by name, so renaming that method breaks this call without a
		// compile error.
		base.Invoke("AttackPlayer", 0.5f);
	}

	public void AttackPlayer()
	{
		// A repeated call, for example from another SyncPlayer, does nothing until RunAway clears
		// attacked.
		if (this.attacked)
		{
			return;
		}
		this.attacked = true;
		if (this.nav != null)
		{
			this.nav.anim.Play("pounce_attack_loop");
		}
		else
		{
			this.anim.anim.Play("pounce_attack_loop");
		}
		audioEngine.chasercaught.Play(1f, null, string.Empty, 500f, false);
		// Tweens cam in local space to 0.7 below the head joint's local position, looking at the
		// head, over 0.5 s.
		iTween.MoveTo(cam, iTween.Hash(new object[]
		{
			"position",
			this.chaserhead.localPosition + new Vector3(0f, -0.7f, 0f),
			"looktarget",
			this.chaserhead,
			"islocal",
			true,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.easeInOutBounce
		}));
		// Both run until StopAllCoroutines in RunAway or GetUp; outside VR FaceTarget ends on its
		// own first pass.
		base.StartCoroutine(this.FaceTarget(this.chaserhead));
		base.StartCoroutine(this.PerlinNoise());
	}

	public void RunAway()
	{
		// The first call on the mountains level sets ended, stops the jitter and facing coroutines
		// and starts GameEnd; every later call on that level returns at the next check.
		if (Application.loadedLevel == GameManager.lvl_mountains && !this.ended)
		{
			this.ended = true;
			base.StopAllCoroutines();
			base.StartCoroutine(this.GameEnd());
			return;
		}
		if (Application.loadedLevel == GameManager.lvl_mountains && this.ended)
		{
			return;
		}
		// On other levels, once view.timeshurt exceeds 1, roughly half of calls end in a loss
		// instead of releasing the player.
		if (UnityEngine.Random.value > 0.5f && view.timeshurt > 1)
		{
			base.StopAllCoroutines();
			endgame.PlayerLost(false, 9999);
			Game.chaserv2.isEnabled(false);
			return;
		}
		// Clearing attacked lets a later SyncPlayer attack again.
		this.attacked = false;
		// The camera leaves the chaser's head and cam goes back under the player.
		CameraManager.GetCurrentCamera(view.gameObject).transform.parent = null;
		cam.transform.parent = player.transform;
		// Either chaser or, when it is null, Game.chaserv2 is made to flee; the tween below takes
		// its look direction from the same one.
		if (chaser != null)
		{
			chaser.SetState(Chaser.aistates.RUNNING);
		}
		else
		{
			Game.chaserv2.StartCoroutine("RunAway");
		}
		glitch.GlitchEffect(2f, 35f);
		if (chaser != null)
		{
			// Returns the view to playerposition over 2 s, then calls GetUp on this object by
			// name.
			iTween.MoveTo(view.gameObject, iTween.Hash(new object[]
			{
				"position",
				this.playerposition,
				"islocal",
				true,
				"time",
				2f,
				"looktarget",
				(player.transform.position - chaser.transform.position).normalized,
				"oncomplete",
				"GetUp",
				"oncompletetarget",
				base.gameObject,
				"easetype",
				iTween.EaseType.easeOutBounce
			}));
		}
		else
		{
			iTween.MoveTo(view.gameObject, iTween.Hash(new object[]
			{
				"position",
				this.playerposition,
				"islocal",
				true,
				"time",
				2f,
				"looktarget",
				(player.transform.position - Game.chaserv2.transform.position).normalized,
				"oncomplete",
				"GetUp",
				"oncompletetarget",
				base.gameObject,
				"easetype",
				iTween.EaseType.easeOutBounce
			}));
		}
	}

	public void GetUp()
	{
		// Undoes SwivelPlayer's changes to clipping, controls and flashlight; StopAllCoroutines
		// here ends PerlinNoise and FaceTarget.
		controller.ToggleLimp(true);
		CameraManager.ZeroCamera(cam, false);
		CameraManager.SetClippingRange(cam.camera, 0.1f, -1f);
		controls.TogglePlayerControls(true);
		flashlight.ToggleFlashlight();
		audioEngine.proceduralFoley.Play(1f, null, string.Empty, 500f, false);
		base.StopAllCoroutines();
		// Sanity goes back to full after each release.
		view.Sanity = 100f;
		if (flashlight.isLined())
		{
			flashlight.ToggleMode();
		}
	}

	/// <summary>
	/// Each frame adds a random offset inside a sphere of radius 0.01 to the camera position;
	/// offsets are never subtracted, so the camera drifts until the coroutine is stopped.
	/// </summary>
	private IEnumerator PerlinNoise()
	{
		for (;;)
		{
			CameraManager.GetCurrentCamera(cam).transform.position = CameraManager.GetCurrentCamera(cam).transform.position + UnityEngine.Random.insideUnitSphere * 0.01f;
			yield return null;
		}
	}

	/// <summary>
	/// In VR, slerps dummyFPS's rotation toward target each frame with Time.fixedDeltaTime as the
	/// blend fraction.
	/// </summary>
	private IEnumerator FaceTarget(Transform target)
	{
		for (;;)
		{
			if (GameManager.VREnabled())
			{
				Game.dummyFPS.transform.rotation = Quaternion.Slerp(Game.dummyFPS.transform.rotation, Quaternion.LookRotation(target.position - CameraManager.GetCurrentCamera(cam).transform.position), Time.fixedDeltaTime);
			}
			else
			{
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Timed ending on the mountains level, followed by completion saves and the credits load;
	/// RunAway sets ended before starting it, so it runs once.
	/// </summary>
	private IEnumerator GameEnd()
	{
		// Looked up once by name here; the camera later takes this object's position and rotation.
		GameObject endcam = GameObject.Find("CameraEndHere");
		Game.glitch.GlitchEffect(0.2f, 45f);
		audioEngine.dropcam.Play(1f, null, string.Empty, 500f, false);
		yield return new WaitForSeconds(0.3f);
		base.animation.Stop();
		CameraTransitions.FadeTo(Color.black, 0f);
		yield return new WaitForSeconds(2.3f);
		audioEngine.scared.Stop(string.Empty);
		// The body object is shown while the screen is black.
		this.laurendead.SetActive(true);
		Animator laurenanim = this.laurendead.GetComponent<Animator>();
		audioEngine.fallImpactLight.Play(1f, null, string.Empty, 500f, false);
		glitch.sound = false;
		yield return new WaitForSeconds(1.75f);
		Game.glitch.GlitchEffect(0.125f, 25f);
		yield return new WaitForSeconds(0.125f);
		Game.audioEngine.cameraon.Play(1f, null, string.Empty, 500f, false);
		CameraManager.GetCurrentCamera(cam).transform.parent = null;
		CameraManager.GetCurrentCamera(cam).transform.position = endcam.transform.position;
		CameraManager.SetRotation(cam, endcam.transform.rotation);
		yield return new WaitForSeconds(0.1f);
		if (GameManager.VREnabled())
		{
			CameraManager.GetCurrentCamera(cam).GetComponent<OVRCameraController>().Tracking = false;
		}
		CameraTransitions.Stop(0f);
		Game.glitch.GlitchEffect(2f, 25f);
		yield return new WaitForSeconds(5.9f);
		// Two iTween moves shift laurendead by fixed offsets from its current position, each
		// followed by a drag sound.
		iTween.MoveTo(this.laurendead, iTween.Hash(new object[]
		{
			"position",
			this.laurendead.transform.position + new Vector3(-0.8f, 0.07f, -0.6f),
			"time",
			2f,
			"easetype",
			iTween.EaseType.easeInExpo
		}));
		yield return new WaitForSeconds(0.55f);
		audioEngine.bodydrag.Play(0.5f, this.laurendead, string.Empty, 500f, false);
		yield return new WaitForSeconds(2.5f);
		iTween.MoveTo(this.laurendead, iTween.Hash(new object[]
		{
			"position",
			this.laurendead.transform.position + new Vector3(-1.2f, 0.1f, -1f),
			"time",
			2f,
			"easetype",
			iTween.EaseType.easeInExpo
		}));
		yield return new WaitForSeconds(0.95f);
		audioEngine.bodydrag.Play(0.5f, this.laurendead, string.Empty, 500f, false);
		yield return new WaitForSeconds(0.55f);
		laurenanim.SetBool("Dragged", false);
		yield return new WaitForSeconds(6f);
		Game.glitch.GlitchEffect(0.1f, 35f);
		Game.audioEngine.cameraon.Play(1f, null, string.Empty, 500f, false);
		yield return new WaitForSeconds(0.1f);
		// Screen faded and all audio muted before the save checks and scene load.
		CameraTransitions.FadeTo(Color.black, 0f);
		AudioListener.volume = 0f;
		string difficulty = GameManager.GetDifficulty();
		GameManager.UpdateTimes();
		if (Debug.isDebugBuild)
		{
			Debug.Log("ENDGAME: Checking time:");
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("IntroTime" + difficulty + " - " + SaveManager.GetInt("IntroTime" + difficulty));
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("ForestTime" + difficulty + " - " + SaveManager.GetInt("ForestTime" + difficulty));
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("FactoryTime" + difficulty + " - " + SaveManager.GetInt("FactoryTime" + difficulty));
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("FlashbackTime" + difficulty + " - " + SaveManager.GetInt("FlashbackTime" + difficulty));
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("MountainsTime" + difficulty + " - " + SaveManager.GetInt("MountainsTime" + difficulty));
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("HomesteadTime" + difficulty + " - " + SaveManager.GetInt("HomesteadTime" + difficulty));
		}
		// If any of the six per-level times for this difficulty is zero, leaderboard, achievements
		// and the completion flag are all skipped.
		if (SaveManager.GetInt("IntroTime" + difficulty) != 0 && SaveManager.GetInt("ForestTime" + difficulty) != 0 && SaveManager.GetInt("FactoryTime" + difficulty) != 0 && SaveManager.GetInt("FlashbackTime" + difficulty) != 0 && SaveManager.GetInt("MountainsTime" + difficulty) != 0 && SaveManager.GetInt("HomesteadTime" + difficulty) != 0)
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log("ENDGAME: Time validations passed");
			}
			int totaltime = 0;
			// Six stored times totalling 2650 are posted and pass the under-2700 check below; a
			// total of exactly 2700 does not.
			totaltime += SaveManager.GetInt("IntroTime" + Leaderboard.difficulty);
			totaltime += SaveManager.GetInt("ForestTime" + Leaderboard.difficulty);
			totaltime += SaveManager.GetInt("FactoryTime" + Leaderboard.difficulty);
			totaltime += SaveManager.GetInt("FlashbackTime" + Leaderboard.difficulty);
			totaltime += SaveManager.GetInt("MountainsTime" + Leaderboard.difficulty);
			totaltime += SaveManager.GetInt("HomesteadTime" + Leaderboard.difficulty);
			LeaderboardManager.UpdateLeaderBoard("GameCompletedTime" + difficulty, totaltime);
			if (totaltime < 2700)
			{
				if (Debug.isDebugBuild)
				{
					Debug.Log("ENDGAME: Awarding Sprint III Achievement");
				}
				AchievementManager.SetAchievement("SPEED_ACHIEVEMENT_3", true);
			}
			// DifficultyCompleted only ever rises, to the current Difficulty value.
			if (SaveManager.GetInt("Difficulty") > SaveManager.GetInt("DifficultyCompleted"))
			{
				SaveManager.SetInt("DifficultyCompleted", SaveManager.GetInt("Difficulty"));
			}
			// Hardcore earns one achievement, any other difficulty except easy earns the other,
			// and easy earns neither.
			if (GameManager.isHardcore())
			{
				AchievementManager.SetAchievement("FEARLESS_ACHIEVEMENT_1", true);
			}
			else if (!GameManager.isEasy())
			{
				AchievementManager.SetAchievement("IMFREE_ACHIEVEMENT_1", true);
			}
			SaveManager.SetInt("CompletedGame", 1);
		}
		guicam.camera.enabled = false;
		base.Load(GameManager.lvl_credits, LoadingScreen.loadScreens.BLACK, true, 0.01f, 3.5f, false, string.Empty);
		yield return new WaitForSeconds(3.4f);
		// After 3.4 s, cam's culling mask is cleared and the weapon and GUI cameras are
		// deactivated.
		CameraManager.SetCameraCullingMask(cam.camera, 0, CameraClearFlags.Skybox);
		CameraManager.GetCurrentCamera(wepcam).SetActive(false);
		CameraManager.GetCurrentCamera(guicam).SetActive(false);
		CameraTransitions.Stop(0f);
	}

	/// <summary>
	/// GameEnd activates this object, reads its Animator and drags it, so it must be assigned
	/// before the mountains ending plays.
	/// </summary>
	public GameObject laurendead;

	/// <summary>
	/// Camera local position saved by SwivelPlayer and restored by RunAway.
	/// </summary>
	private Vector3 playerposition;

	private Transform chaserhead;

	/// <summary>
	/// Set by AttackPlayer, cleared by RunAway.
	/// </summary>
	private bool attacked;

	private MoveWithAnimation nav;

	private GenericNavmeshAgentController navAgent;

	private ChaserAnimation anim;

	/// <summary>
	/// Set once on the mountains level so GameEnd cannot start twice.
	/// </summary>
	private bool ended;
}
