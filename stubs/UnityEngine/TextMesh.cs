// Stand-in for the Unity engine's scripting API (UnityEngine): TextMesh, keeping its text; nothing is drawn.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}
}
