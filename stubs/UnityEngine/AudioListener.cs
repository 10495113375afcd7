// Stand-in for the Unity engine's scripting API (UnityEngine): AudioListener, the master volume and pause.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
