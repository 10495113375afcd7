using UnityEngine;

/// <summary>
/// One voice of a bus: an AudioSource on its own object. It keeps the volume it was asked for
/// (before the bus volume), the id of what it plays, and the transform it follows while playing.
/// </summary>
public class AudioChannel : MonoBehaviour
{
	public AudioSource audioSource;
	public float targetVolume = 1f;
	public string id = string.Empty;
	public Transform follow;

	public void setChannelVolume(float volume)
	{
		audioSource.volume = volume;
	}

	private void Update()
	{
		if (follow != null && audioSource.isPlaying) transform.position = follow.position;
	}
}
