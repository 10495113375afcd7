using UnityEngine;

/// <summary>
/// Builds one-pixel textures of a colour, for full-screen fades and backdrops.
/// </summary>
public static class TextureBuilder {

	public static Texture2D CreateColoredTexture(Color color) {
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixel(0, 0, color);
		texture.Apply();
		return texture;
	}

	public static Texture2D CreateBlackTexture() { return CreateColoredTexture(Color.black); }

	public static Texture2D CreateWhiteTexture() { return CreateColoredTexture(Color.white); }
}
