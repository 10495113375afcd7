// Stand-in for the Unity engine's scripting API (UnityEngine): Screen and Resolution, a 1920x1080 display.
namespace UnityEngine
{
	/// <summary>
	/// Screen reports a fixed 1920x1080, unlike Unity, which reports the actual window.
	/// </summary>
	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		static Resolution[] modes = {
			new Resolution { width = 1024, height = 768, refreshRate = 60 },
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1600, height = 900, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
		};

		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static bool lockCursor { get; set; }

		public static Resolution[] resolutions { get { return (Resolution[])modes.Clone(); } }
		public static Resolution currentResolution { get { return modes[modes.Length - 1]; } }
	}
}
