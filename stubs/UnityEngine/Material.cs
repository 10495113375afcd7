// Stand-in for the Unity engine's scripting API (UnityEngine): Material, keeping its shader, named properties and render queue.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material (Shader shader) { this.shader = shader; colors["_Color"] = Color.white; }
		public Material (Material source)
		{
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetColor (string name, Color value) { colors[name] = value; }
		public Color GetColor (string name) { Color v; return colors.TryGetValue(name, out v) ? v : Color.clear; }
		public void SetTexture (string name, Texture value) { textures[name] = value; }
		public Texture GetTexture (string name) { Texture v; return textures.TryGetValue(name, out v) ? v : null; }
		public void SetTextureOffset (string name, Vector2 value) { offsets[name] = value; }
		public void SetTextureScale (string name, Vector2 value) { scales[name] = value; }
		public Vector2 GetTextureScale (string name) { Vector2 v; return scales.TryGetValue(name, out v) ? v : new Vector2(1f, 1f); }
	}
}
