using UnityEngine;

/// <summary>
/// The homestead's two environment stages: the first switches on the new settings' tween, the
/// second the silo's. The cellar region is kept here for the checkpoint.
/// </summary>
public class ChangeEnvironment : MonoBehaviour
{
	public camera_effects_tween newSettings;
	public camera_effects_tween cellarRegion;
	public camera_effects_tween siloTweenToActivate;

	public void ChangeEnv(bool on)
	{
		newSettings.gameObject.SetActive(on);
	}

	public void ChangeEnv2(bool on)
	{
		siloTweenToActivate.gameObject.SetActive(on);
	}
}
