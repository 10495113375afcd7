/*
 * Drives a sanity-based glitch effect on the player. Each physics step picks an intensity and then
 * either applies randomized noise, vignette, fisheye, audio mixing and vibration, or reverts them
 * to the values cached in Awake. The intensity comes from a timed burst set by GlitchEffect or,
 * when no burst is running, from 100 minus the player's sanity. Revert keeps running on quiet
 * steps until it has run more than five times in a row, and Apply resets that count.
 */
using UnityEngine;

public class Glitch : ImageEffectsBaseScript 
{
	// GLITCH
	
	public bool isActive = true;
	public bool visuals = true;
	public bool sound = true;
	public bool scaredsound = true;
	
	private float glitchIntensity; 
	private float glitchDuration; 
	private float startTime; 
	private float noiseCache;
	private float noiseScratchCache;
	private float vignetteCache;
	private float fisheyeCache;
	private float san1;
	private float san2;
	private float san3;
	private float staticglitch;
	
	/// <summary>
	/// Set once Revert has run more than five times with no Apply in between, which stops further
	/// reverts on quiet steps.
	/// </summary>
	private bool reverted; 
	private int revertCount;
	
	void Awake () 
	{
		if (!isActive) enabled = false;
		
		base.Awake();
		
		if (noise != null) {
			noiseCache = noise.grainIntensityMax; 
			noiseScratchCache = noise.scratchIntensityMax; 
		} else {
			if (Debug.isDebugBuild) Debug.LogError("Error: Noise Script is missing on the player"); 
		}
		
		if (vignette != null) {
			vignetteCache = vignette.chromaticAberration; 
		} else {
			if (Debug.isDebugBuild) Debug.LogError("Error: Vignette Script is missing on the player"); 
		}
		
		if (fisheye != null) {
			fisheyeCache = fisheye.strengthX; 
		} else {
			if (Debug.isDebugBuild) Debug.LogError("Error: Fisheye Script is missing on the player"); 
		}

		if (GameManager.VREnabled()) {
			SetCamera(GameObject.Find("OVRWeaponCamera"));
		}
	}
	
	void Start()
	{
		if (audioEngine == null) audioEngine = GameObject.Find("Intro").GetComponent<AudioEngine>();
		if (view == null) view = gameObject.AddComponent<PlayerScript>(); 
		
		audioEngine.scared.Play();
		audioEngine.san1.Play();
		audioEngine.san2.Play();
		audioEngine.san3.Play();
		
		GlitchEffect(0.0f, 0.0f);
	}
	
	public void GlitchEffect(float duration, float intensity) 
	{
		startTime = Time.time; 
		glitchIntensity = intensity; 
		glitchDuration = duration; 
	}
	
	void FixedUpdate()
	{ 
		// A nonzero duration marks a timed burst. Once the burst has run out, it is cleared and
		// reverted once, so sanity drives the effect again from the next step.
		if (Time.time > startTime + glitchDuration && glitchDuration != 0.0f) 
		{
			glitchDuration = 0.0f; 
			glitchIntensity = 0.0f; 
			Revert(); 
			return; 
		}
		
		// With no burst running, intensity follows sanity, so a sanity of 70 gives an intensity of
		// 30.
		if (glitchDuration == 0.0f) glitchIntensity = 100.0f - view.Sanity; 
		
		if(scaredsound)
        {
            // The scared sound jumps straight up to a higher level but falls by only 0.01 a step,
            // so it fades out slowly, including after the player has lost.
            if (glitchIntensity/100.0f > audioEngine.scared.Volume() && !view.lost)
            {
                audioEngine.scared.Volume(glitchIntensity/100.0f);
			}
			else
			{
				audioEngine.scared.Volume(audioEngine.scared.Volume()-0.01f);
			}
        } else {
			audioEngine.scared.Volume(0.0f);
		}
		
		// && binds tighter than ||, so a running burst always applies. Otherwise the chance is
		// (intensity + 35) / 100, for example 60% at intensity 25, and it becomes certain from
		// intensity 65 up.
		if(Random.value < ((glitchIntensity + 35.0f) / 100.0f) && glitchIntensity > 0.0f || glitchDuration > 0.0f)
		{
			Apply(); 
		} else {
			if(!reverted) Revert(); 
		}
	}
	
	void Apply()
	{
		Visuals();
		SoundVolume();
		revertCount = 0; 
		reverted = false; 
	}
	
	void Revert()
	{
		if (!view.lost && endgame != null) endgame.camera.enabled = false;
		
		vignette.chromaticAberration = vignetteCache; 
		noise.grainIntensityMax = noiseCache; 
		noise.scratchIntensityMax = noiseScratchCache;

		if (!GameManager.VREnabled()) {
			fisheye.strengthY = fisheyeCache;
			fisheye.strengthX = fisheyeCache;
		}

		noise.enabled = false; 
		if(fisheye != null) fisheye.enabled = false;
		HapticsManager.StopVibration(HapticsManager.Vibration_Motors.Left_Right);
		Mixer(0.0f, 0.0f, 0.0f, 0.0f);
		
		revertCount ++;
		if (revertCount > 5) reverted = true; 
	}
	
	void Visuals()
	{
		if (!visuals) return;
		if (!noise.enabled) {
			noise.enabled = true; 
			vignette.enabled = true;

			if (fisheye != null) fisheye.enabled = true;
		}

		if (!GameManager.VREnabled())
			vignette.chromaticAberration = Random.Range(vignetteCache, 1.5f * glitchIntensity + 50.0f); 

		noise.grainIntensityMax = Random.Range(noiseCache, 0.015f * glitchIntensity); 
		noise.scratchIntensityMax = Random.Range(noiseScratchCache, 0.005f * glitchIntensity); 
		
		if (!GameManager.VREnabled()) {
			// At most one fisheye axis changes per step: Y with about a 15% chance, otherwise X
			// with a 25% chance. At intensity 50 the range is -0.5 to 0.25, and it narrows to zero
			// as intensity nears 100.
			if(Random.value > 0.85f && (view.cansee || view.lost))
				fisheye.strengthY = Random.Range(-0.01f * (100-glitchIntensity), 0.005f * (100-glitchIntensity));
			else if(Random.value > 0.75f && (view.cansee || view.lost))
				fisheye.strengthX = Random.Range(-0.01f * (100-glitchIntensity), 0.005f * (100-glitchIntensity));
		}
		
		// About one step in a thousand shows the endgame camera, once progress is past 3 and the
		// player can see. Otherwise the camera is hidden unless the player has lost.
		if(Random.value > 0.999f && view.progress > 3 && !view.lost && view.cansee)
		{
			endgame.camera.enabled = true; 
		}
		else if (!view.lost)
		{
			endgame.camera.enabled = false;
		}
	}
	
	
	void SoundVolume()
	{
		if(sound)
		{
			// san2 rises from 0 at intensity 30 to 1 at 100, and san3 rises from 0 at 60 to 1 at
			// 100. At intensity 80, san2 = 50/70 ≈ 0.71 and san3 = 0.5.
			if (glitchIntensity > 60.0f) {san2 = (glitchIntensity - 30.0f)/70.0f; san3 = (glitchIntensity - 60.0f)/40.0f;} 
			else if (glitchIntensity > 30.0f) {san2 = (glitchIntensity - 30.0f)/70.0f; san3 = 0.0f;} 
			else {san2 = 0.0f; san3 = 0.0f;}
			
			san1 = glitchIntensity/100.0f; 
			staticglitch = 0.5f;
			
			Mixer(san1, san2, san3, staticglitch);
			
			// The static clip starts only when it is not already playing, so a step does not
			// restart it.
			if(!audioEngine.staticglitch.isPlaying() && glitchIntensity > 0.0f)
            	audioEngine.staticglitch.Play(0.5f);
			
            HapticsManager.SetVibration(HapticsManager.Vibration_Motors.Left_Right, true, san3);
        }
	}
	void Mixer(float san1, float san2, float san3, float staticglitch)
	{
		san1 = Mathf.Clamp01(san1);
		san2 = Mathf.Clamp01(san2);
		san3 = Mathf.Clamp01(san3);
		staticglitch = Mathf.Clamp01(staticglitch);
		
		audioEngine.san1.Volume(san1);
		audioEngine.san2.Volume(san2);
		audioEngine.san3.Volume(san3);
		// A static level of zero stops the clip instead of setting its volume.
		if(staticglitch <= 0.0f) 
		{
			audioEngine.staticglitch.Stop();
		} else {
			audioEngine.staticglitch.Volume(staticglitch);	
		}
	}
}
