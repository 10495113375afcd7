// Stand-in for the Unity engine's scripting API (UnityEngine): GameObject, an object in the scene tree holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true, keep, prefab, dying;
		readonly Transform transformField;

		public GameObject () : this("New Game Object") {}
		public GameObject (string name)
		{
			this.name = name;
			transformField = (Transform)Attach(typeof(Transform));
			EngineHost.scene.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get { return transformField; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy {
			get { return activeSelfField && !destroyed && !prefab && !dying && ((object)transformField.parentField == null || transformField.parentField.gameObjectField.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			EngineHost.SyncTree(this);
		}

		internal Component Attach (Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectField = this;
			components.Add(c);
			if (c is MonoBehaviour) EngineHost.behaviours.Add((MonoBehaviour)c);
			return c;
		}

		// Required components come first; an active object's new behaviour gets Awake and OnEnable at once.
		public Component AddComponent (Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = Attach(componentType);
			FillCollections(c);
			EngineHost.SyncObject(this);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent (string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T> () where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T) found.Add((T)c);
			return found.ToArray();
		}

		// Depth first from this object; only active objects unless includeInactive.
		void Collect (Type type, bool includeInactive, List<Component> found, bool first)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) { found.Add(c); if (first) return; }
			foreach (Transform child in transformField.children) {
				if (first && found.Count > 0) return;
				child.gameObjectField.Collect(type, includeInactive, found, first);
			}
		}
		public Component GetComponentInChildren (Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, false, found, true);
			return found.Count > 0 ? found[0] : null;
		}
		public T GetComponentInChildren<T> () where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren (Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found, false);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}

		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// To every script on the object, disabled ones too; not to inactive objects.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!EngineHost.Send(this, methodName, value, false) && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// By name, or by a path "A/B" matched up the hierarchy ("/A/B": A is a root); active objects only.
		public static GameObject Find (string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in EngineHost.scene) {
				if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.transformField;
				int i = parts.Length - 1;
				while (i > 0 && (object)t.parentField != null && t.parentField.name == parts[i - 1]) { t = t.parentField; i--; }
				if (i == 0 && (!rooted || (object)t.parentField == null)) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.scene) if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}
}
