// Stand-in for the Unity engine's scripting API (UnityEngine): Time, the game clock the host advances frame by frame.
namespace UnityEngine
{
	public static class Time
	{
		// Scaled seconds since the start; the fixed step's time inside FixedUpdate.
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float unscaledDeltaTime { get; internal set; }
	}
}
