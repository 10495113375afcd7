// Stand-in for the Unity engine's scripting API (UnityEngine): Renderer, keeping its materials and flags; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = { new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" } };
		Material instance;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial {
			get { return shared.Length > 0 ? shared[0] : null; }
			set { shared = shared.Length == 0 ? new Material[1] : (Material[])shared.Clone(); shared[0] = value; }
		}
		public Material[] sharedMaterials { get { return shared; } }

		// Like the engine, the first access gives this renderer its own copy of the shared material.
		public Material material {
			get {
				Material m = sharedMaterial;
				if (m == null || m == instance) return m;
				instance = new Material(m) { name = m.name + " (Instance)" };
				sharedMaterial = instance;
				return instance;
			}
		}

		// A box at the transform's position, sized by its world scale.
		public Bounds bounds {
			get {
				Vector3 s = Vector3.one;
				for (Transform t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
				return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}

		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
}
