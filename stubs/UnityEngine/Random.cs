// Stand-in for the Unity engine's scripting API (UnityEngine): Random, numbers from a generator the host can seed.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		internal static void Seed (int seed) { rng = new System.Random(seed); }

		public static float value { get { return (float)rng.NextDouble(); } }

		// The integer form excludes max; the float form includes both ends.
		public static int Range (int min, int max) { return min < max ? rng.Next(min, max) : min; }
		public static float Range (float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
