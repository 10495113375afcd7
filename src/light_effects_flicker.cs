using UnityEngine;

/// <summary>
/// While enabled, sets its light to a random intensity at random intervals (the speeds, in
/// seconds).
/// </summary>
public class light_effects_flicker : MonoBehaviour
{
	public float fMinIntensity = 0f;
	public float fMaxIntensity = 1f;
	public float fMinSpeed = 0.05f;
	public float fMaxSpeed = 0.2f;
	private float next;

	void Update()
	{
		if (Time.time < next) return;
		light.intensity = Random.Range(fMinIntensity, fMaxIntensity);
		next = Time.time + Random.Range(fMinSpeed, fMaxSpeed);
	}
}
