// Stand-in for the Unity engine's scripting API (UnityEngine): Camera, keeping its view settings; nothing is rendered.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float fieldOfView { get; set; } = 60f;

		// The first enabled camera tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		// The camera being rendered: the main camera, else the first enabled one.
		public static Camera current {
			get {
				Camera m = main;
				if (m != null) return m;
				foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera)))
					if (c.enabled) return c;
				return null;
			}
		}

		// A ray from the camera through the screen point (pixels), through the camera's viewport.
		public Ray ScreenPointToRay (Vector3 position)
		{
			float w = Screen.width * rect.width, h = Screen.height * rect.height;
			float nx = (position.x - Screen.width * rect.x) / w * 2f - 1f, ny = (position.y - Screen.height * rect.y) / h * 2f - 1f;
			float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Transform tr = transform;
			Vector3 dir = tr.forward + tr.right * (nx * t * w / h) + tr.up * (ny * t);
			return new Ray(tr.position + dir * nearClipPlane, dir);
		}
	}
}
