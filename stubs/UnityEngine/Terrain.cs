// Stand-in for the Unity engine's scripting API (UnityEngine): Terrain and TerrainData, keeping the detail settings.
namespace UnityEngine
{
	public class TerrainData : Object
	{
		// Prototypes live on the graphics side; nothing to refresh here.
		public void RefreshPrototypes () {}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData { get; set; } = new TerrainData();
		public float basemapDistance { get; set; } = 1000f;
		public int heightmapMaximumLOD { get; set; }
		public float heightmapPixelError { get; set; } = 5f;
		public bool castShadows { get; set; } = true;
		public float detailObjectDensity { get; set; } = 1f;
		public float detailObjectDistance { get; set; } = 80f;
		public float treeDistance { get; set; } = 5000f;
		public float treeBillboardDistance { get; set; } = 50f;
		public float treeCrossFadeLength { get; set; } = 5f;
		public int treeMaximumFullLODCount { get; set; } = 50;

		// Pushes changed settings to the renderer, which does not exist here.
		public void Flush () {}
	}
}
