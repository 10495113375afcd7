using UnityEngine;

/// <summary>
/// Camera helpers that work in and out of VR. A camera object X may have a VR twin named "OVR" + X;
/// with VR on the twin is the camera in use.
/// </summary>
public static class CameraManager {

	// VR on turns off each camera that has a twin; VR off hides the twins. The VR reading theatre is
	// hidden until a page is read.
	public static void SetupCameras() {
		bool vr = GameManager.VREnabled();
		foreach(Camera camera in Object.FindObjectsOfType<Camera>()) {
			GameObject twin = GameObject.Find("OVR" + camera.name);
			if(twin == null) { continue; }
			if(vr) { camera.enabled = false; } else { twin.SetActive(false); }
		}
		if(Game.OVRTheatre != null) { Game.OVRTheatre.SetActive(false); }
	}

	public static GameObject GetCurrentCamera(GameObject cam) {
		if(!GameManager.VREnabled()) { return cam; }
		GameObject twin = GameObject.Find("OVR" + cam.name);
		if(twin == null) { return cam; }
		return twin;
	}

	public static void ToggleCamera(Camera camera, bool on) {
		foreach(Camera c in Cameras(camera)) { c.enabled = on; }
	}

	// A negative far keeps the far plane
	public static void SetClippingRange(Camera camera, float near, float far = -1f) {
		foreach(Camera c in Cameras(camera)) {
			c.nearClipPlane = near;
			if(far >= 0f) { c.farClipPlane = far; }
		}
	}

	public static void SetCameraCullingMask(Camera camera, int mask, CameraClearFlags clearFlags) {
		foreach(Camera c in Cameras(camera)) {
			c.cullingMask = mask;
			c.clearFlags = clearFlags;
		}
	}

	// Turns the camera in use straight along its parent; detach also takes it off its parent
	public static void ZeroCamera(GameObject cam, bool detach) {
		Transform current = GetCurrentCamera(cam).transform;
		current.localRotation = Quaternion.identity;
		if(detach) { current.parent = null; }
	}

	public static void SetRotation(GameObject cam, Quaternion rotation) {
		GetCurrentCamera(cam).transform.rotation = rotation;
	}

	// The camera itself, or every camera of its VR twin
	private static Camera[] Cameras(Camera camera) {
		GameObject current = GetCurrentCamera(camera.gameObject);
		if(current == camera.gameObject) { return new Camera[] { camera }; }
		return current.GetComponentsInChildren<Camera>();
	}
}
