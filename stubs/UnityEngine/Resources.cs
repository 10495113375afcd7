// Stand-in for the Unity engine's scripting API (UnityEngine): Resources, serving the prefabs the host registers
// by resource path and blank placeholders, named after their path, for art that is not there.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly List<KeyValuePair<string, GameObject>> prefabs = new List<KeyValuePair<string, GameObject>>();
		internal static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static Object Load (string path) { return Load(path, typeof(Object)); }
		public static Object Load (string path, Type systemTypeInstance)
		{
			foreach (KeyValuePair<string, GameObject> p in prefabs)
				if (p.Key == path && systemTypeInstance.IsInstanceOfType(p.Value)) return p.Value;
			return Placeholder(path, systemTypeInstance);
		}

		// The registered prefabs in the folder (or at the path); else one placeholder.
		public static Object[] LoadAll (string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll (string path, Type systemTypeInstance)
		{
			List<Object> found = new List<Object>();
			foreach (KeyValuePair<string, GameObject> p in prefabs)
				if ((p.Key == path || p.Key.StartsWith(path.TrimEnd('/') + "/")) && systemTypeInstance.IsInstanceOfType(p.Value)) found.Add(p.Value);
			if (found.Count == 0) {
				Object o = Placeholder(path, systemTypeInstance);
				if ((object)o != null) found.Add(o);
			}
			return found.ToArray();
		}

		// Nothing is loaded beyond the placeholders, which stay so that a path keeps giving the same object.
		public static void UnloadUnusedAssets () {}

		// An untyped request takes its type from the top folder; missing objects and components give null.
		static Object Placeholder (string path, Type type)
		{
			if (type == typeof(Object)) {
				string top = path.Split('/')[0];
				type = top == "Textures" || top == "Images" ? typeof(Texture2D) : top == "Sounds" || top == "Music" ? typeof(AudioClip)
					: top == "Terrain" ? typeof(TerrainData) : top == "Materials" ? typeof(Material) : typeof(Object);
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
			if (type == typeof(Texture)) type = typeof(Texture2D);
			string key = type.FullName + ":" + path;
			Object o;
			if (!placeholders.TryGetValue(key, out o)) {
				o = type == typeof(Texture2D) ? new Texture2D(1, 1) : type == typeof(Material) ? new Material(Shader.Find("Diffuse")) : (Object)Activator.CreateInstance(type, true);
				o.name = path;
				placeholders[key] = o;
			}
			return o;
		}
	}
}
