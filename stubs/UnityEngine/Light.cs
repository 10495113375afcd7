// Stand-in for the Unity engine's scripting API (UnityEngine): Light, keeping its settings; nothing is lit.
namespace UnityEngine
{
	public enum LightType { Directional = 1, Point = 2 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
	public enum LightRenderMode { Auto = 0, ForcePixel = 1 }

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public LightShadows shadows { get; set; } = LightShadows.None;
		public LightRenderMode renderMode { get; set; } = LightRenderMode.Auto;
	}
}
