/*
 * Handles the screen shown when the player loses. PlayerLost swaps the player, weapon and GUI
 * cameras for this object's own camera and freezes the player. It then either runs a timed flicker
 * effect or goes straight to the outcome. The outcome is loading a given level if one was passed;
 * otherwise the retry menu appears after a second and Quit starts, which counts the loss, fades
 * the audio out and waits for the menu key.
 */
using UnityEngine;
using System.Collections;

public class LoseScript : BaseScript
{
	[System.NonSerialized] public Light spotlight;
	protected GameObject retryMenu;
	protected bool noisetoggle;
	
	protected float starttime;
	public float duration = 2.0f;
	
	/// <summary>
	/// -9999 marks that no level is pending; PlayerLost stores loadlevel here only when it differs
	/// from its default of 9999, so PlayerLost(true, 3) later loads level 3.
	/// </summary>
	private int loadOnceComplete = -9999;
	
	protected void Start()
	{
		retryMenu = transform.FindChild("RetryMenu").gameObject;
		spotlight = transform.FindChild("Spotlight").light;
		spotlight.intensity = 0.0f;
		CameraManager.ToggleCamera(camera, false);
		retryMenu.SetActive(false);
	}
	
	private IEnumerator ToggleRetryMenu(bool toggle)
	{
		yield return new WaitForSeconds(1.0f);
		retryMenu.SetActive(toggle);
	}
	
	private IEnumerator Quit()
	{
		if (Application.loadedLevel == GameManager.lvl_facility) GameManager.timesKilled++;
		// timesKilled rises only in the facility level, and the achievement is set on the call
		// where it equals exactly 3.
		if (GameManager.timesKilled == 3) AchievementManager.SetAchievement("YOUTRIED_ACHIEVEMENT_1", true);
		
		LeaderboardManager.UpdateStat("TIMES_KILLED", 1);
		
		while (true)
		{
			if (input_manager.MenuKeyDown())
			{
				Load(GameManager.lvl_mainMenu, LoadingScreen.loadScreens.DEFAULT, true);
			}
			
			// Volume drops by 0.05 per frame, so from 1 it reaches silence in about 20 frames; the
			// loop never exits on its own.
			if (AudioListener.volume > 0.0f)
			{
				AudioListener.volume -= 0.05f;
			}
			
			yield return null;
		}
	}
	
	public virtual void PlayerLost(bool effect = true, int loadlevel = 9999)
	{
		RenderSettings.ambientLight = new Color(0, 0, 0, 0);
		
		view.Sanity = 100;
		
		audioEngine.Music.Volume(0.0f);
		audioEngine.slenderRoam.Stop();
		
		view.lost = true;
		
		crosscam.camera.enabled   = false;
		
		CameraManager.ToggleCamera(camera, true);
		CameraManager.ToggleCamera(guicam.camera, false);
		
		wepcam.camera.enabled = false;
		CameraManager.ToggleCamera(cam.camera, false);
		
		glitch.sound = false;
		
		view.enabled = false;
		controls.TogglePlayerControls(false);
		
		if (slender != null) slender.isEnabled(false);
		
		glitch.SetCamera(gameObject);
		
		if (loadlevel != 9999)
		{
			loadOnceComplete = loadlevel;
		}
		
		if (effect)
		{
			Invoke("StartLostEffect", Random.Range(0.0f, 2.0f));
		}
		else
		{
			LostNoEffect();
		}
		
		if (sun != null) sun.enabled = false;
	}
	
	public void StartLostEffect()
	{
		starttime = Time.time;
		
		InvokeRepeating("LostEffect", 0.0f, 0.02f);
		glitch.GlitchEffect(duration, 75);
	}
	
	public void LostEffect()
	{
		// Timeline with the default duration of 2: for the first 2 s, about 70% of the 0.02 s
		// ticks set noisetoggle, which drives the spotlight and the three san volumes. From 2 s to
		// 3 s the toggle stays false and Sanity is held at 95. At 3 s the outcome runs and
		// CancelInvoke stops the repeat.
		if (Time.time > starttime + duration)
		{
			view.Sanity = 95;
			noisetoggle = false;
		}
		else if (Random.value < 0.7)
		{
			noisetoggle = true;
		}
		else
		{
			noisetoggle = false;
		}
		
		spotlight.intensity = BoolToInt(noisetoggle);
		
		audioEngine.san1.Volume(BoolToInt(noisetoggle));
		audioEngine.san2.Volume(BoolToInt(noisetoggle));
		audioEngine.san3.Volume(BoolToInt(noisetoggle));
		
		if (Time.time > starttime + (duration + duration/2))
		{
			if (loadOnceComplete != -9999)
			{
				Load(loadOnceComplete, LoadingScreen.loadScreens.DEFAULT, true);
			}
			else
			{
				StartCoroutine(ToggleRetryMenu(true));
				StartCoroutine("Quit");	
			}
			
			Screen.lockCursor = false;
			CancelInvoke();
		}
	}
	
	public void LostNoEffect()
	{
		view.Sanity = 95;
		glitch.GlitchEffect(0.2f, 500);
		
		Screen.lockCursor = false;
		
		if (loadOnceComplete != -9999)
		{
			Load(loadOnceComplete, LoadingScreen.loadScreens.DEFAULT, true);
		}
		else
		{
			StartCoroutine(ToggleRetryMenu(true));
			StartCoroutine("Quit");	
		}
	}
}
