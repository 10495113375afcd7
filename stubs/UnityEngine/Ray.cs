// Stand-in for the Unity engine's scripting API (UnityEngine): Ray, an origin and a normalized direction.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 dir;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

		public Vector3 origin;
		public Vector3 direction { get { return dir; } }
		public Vector3 GetPoint (float distance) { return origin + dir * distance; }
	}
}
