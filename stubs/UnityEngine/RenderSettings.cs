// Stand-in for the Unity engine's scripting API (UnityEngine): RenderSettings, the scene's fog, ambient light and skybox.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Material skybox { get; set; }
	}
}
