// Stand-in for the Unity engine's scripting API (UnityEngine): AudioSettings, the speaker mode.
namespace UnityEngine
{
	public enum AudioSpeakerMode { Raw = 0, Mono = 1, Stereo = 2, Quad = 3, Surround = 4, Mode5point1 = 5, Mode7point1 = 6, Prologic = 7 }

	public static class AudioSettings
	{
		static AudioSpeakerMode mode = AudioSpeakerMode.Stereo;

		// As in the engine, a new speaker mode resets the audio system, which stops every source.
		public static AudioSpeakerMode speakerMode {
			get { return mode; }
			set {
				if (value == mode) return;
				mode = value;
				foreach (AudioSource s in (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource))) s.Stop();
			}
		}
	}
}
