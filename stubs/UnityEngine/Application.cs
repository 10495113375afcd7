// Stand-in for the Unity engine's scripting API (UnityEngine): Application, the running level and the player's run.
namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isEditor { get; internal set; }
		public static int targetFrameRate { get; set; } = -1;
		internal static bool quitRequested;

		// Done at the end of the frame: objects not kept by DontDestroyOnLoad go, then the level's scene is built.
		public static void LoadLevel (int index) { EngineHost.pendingLevel = index; }

		// The host reads the request and ends its run.
		public static void Quit () { quitRequested = true; }
	}
}
