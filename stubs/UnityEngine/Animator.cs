// Stand-in for the Unity engine's scripting API (UnityEngine): Animator, keeping its bool parameters and look-at target; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Vector3 lookAtPosition;
		float lookAtWeight;

		public bool applyRootMotion { get; set; }

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetLookAtPosition (Vector3 position) { lookAtPosition = position; }
		public void SetLookAtWeight (float weight) { lookAtWeight = weight; }
	}
}
