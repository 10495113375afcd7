using UnityEngine;

/// <summary>
/// On "FPS/AmbientSounds": keeps the ambience beds in step with the flags, once a second and
/// whenever PlaySound is called. Wind plays outside while nothing burns, the fire while it burns,
/// and the storm while it rages, softer indoors.
/// </summary>
public class AmbientScript : MonoBehaviour
{
	public bool fire;
	public bool outside = true;
	public bool storm;
	public float windvolume = 0.5f;

	private Color ambientLight;

	private void Start()
	{
		InvokeRepeating("PlaySound", 0f, 1f);
	}

	public void PlaySound()
	{
		AudioEngine engine = Game.audioEngine;
		Bed(engine.outsidewind, outside && !fire, windvolume);
		Bed(engine.ambientfire, fire, 1f);
		Bed(engine.storm, storm, outside ? 1f : 0.4f);
	}

	private void Bed(ClipContainer sound, bool on, float volume)
	{
		if (!on) sound.Stop();
		else if (!sound.isPlaying()) sound.Play(volume);
		else sound.Volume(volume);
	}

	public void ToggleOutside(bool toggle)
	{
		outside = toggle;
		PlaySound();
	}

	/// <summary>
	/// A flash: the ambient light goes white for a fifth of a second.
	/// </summary>
	public void Lightning()
	{
		if (!IsInvoking("LightningEnd")) ambientLight = RenderSettings.ambientLight;
		RenderSettings.ambientLight = Color.white;
		Invoke("LightningEnd", 0.2f);
	}

	private void LightningEnd()
	{
		RenderSettings.ambientLight = ambientLight;
	}
}
