/*
 * Finds the player's image-effect components by searching a fixed list of cameras in priority
 * order. The first match for each effect type is stored in public fields that subclasses use. The
 * inherited cameras wepcam, cam, crosscam and guicam are read only after base.Awake has run, and
 * each search chain ends with this object itself. SetCamera replaces six of the references with
 * those found on one given camera.
 */
using UnityEngine;

public class ImageEffectsBaseScript : BaseScript
{	
	[HideInInspector] public DesaturateEffect desaturation;  
	[HideInInspector] public GlowEffect glow;  
	[HideInInspector] public SunShafts sunshafts;  
	[HideInInspector] public Vignetting vignette;  
	[HideInInspector] public NoiseEffect noise;  
	[HideInInspector] public Fisheye fisheye;  
	[HideInInspector] public SSAOEffect ssao;  
	[HideInInspector] public Color3Grading color3;  

	// Called in Awake from any script that inherits from this one  
	// Finds all the corresponding scripts on the player

	protected void Awake()
	{	
		base.Awake();
		
		// Glow, desaturation, sun shafts and vignette try the weapon camera first, then the main
		// camera, then this object.
		if(wepcam != null) glow = wepcam.GetComponent<GlowEffect>();
		if (glow == null && cam != null) glow = cam.GetComponent<GlowEffect>();  
		if (glow == null) glow = GetComponent<GlowEffect>();  
		
		if(wepcam != null) desaturation = wepcam.GetComponent<DesaturateEffect>();
		if (desaturation == null && cam != null) desaturation = cam.GetComponent<DesaturateEffect>();  
		if (desaturation == null) desaturation = GetComponent<DesaturateEffect>();  

		if(wepcam != null) sunshafts = wepcam.GetComponent<SunShafts>();
		if (sunshafts == null && cam != null) sunshafts = cam.GetComponent<SunShafts>();  
		if (sunshafts == null) sunshafts = GetComponent<SunShafts>();  

		if(wepcam != null) vignette = wepcam.GetComponent<Vignetting>();
		if (vignette == null && cam != null) vignette = cam.GetComponent<Vignetting>();  
		if (vignette == null) vignette = GetComponent<Vignetting>();  

		// Noise, fisheye and SSAO start at crosscam, then try guicam, wepcam, cam and finally this
		// object. An effect present on several cameras therefore resolves to the earliest one in
		// that order.
		if(crosscam != null) noise = crosscam.GetComponent<NoiseEffect>();
		if (noise == null && guicam != null) noise = guicam.GetComponent<NoiseEffect>();  
		if (noise == null && wepcam != null) noise = wepcam.GetComponent<NoiseEffect>();  
		if (noise == null && cam != null) noise = cam.GetComponent<NoiseEffect>();  
		if (noise == null) noise = GetComponent<NoiseEffect>();  

		if(crosscam != null) fisheye = crosscam.GetComponent<Fisheye>();
		if (fisheye == null && guicam != null) fisheye = guicam.GetComponent<Fisheye>();  
		if (fisheye == null && wepcam != null) fisheye = wepcam.GetComponent<Fisheye>();  
		if (fisheye == null && cam != null) fisheye = cam.GetComponent<Fisheye>();  
		if (fisheye == null) fisheye = GetComponent<Fisheye>();  

		// Colour grading checks the main camera first. The null test also keeps any reference
		// already set before Awake.
		if (color3 == null && cam != null) color3 = cam.GetComponent<Color3Grading>();
		if (color3 == null && crosscam != null) color3 = crosscam.GetComponent<Color3Grading>();  
		if (color3 == null && guicam != null) color3 = guicam.GetComponent<Color3Grading>();  
		if (color3 == null && wepcam != null) color3 = wepcam.GetComponent<Color3Grading>();  
		if (color3 == null) color3 = GetComponent<Color3Grading>();  

		if(crosscam != null) ssao = crosscam.GetComponent<SSAOEffect>();
		if (ssao == null && guicam != null) ssao = guicam.GetComponent<SSAOEffect>();  
		if (ssao == null && wepcam != null) ssao = wepcam.GetComponent<SSAOEffect>();  
		if (ssao == null && cam != null) ssao = cam.GetComponent<SSAOEffect>();  
		if (ssao == null) ssao = GetComponent<SSAOEffect>();  
	}
	
	public void SetCamera(GameObject camera)
	{
		// A null camera leaves every reference unchanged. Otherwise each of the six is
		// overwritten, and becomes null where the camera lacks that effect; glow and SSAO are left
		// as they were.
		if (camera == null) return;
		color3 = camera.GetComponent<Color3Grading>(); 
		desaturation = camera.GetComponent<DesaturateEffect>(); 
		sunshafts = camera.GetComponent<SunShafts>(); 
		vignette = camera.GetComponent<Vignetting>(); 
		noise = camera.GetComponent<NoiseEffect>(); 
		fisheye = camera.GetComponent<Fisheye>(); 
	}
}
