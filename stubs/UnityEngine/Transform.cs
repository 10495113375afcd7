// Stand-in for the Unity engine's scripting API (UnityEngine): Transform, an object's place in the scene tree
// (local and world position, rotation and scale, parenting, children).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps an object's local position, rotation and scale, a parent link and a child list, and
	/// gets world values by walking up the parent chain. Setting the parent works out new local
	/// values so the world pose stays the same, then syncs the host's tree.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return (object)parentField == null ? lp : parentField.TransformPoint(lp); }
			set { lp = (object)parentField == null ? value : parentField.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return (object)parentField == null ? lr : parentField.rotation * lr; }
			set { lr = (object)parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return (object)parentField == null ? ls : Vector3.Scale(parentField.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return parentField; }
			set {
				if ((object)value == (object)parentField) return;
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				if ((object)parentField != null) parentField.children.Remove(this);
				parentField = value;
				if ((object)value != null) value.children.Add(this);
				position = wp;
				rotation = wr;
				Vector3 ps = (object)value == null ? Vector3.one : value.lossyScale;
				ls = new Vector3(ps.x == 0f ? ls.x : ws.x / ps.x, ps.y == 0f ? ls.y : ws.y / ps.y, ps.z == 0f ? ls.z : ws.z / ps.z);
				EngineHost.SyncTree(gameObjectField);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public IEnumerator GetEnumerator () { return new List<Transform>(children).GetEnumerator(); }

		// A child by name or by a relative path "A/B"; inactive children are found too.
		public Transform Find (string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild (string name) { return Find(name); }

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 w = lp + lr * Vector3.Scale(ls, p);
			return (object)parentField == null ? w : parentField.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(lr) * (((object)parentField == null ? p : parentField.InverseTransformPoint(p)) - lp);
			return new Vector3(l.x / ls.x, l.y / ls.y, l.z / ls.z);
		}

		public void LookAt (Transform target) { LookAt(target.position); }
		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}
	}
}
