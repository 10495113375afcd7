// Stand-in for the Unity engine's scripting API (UnityEngine): immediate-mode GUI; draw calls do nothing and buttons are never pressed.
namespace UnityEngine
{
	public enum ScaleMode { StretchToFill = 0, ScaleToFit = 2 }
	// Text styling for a renderer that does not exist here.
	public class GUIStyle {}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }

		public static void DrawTexture (Rect position, Texture image) {}
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode) {}
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) {}
		public static void Label (Rect position, string text, GUIStyle style) {}
		public static bool Button (Rect position, string text, GUIStyle style) { return false; }
	}

	// Gizmos are editor drawings; nothing to draw here.
	public static class Gizmos
	{
		public static void DrawWireSphere (Vector3 center, float radius) {}
	}
}
