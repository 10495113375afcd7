// Stand-in for the Unity engine's scripting API (UnityEngine): Object, the base of every engine object and asset
// (null rules for destroyed objects, Destroy, Instantiate as a deep copy, FindObjectsOfType, DontDestroyOnLoad).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Destroyed objects compare equal to null, and Instantiate deep-copies a GameObject tree and
	/// points references inside the tree at the copies, as in Unity.
	/// </summary>
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public string name {
			get { Component c = this as Component; return c != null && (object)c.gameObjectField != null ? c.gameObjectField.name : objectName; }
			set { Component c = this as Component; if (c != null && (object)c.gameObjectField != null) c.gameObjectField.name = value; else objectName = value; }
		}

		public override string ToString () { return name + " (" + GetType().FullName + ")"; }

		// A destroyed object compares equal to null and converts to false, as in the engine.
		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			if ((object)a == null) return (object)b == null || b.destroyed;
			if ((object)b == null) return a.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return (other == null || other is Object) && this == (Object)other; }
		public override int GetHashCode () { return RuntimeHelpers.GetHashCode(this); }

		public static void Destroy (Object obj) { Destroy(obj, 0f); }
		public static void Destroy (Object obj, float t) { if ((object)obj != null) EngineHost.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate (Object obj) { EngineHost.DestroyNow(obj); }

		public static void DontDestroyOnLoad (Object target)
		{
			// There is no check that the object is a root, so unlike Unity, which only keeps root
			// GameObjects, this stub also marks a child object to be kept.
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObjectField;
			if ((object)go != null) go.keep = true;
		}

		// Components of active objects (and active GameObjects); the array's element type is the requested type.
		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.scene) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
		public static T[] FindObjectsOfType<T> () where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object FindObjectOfType (Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object Instantiate (Object original) { return Clone(original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		// Copies the object tree and each component's fields; references into the copied tree are pointed at the copies.
		static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObjectField;
			if ((object)src == null) {
				// An object outside any GameObject gets a shallow member-by-member copy, so it
				// also copies fields that Unity would not serialize and shares reference-typed
				// fields with the original, where Unity copies by serialization.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CloneObject(src, null, map, sources);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (Component c in sources) CopyFields(c, map[c], map, 0);
			EngineHost.SyncTree(root);
			return (Object)map[original];
		}

		static GameObject CloneObject (GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfField = src.activeSelfField;
			Transform st = src.transform, t = go.transform;
			map[src] = go;
			map[st] = t;
			if ((object)parent != null) { t.parentField = parent; parent.children.Add(t); }
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform)) { map[c] = go.Attach(c.GetType()); sources.Add(c); }
			foreach (Transform child in st.children) CloneObject(child.gameObjectField, t, map, sources);
			return go;
		}

		// Stand-in (engine) components keep all their state; game scripts copy what the engine serializes.
		static void CopyFields (object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!engine && !Serialized(f)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
			if (src is Behaviour) ((Behaviour)dst).enabledField = ((Behaviour)src).enabledField;
		}

		// A script field the engine serializes: public, not [NonSerialized], of a serializable type.
		static bool Serialized (FieldInfo f)
		{
			// Only public fields count here, so private fields marked with SerializeField, which
			// Unity serializes, are not copied into a clone by this stub.
			return f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serialized(f.FieldType);
		}

		// A new script's serialized arrays and lists that are still null start empty, as the serializer gives them.
		internal static void FillCollections (Component c)
		{
			for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					Type ft = f.FieldType;
					if (f.GetValue(c) != null || !Serialized(f)) continue;
					if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				}
		}

		static bool Serialized (Type t)
		{
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || UserSerializable(t);
		}

		static bool UserSerializable (Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object CopyValue (object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (v is Array) {
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth));
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return Activator.CreateInstance(t, v);
			if (UserSerializable(t) && depth < 7) {
				object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return v;
		}
	}
}
