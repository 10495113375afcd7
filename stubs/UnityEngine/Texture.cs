// Stand-in for the Unity engine's scripting API (UnityEngine): Texture and Texture2D, textures whose pixels are kept in memory.
namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D (int width, int height) : this(width, height, TextureFormat.ARGB32, true) {}
		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
			pixels = new Color[width * height];
			this.width = width;
			this.height = height;
		}

		public void SetPixel (int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }

		// Uploading to the graphics card has no counterpart here.
		public void Apply () {}
	}
}
