// Stand-in for the skybox mesh add-on: keeps the tint the game sets.
using UnityEngine;

public class SkyboxMesh : MonoBehaviour
{
	public Color tint = Color.white;

	public void SetTint (Color color)
	{
		tint = color;
	}
}
