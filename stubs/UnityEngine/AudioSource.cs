// Stand-in for the Unity engine's scripting API (UnityEngine): AudioSource, which "plays" a clip for its length on the game clock; no sound is made.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		float start, oneShotsEnd = float.NegativeInfinity;
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public int priority { get; set; } = 128;
		public float panLevel { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public bool ignoreListenerVolume { get; set; }

		float Duration (AudioClip c) { return c.length / Math.Max(Math.Abs(pitch), 0.0001f); }

		// Playing from Play until the clip's length has passed at this pitch (always, when looping), or while a one-shot lasts.
		public bool isPlaying {
			get { return Time.time < oneShotsEnd || (playing && clip != null && (loop || Time.time - start < Duration(clip))); }
		}

		public void Play ()
		{
			if (clip == null) return;
			playing = true;
			start = Time.time;
		}

		public void Stop () { playing = false; oneShotsEnd = float.NegativeInfinity; }

		public void PlayOneShot (AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			if (clip != null) oneShotsEnd = Math.Max(oneShotsEnd, Time.time + Duration(clip));
		}
	}
}
