// Stand-in for the Unity engine's scripting API (UnityEngine): Physics.Raycast against the bounds of colliders,
// Collider/BoxCollider/SphereCollider, Rigidbody (values kept, no simulation), RaycastHit and Collision.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Raycast tests each enabled collider's world axis-aligned box, so a sphere or a rotated box
	/// is hit as the larger box around it, unlike Unity, which tests the true shape; Rigidbody
	/// keeps its values, but nothing is simulated or collides.
	/// </summary>
	public enum RigidbodyConstraints { None = 0, FreezeRotationY = 32 }

	public struct RaycastHit
	{
		internal Collider hitCollider;
		internal Vector3 hitPoint;
		internal float hitDistance;

		public Collider collider { get { return hitCollider; } }
		public Vector3 point { get { return hitPoint; } }
		public float distance { get { return hitDistance; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// World axis-aligned box around the collider's shape (a unit box for a plain collider).
		public virtual Bounds bounds { get { return Box(Vector3.zero, Vector3.one); } }

		internal Bounds Box (Vector3 center, Vector3 size)
		{
			Transform t = transform;
			Vector3 s = Vector3.Scale(size, t.lossyScale) * 0.5f;
			Quaternion r = t.rotation;
			Vector3 e = Abs(r * new Vector3(s.x, 0f, 0f)) + Abs(r * new Vector3(0f, s.y, 0f)) + Abs(r * new Vector3(0f, 0f, s.z));
			return new Bounds(t.TransformPoint(center), e * 2f);
		}
		static Vector3 Abs (Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return Box(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				float d = 2f * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
			}
		}
	}

	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public Vector3 velocity { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		// A one-step push away from the point, fading to nothing at the radius.
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
			velocity += d.normalized * (f / mass * Time.fixedDeltaTime);
		}
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		// The nearest enabled collider of an active object, on the mask's layers, that the ray enters
		// within maxDistance; colliders around the origin are not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			if (direction.sqrMagnitude == 0f) return false;
			Ray ray = new Ray(origin, direction);
			bool found = false;
			foreach (GameObject go in EngineHost.scene) {
				if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					if ((object)col == null || !col.enabled) continue;
					Bounds b = col.bounds;
					float d;
					if (b.Contains(origin) || !b.IntersectRay(ray, out d) || d > maxDistance || (found && d >= hitInfo.hitDistance)) continue;
					found = true;
					hitInfo.hitCollider = col;
					hitInfo.hitDistance = d;
					hitInfo.hitPoint = ray.GetPoint(d);
				}
			}
			return found;
		}
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}
	}
}
