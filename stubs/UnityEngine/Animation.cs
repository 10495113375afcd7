// Stand-in for the Unity engine's scripting API (UnityEngine): Animation (legacy), keeping the clip asked for; nothing is animated.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		string clip;

		public bool Play (string animation) { clip = animation; return true; }
		public void CrossFade (string animation) { clip = animation; }
		public void Stop () { clip = null; }
	}
}
