using UnityEngine;

/// <summary>
/// A set of clips played on channels of its own on a bus. Each play picks a random clip at a random
/// pitch offset within pitchRange. An id names what a channel plays, so that it can be stopped or
/// turned up or down alone; the empty id means the whole container.
/// </summary>
public class ClipContainer
{
	private Object[] clips;
	private AudioBus bus;
	private AudioChannel[] channels;
	private Vector2 pitchRange;
	private float volume = 1f;
	private int next;

	/// <summary>
	/// flat plays without position (music, ambience beds); occlude softens the sound behind walls.
	/// </summary>
	public ClipContainer(Object[] clips, AudioBus bus, int channels, Vector2 pitchRange, bool loop, bool flat, bool ignoreListenerVolume, int priority, bool occlude = false)
	{
		this.clips = clips;
		this.bus = bus;
		this.pitchRange = pitchRange;
		this.channels = new AudioChannel[channels];
		for (int i = 0; i < channels; i++)
		{
			AudioChannel channel = bus.AddChannel();
			channel.audioSource.loop = loop;
			channel.audioSource.panLevel = flat ? 0f : 1f;
			channel.audioSource.ignoreListenerVolume = ignoreListenerVolume;
			channel.audioSource.priority = priority;
			if (occlude)
			{
				Occluder occluder = channel.gameObject.AddComponent<Occluder>();
				occluder.occludeChannel = channel;
				occluder.occludeBus = bus;
				occluder.Initialize();
			}
			this.channels[i] = channel;
		}
	}

	/// <summary>
	/// Plays at target (the listener when null) on the channel holding id, else on a silent one,
	/// else on the next in turn. With follow the sound moves with its target.
	/// </summary>
	public void Play(float volume = 1f, GameObject target = null, string id = "", float distance = 500f, bool follow = false)
	{
		if (clips.Length == 0) return;
		AudioChannel channel = Channel(id);
		AudioSource source = channel.audioSource;
		source.Stop();
		channel.id = id;
		channel.targetVolume = this.volume = Mathf.Clamp01(volume);
		source.clip = clips[Random.Range(0, clips.Length)] as AudioClip;
		source.pitch = 1f + Random.Range(pitchRange.x, pitchRange.y);
		source.maxDistance = distance;
		source.volume = channel.targetVolume * bus.busVolume;
		Transform at = target != null ? target.transform : (Game.cam != null ? Game.cam.transform : null);
		channel.follow = target == null || follow ? at : null;
		if (at != null) channel.transform.position = at.position;
		source.Play();
	}

	public void Stop(string id = "")
	{
		foreach (AudioChannel channel in channels)
			if (id == string.Empty || channel.id == id) channel.audioSource.Stop();
	}

	public void Volume(float volume, string id = "")
	{
		volume = Mathf.Clamp01(volume);
		if (id == string.Empty) this.volume = volume;
		foreach (AudioChannel channel in channels)
		{
			if (id != string.Empty && channel.id != id) continue;
			channel.targetVolume = volume;
			channel.setChannelVolume(volume * bus.busVolume);
		}
	}

	public float Volume(string id = "")
	{
		if (id == string.Empty) return volume;
		foreach (AudioChannel channel in channels)
			if (channel.id == id) return channel.targetVolume;
		return 0f;
	}

	public bool isPlaying(string id = "")
	{
		foreach (AudioChannel channel in channels)
			if ((id == string.Empty || channel.id == id) && channel.audioSource.isPlaying) return true;
		return false;
	}

	private AudioChannel Channel(string id)
	{
		if (id != string.Empty)
			foreach (AudioChannel channel in channels)
				if (channel.id == id) return channel;
		foreach (AudioChannel channel in channels)
			if (!channel.audioSource.isPlaying) return channel;
		next = (next + 1) % channels.Length;
		return channels[next];
	}
}
