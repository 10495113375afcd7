using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A group of channels under one object, mixed by one bus volume.
/// </summary>
public class AudioBus
{
	public float busVolume;

	private Transform root;
	private List<AudioChannel> channels = new List<AudioChannel>();

	public AudioBus(string name, Transform parent, float volume)
	{
		root = new GameObject(name).transform;
		root.parent = parent;
		busVolume = volume;
	}

	public AudioChannel AddChannel()
	{
		GameObject go = new GameObject(root.name + " " + channels.Count);
		go.transform.parent = root;
		AudioChannel channel = go.AddComponent<AudioChannel>();
		channel.audioSource = go.AddComponent<AudioSource>();
		channels.Add(channel);
		return channel;
	}

	/// <summary>
	/// Sets the bus volume and applies it to every channel at once.
	/// </summary>
	public void Volume(float volume)
	{
		busVolume = volume;
		foreach (AudioChannel channel in channels)
			channel.setChannelVolume(channel.targetVolume * busVolume);
	}
}
