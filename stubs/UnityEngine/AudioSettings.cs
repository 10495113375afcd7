// Stand-in for the Unity engine's scripting API (UnityEngine): AudioSettings, the speaker mode.
namespace UnityEngine
{
	public enum AudioSpeakerMode { Stereo = 2, Surround = 4 }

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
