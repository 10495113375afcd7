// Stand-in for the Unity engine's scripting API (UnityEngine): Input, the buttons, keys, axes and mouse the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// Held controls; down and up last for the frame after the change.
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string[] joysticks = new string[0];

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Button, key and axis names that were never set read as false or 0 in this stub, unlike
		/// Unity, which throws for a name its input settings don't define.
		/// </summary>
		public static bool GetButton (string buttonName) { return held.Contains("b:" + buttonName); }
		public static bool GetButtonDown (string buttonName) { return down.Contains("b:" + buttonName); }
		public static bool GetButtonUp (string buttonName) { return up.Contains("b:" + buttonName); }
		public static bool GetKeyDown (string name) { return down.Contains("k:" + name); }
		public static bool GetMouseButton (int button) { return held.Contains("m:" + button); }

		public static float GetAxisRaw (string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static string[] GetJoystickNames () { return (string[])joysticks.Clone(); }

		internal static void Set (string control, bool isDown)
		{
			if (isDown ? held.Add(control) : held.Remove(control)) (isDown ? down : up).Add(control);
		}
		internal static void SetAxis (string axisName, float value) { axes[axisName] = value; }
		internal static bool KeyWentDown () { foreach (string c in down) if (!c.StartsWith("m:")) return true; return false; }
		internal static void EndFrame () { down.Clear(); up.Clear(); }
		internal static void Reset ()
		{
			held.Clear(); down.Clear(); up.Clear(); axes.Clear();
			joysticks = new string[0];
			mousePosition = Vector3.zero;
		}
	}
}
