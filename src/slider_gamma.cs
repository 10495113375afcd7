/*
 * Gamma slider: OnEnable picks the GammaCorrectionEffect to drive and places the knob from the
 * saved Gamma. Dragging maps the knob position to a gamma between 0.5 and 2 and applies it live,
 * and mouse up saves it.
 */
using UnityEngine;

public class slider_gamma : slider_base {

	public GammaCorrectionEffect gammaSettings;
	[HideInInspector] public float storedX;

	public float rangeMin, rangeMax;

	// Unity Awake
	void Awake() {
		// The knob's start x defines the range: with a start x of 9 and the defaults -5 and 5,
		// rangeMin is 4 and rangeMax is 14.
		storedX = slider.localPosition.x;
		rangeMin = slider.localPosition.x + minPosition;
		rangeMax = slider.localPosition.x + maxPosition;
	}
	
	// Unity Enable
	void OnEnable() {
		// The GUICam effect is tried first, then the weapon camera's when Game.values is set; in
		// VR, the OVR weapon camera's effect replaces either.
		gammaSettings = GameObject.Find("GUICam").GetComponent<GammaCorrectionEffect>();
		if(gammaSettings == null) {
			if(Game.values != null) { gammaSettings = Game.wepcam.GetComponent<GammaCorrectionEffect>(); }
		}
		if(GameManager.VREnabled()) { gammaSettings = GameObject.Find("OVRWeaponCamera").GetComponent<GammaCorrectionEffect>(); }
		// In the example range, a saved gamma of 1.25 maps to x 9, the midpoint.
		slider.localPosition = new Vector3(ConvertRange(0.5f, 2f, rangeMin, rangeMax, SaveManager.GetFloat("Gamma")), slider.localPosition.y, slider.localPosition.z);
	}

	// OnMouseDrag
	void OnMouseDrag() {
		// The base call moves the knob first, so the gamma reads the new position.
		base.OnMouseDrag();
		gammaSettings.gamma = ConvertRange(rangeMin, rangeMax, 0.5f, 2f, slider.localPosition.x);
	}
	
	// OnMouseUp
	void OnMouseUp() { SaveManager.SetFloat("Gamma", Mathf.Clamp(gammaSettings.gamma, 0f, 2f)); }
}
