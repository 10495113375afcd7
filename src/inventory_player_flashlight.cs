/*
 * Drives the player's flashlight: toggling needs the Flashlight item, switches weapon through the
 * controller and raises or lowers the light 0.4 s later, while switching blocks toggles in
 * between. Brightness follows battery life, and in hardcore DrainLife takes one percent every
 * fTimeToDrainOnePercent seconds, dims the beam and turns it off at zero. The volume light
 * renderer is hidden again 0.2 s after each enable and raise.
 */
using UnityEngine;
using System.Collections;

public class inventory_player_flashlight : BaseScript
{
	private bool isWorthWhile = true;
	public float fBatteryLife = 100f;
	public float fTimeToDrainOnePercent = 2f;
	public Renderer rVolumeLight;
	
	public bool bFocused = true;
	public LayerMask mFocusMask;
	
	private bool bLineMode = false;
	
	private bool bFlashlightIsOn = false;
	private bool switching = false;
	private float intensityCache;
	private void OnEnable()
	{
		rVolumeLight = transform.parent.FindChild("V-Light").renderer;
		rVolumeLight.enabled = false;
		if (!bFlashlightIsOn) light.intensity = 0f;
		
		Invoke("Delay", 0.2f);
	}

	private void Delay()
	{
		rVolumeLight.enabled = false;
	}
	
	public void IsWorthWhile(bool toggle)
	{
		isWorthWhile = toggle;
	}
	private void RaiseFlashlight()
	{
		light.shadows = LightShadows.None;

		// Above 50% the beam is at full, 0.5 on the Kate level and 1 elsewhere, and cached for
		// ToggleMode; at or below 50% it is battery / 50, so 40% gives 0.8.
		if (fBatteryLife > 50f)
		{
			if (Application.loadedLevel == GameManager.lvl_kate)
			{
				light.intensity = 0.5f;
			}
			else
			{
				light.intensity = 1f;
			}
			intensityCache = light.intensity;
		}
		else
		{
			light.intensity = (fBatteryLife / 100f) * 2f;
		}
		bFlashlightIsOn = true;
		
		//Only start the drain if we're in hardcore
		if (GameManager.isHardcore())
		{
			InvokeRepeating("DrainLife", 1f, fTimeToDrainOnePercent);
		}
		
		audioEngine.flashlight.Play(1f, null, string.Empty, 500f, false);
		
		Invoke("Delay", 0.2f);
		
		enabled = true;
		switching = false;
	}
	
	private void LowerFlashlight()
	{
		switching = false;
		Delay();
	}
	
	public void ToggleFlashlight()
	{
		if (switching)
			return;
		switching = true;
		
		if (inventory_player_manager.HasItem("Flashlight"))
		{
			//Turn it on
			if (!bFlashlightIsOn)
			{
				//We don't want it to turn back on if it's dead
				if (fBatteryLife > 0f && isWorthWhile)
				{
					controller.SetNextWeapon();
					Invoke("RaiseFlashlight", 0.4f);
				}
				else if (!isWorthWhile)
				{
					gamegui.InitializeGUI("flashlightnotworthit", 3f, GUIManager.displayanimations.FADEINOUT, 1);
					switching = false;
				}
				else
				{
					gamegui.InitializeGUI("flashlightdead", 3f, GUIManager.displayanimations.FADEINOUT, 1);
					switching = false;
				}
			}
			//Turn it off
			else
			{
				audioEngine.flashlight.Play(1f, null, string.Empty, 500f, false);
				
				light.intensity = 0f;
				bFlashlightIsOn = false;
				// CancelInvoke with no name also stops DrainLife and any pending RaiseFlashlight
				// or Delay.
				CancelInvoke();
				
				
				controller.SetNextWeapon();
				Invoke("LowerFlashlight", 0.4f);
				enabled = false;
			}
		}
		else
		{
			switching = false;
			gamegui.InitializeGUI("noflashlight", 3f, GUIManager.displayanimations.FADEINOUT, 0);
		}
	}
	
	public bool isOn()
	{
		return bFlashlightIsOn;
	}
	
	public bool isLined()
	{
		return bLineMode;
	}
	
	public bool isOnAndFocused()
	{
		if (!bFocused)
		{
			return false;
		}
		else if (!bFlashlightIsOn)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	public float GetBatteryLife()
	{
		return fBatteryLife;
	}
	
	private void DrainLife()
	{
		fBatteryLife --;
		
		if (fBatteryLife < 50f)
		{
			// Below 50% the beam first snaps down to the previous percent's level if it is
			// brighter, then fades 0.001 per frame to the new one: from 40 to 39 it snaps to 0.8
			// and takes 20 frames to reach 0.78.
			if (((fBatteryLife + 1f) / 100) * 2f < transform.light.intensity)
			{
				StopAllCoroutines();
				transform.light.intensity = ((fBatteryLife + 1f) / 100) * 2f;
			}
		
			StartCoroutine(TweenLightIntensity((fBatteryLife / 100f) * 2f));
		}
		
		// At zero the light is toggled off and the battery pinned at 0, so ToggleFlashlight will
		// refuse to raise it again.
		if (fBatteryLife <= 0)
		{
			ToggleFlashlight();
			fBatteryLife = 0;
			CancelInvoke("DrainLife");
		}
	}
	
	private IEnumerator TweenLightIntensity(float pfLightIntensity)
	{	
		while (pfLightIntensity < transform.light.intensity)
		{
			transform.light.intensity -= 0.001f;
			yield return null;
		}
	}
	
	public void ToggleMode()
	{
		audioEngine.flashlight.Play(1f, null, string.Empty, 500f, false);
		
		if (bLineMode)
		{
			flashlight.light.intensity = fBatteryLife > 50f ? intensityCache : (fBatteryLife / 100f) * 2f;
			flashlight.light.spotAngle = 50f;
			if (Application.loadedLevel == GameManager.lvl_forest)
			{
				flashlight.light.range = 200f;
			}
			else
			{
				flashlight.light.range = 150f;
			}
			bLineMode = false;
		}
		else
		{
			// Line mode is a narrow, brighter, longer beam; leaving it restores the raised beam's
			// intensity for the battery left.
			flashlight.light.intensity = 2f;
			flashlight.light.spotAngle = 15f;
			flashlight.light.range = 250f;
			bLineMode = true;
		}
	}
}
