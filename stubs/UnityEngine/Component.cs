// Stand-in for the Unity engine's scripting API (UnityEngine): Component, the base of everything attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectField;

		public GameObject gameObject { get { return gameObjectField; } }
		public Transform transform { get { return gameObjectField.transform; } }
		public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }
		/// <summary>
		/// A tag that is not defined simply fails to match here, unlike Unity, which reports an
		/// error for it.
		/// </summary>
		public bool CompareTag (string tag) { return gameObjectField.tag == tag; }

		public Component GetComponent (Type type) { return gameObjectField.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return gameObjectField.GetComponent<T>(); }
		public Component GetComponent (string type) { return gameObjectField.GetComponent(type); }
		public T[] GetComponents<T> () where T : Component { return gameObjectField.GetComponents<T>(); }
		public Component GetComponentInChildren (Type type) { return gameObjectField.GetComponentInChildren(type); }
		public T GetComponentInChildren<T> () where T : Component { return gameObjectField.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren (Type type, bool includeInactive = false) { return gameObjectField.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }

		public Light light { get { return gameObjectField.light; } }
		public Camera camera { get { return gameObjectField.camera; } }
		public Renderer renderer { get { return gameObjectField.renderer; } }
		public Collider collider { get { return gameObjectField.collider; } }
		public Rigidbody rigidbody { get { return gameObjectField.rigidbody; } }
		public Animation animation { get { return gameObjectField.animation; } }
		public AudioSource audio { get { return gameObjectField.audio; } }

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectField.SendMessage(methodName, value, options); }
	}
}
