/*
 * Volume slider whose knob x maps linearly to volume as (x - min_local) / distance; OnEnable
 * places the knob from the saved Volume, and dragging or releasing saves and applies the value.
 */
using UnityEngine;
using System;

public class slider_volume : slider_base {

	[NonSerialized] public float max_local = 14;
	[NonSerialized] public float min_local = 3.5f;

	private float distance = 10f;

	// Unity Enable
	void OnEnable() {
		// Inverse of GetValue, clamped to min_local through max_local; a saved volume of 0.5 gives
		// x = 0.5 × 10 + 3.5 = 8.5.
		slider.localPosition = new Vector3(Mathf.Clamp(SaveManager.GetFloat("Volume") * distance + min_local, min_local, max_local), slider.localPosition.y, slider.localPosition.z);
	}

	// OnMouseDrag
	void OnMouseDrag() {
		base.OnMouseDrag();
		// Volume is saved and applied on every drag frame as well as on release.
		float value = GetValue();
		SaveManager.SetFloat("Volume", value);
		GameManager.SetVolumeLevel(value);
	}

	// OnMouseUp
	void OnMouseUp() {
		float value = GetValue();
		SaveManager.SetFloat("Volume", value);
		GameManager.SetVolumeLevel(value);
	}

	// Returns Volume Value
	public float GetValue() { return (slider.localPosition.x - min_local) / distance; }
}
