// Stand-in for the Unity engine's scripting API (UnityEngine): ParticleSystem and the legacy ParticleEmitter, keeping their settings; no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public Color startColor { get; set; } = Color.white;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public float maxEmission { get; set; } = 50f;
	}
}
