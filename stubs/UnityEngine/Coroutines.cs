// Stand-in for the Unity engine's scripting API (UnityEngine): coroutine handles and the yield instructions they wait on.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal float resumeAt;
		internal int frame, fixedStep;
		internal bool done;
	}

	// Waits this many seconds of scaled time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction {}
}
