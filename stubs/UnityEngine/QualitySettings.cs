// Stand-in for the Unity engine's scripting API (UnityEngine): QualitySettings: the quality level the game runs at, and the settings it sets.
namespace UnityEngine
{
	public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }

	public static class QualitySettings
	{
		static int level = 3;

		public static int GetQualityLevel () { return level; }

		public static int vSyncCount { get; set; } = 1;
		public static int masterTextureLimit { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
	}
}
