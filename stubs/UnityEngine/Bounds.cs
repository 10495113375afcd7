// Stand-in for the Unity engine's scripting API (UnityEngine): Bounds, an axis-aligned box.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		public Bounds (Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 center;
		public Vector3 extents;
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Contains (Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}

		// Slab test; distance is where the ray enters the box (0 when it starts inside).
		public bool IntersectRay (Ray ray, out float distance)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			Vector3 lo = min, hi = max, o = ray.origin, d = ray.direction;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-8f) {
					if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0f; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) { distance = 0f; return false; }
			}
			distance = tmin;
			return true;
		}
	}
}
