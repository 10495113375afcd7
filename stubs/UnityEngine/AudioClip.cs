// Stand-in for the Unity engine's scripting API (UnityEngine): AudioClip, a named sound of a given length (1 s unless set).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}
}
