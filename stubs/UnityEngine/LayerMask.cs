// Stand-in for the Unity engine's scripting API (UnityEngine): LayerMask, a bit mask of layers.
namespace UnityEngine
{
	public struct LayerMask
	{
		int mask;

		public static implicit operator int (LayerMask m) { return m.mask; }
		public static implicit operator LayerMask (int i) { LayerMask m; m.mask = i; return m; }
	}
}
