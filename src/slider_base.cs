/*
 * Base for draggable sliders: pressing or dragging casts a ray from guiCAM through the mouse and
 * sets the knob's local x from the hit point, clamped to the min and max positions and shifted by
 * offset. ConvertRange maps a value linearly from one range to another; subclasses use it to turn
 * knob positions into settings and back.
 */
using UnityEngine;
using System;

public class slider_base : MonoBehaviour {
	
	public Transform slider;
	public Camera guiCAM;

	public float maxPosition = 5f;
	public float minPosition = -5f;
	public float positionToSettingRatio = 0.146f;

	[HideInInspector] public float offset = 9f;

	// OnMouseDown
	protected void OnMouseDown() { UpdatePosition(); }

	// OnMouseDrag
	protected void OnMouseDrag() { UpdatePosition(); }

	// Updates Slider Position
	protected void UpdatePosition() {
		Ray ray = guiCAM.ScreenPointToRay(Input.mousePosition);

		RaycastHit hit;
		// The ray can hit any collider within 10000 units; if it hits none, the knob stays put.
		if(Physics.Raycast(ray, out hit, 10000f)) {
			Vector3 hitPos = transform.InverseTransformPoint(hit.point);
			// x is mirrored before clamping; for example, a hit at local x -7 becomes 7, clamps to
			// 5, and with offset 9 puts the knob at 14.
			hitPos.x = -1 * hitPos.x;
			slider.localPosition = new Vector3(Mathf.Clamp(hitPos.x, minPosition, maxPosition) + offset, slider.localPosition.y, slider.localPosition.z);
		}
	}

	// Convert Range
	public float ConvertRange(float OldMin, float OldMax, float NewMin, float NewMax, float value) {
		float OldRange = (OldMax - OldMin);
		float NewRange = (NewMax - NewMin);
		// OldMin must differ from OldMax; for example, ConvertRange(4, 14, 0.5, 2, 9) gives (5 ×
		// 1.5) / 10 + 0.5 = 1.25.
		float newVal = (((value - OldMin) * NewRange) / OldRange) + NewMin;
		return (Mathf.Clamp(newVal, NewMin, NewMax));
	}
}
