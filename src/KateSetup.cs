/*
 * Plays an opening transition. On scene start, the camera is detached and placed at the GirlCam
 * viewpoint, controls and pausing are turned off, storm effects are turned on and the player is
 * moved to the Transition object. Transition then moves the camera along GirlCamPath with
 * FinishTransition as its completion message, and FinishTransition hands the camera back to the
 * player and restores control. Audio and Instructions are timed follow-ups queued with Invoke, and
 * cam, controls and audioEngine are inherited from BaseScript.
 */
using UnityEngine;
using System.Collections;

public class KateSetup : BaseScript
{
	private DontLeaveHouse dontleave;
	private camera_effects_tween tweener;
	private DoorStates doorstates;
	private WindowStates windowstates;
	private GameObject flashback, rain;
	private Transform girlcam;
	private Animation girlanim;
	private Light girllight;
	private light_effects_flicker girllightflicker;
	
	/// <summary>
	/// Start runs as a coroutine so that StartTransition can be deferred by one frame after all
	/// lookups are cached.
	/// </summary>
	private IEnumerator Start()
	{
		girllight = GameObject.Find("GirlLight").light;
		girllightflicker = girllight.GetComponent<light_effects_flicker>();
		
		girlanim = GameObject.Find("Kate_Sequence").animation;
		girlcam = GameObject.Find("GirlCam").transform;
		
		rain = GameObject.Find("FPS/RainFallSystem");
		
		flashback = GameObject.Find("Transition");
		tweener = flashback.GetComponentInChildren<camera_effects_tween>();
		
		dontleave = gamelogic.GetComponent<DontLeaveHouse>();
		doorstates = gamelogic.GetComponent<DoorStates>();
		windowstates = gamelogic.GetComponent<WindowStates>();
		
		yield return null;
		
		StartTransition();
	}
	
	public void StartTransition()
	{
		GameObject.Find("Skybox").SetActive(false);
		
		// ZeroCamera(cam, true) here is paired with ZeroCamera(cam, false) in FinishTransition,
		// and the clipping range likewise goes from 0.01 here to 0.2 there.
		CameraManager.ZeroCamera(cam, true);
		
		audioEngine.thunder.Play(1, null, string.Empty, 500, false);
		audioEngine.Openings.Volume(0);
		
		girlcam.camera.enabled = false;
		
		controls.pauseable = false;
		
		Invoke("Audio", 0.3f);
		
		CameraGUI.ChangeToPlayMode();
		
		CameraManager.SetClippingRange(cam.camera, 0.01f);
		
		tweener.twoWay = false;
		tweener.currentDistance = -1;
		
		rain.SetActive(true);
		rain.layer = 0;
		
		// The player controls, pausing and the Openings volume switched off in this method are
		// each restored in FinishTransition.
		controls.TogglePlayerControls(false);
		
		// The camera is unparented before it is moved to the GirlCam pose, so it stops following
		// the player, who is then moved to the Transition object; FinishTransition reparents it.
		CameraManager.GetCurrentCamera(cam).transform.parent = null;
		
		girlanim.CrossFade("idle");
		
		CameraManager.GetCurrentCamera(cam).transform.position = girlcam.transform.position;
		CameraManager.SetRotation(cam, girlcam.transform.rotation);
		
		ambiance.Lightning();
		player.transform.position = flashback.transform.position;
		
		ambiance.storm = true;
		ambiance.PlaySound();
		
		audioEngine.suspended.Play(1, null, string.Empty, 500, false);
		
		sun.enabled = false;
		
		view.Stamina = 100;
		
		doorstates.Init();
		windowstates.Init();
	}
	
	public void Transition()
	{
		// When the move finishes, iTween sends FinishTransition to the Kate_Sequence object given
		// as oncompletetarget, not to this object.
		iTween.MoveTo(CameraManager.GetCurrentCamera(cam), iTween.Hash("path", iTweenPath.GetPath("GirlCamPath"), "time", 3,
					  "easetype", iTween.EaseType.easeInOutElastic, "oncomplete", "FinishTransition", "oncompletetarget", girlanim.gameObject));
	}
	
	public void FinishTransition()
	{
		audioEngine.Openings.Volume(0.8f);
		
		girllightflicker.enabled = true;
		
		// The light flickers for 0.2 s before DisableFlickerLight switches it off.
		Invoke("DisableFlickerLight", 0.2f);
		
		CameraManager.GetCurrentCamera(cam).transform.position = player.transform.position + new Vector3(0, 0.3f, 0);
		CameraManager.SetClippingRange(cam.camera, 0.2f);
		
		CameraManager.ZeroCamera(cam, false);
		
		girlanim.Stop();
		girlanim.gameObject.SetActive(false);
		
		cam.transform.parent = player.transform;
		
		controls.TogglePlayerControls(true);
		
		flashlight.ToggleFlashlight();
		
		dontleave.enabled = true;
		
		controls.pauseable = true;
		
		// Random.Range with ints gives 2, 3 or 4 seconds before the objective and the instruction
		// audio.
		Invoke("Instructions", Random.Range(2, 5));
	}
	
	private void DisableFlickerLight()
	{
		girllight.enabled = false;
	}
	
	public void Audio()
	{
		Game.audioEngine.flashbackintro.Play(1, null, string.Empty, 500, false);
	}
	
	public void Instructions()
	{
		ObjectiveManager.SetObjective(ObjectiveManager.objectives.SECUREHOUSE, true);
		
		Game.audioEngine.flashbackinstruct.Play(1, null, string.Empty, 500, false);
	}
}
