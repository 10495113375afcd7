using UnityEngine;

/// <summary>
/// Blends ambient light and fog from the scene's settings at Start to the ending
/// ones as the player comes within activationDistance. With distanceOverride the distance is set
/// from outside; a currentDistance of -1 stands for fully arrived. One-way tweens never blend back.
/// </summary>
public class camera_effects_tween : ImageEffectsBaseScript
{
	public float activationDistance = 10f;
	public bool twoWay = true;
	public bool distanceOverride;
	[HideInInspector] public float currentDistance = float.MaxValue;

	public Color endingAmbientLightColor;
	public Color endingFogColor;
	public float endingDensity;
	public float endingDistanceNear;
	public float endingDistanceFar;

	private Color startAmbient, startFogColor;
	private float startDensity, startNear, startFar;
	private float blend;

	void Start()
	{
		startAmbient = RenderSettings.ambientLight;
		startFogColor = RenderSettings.fogColor;
		startDensity = RenderSettings.fogDensity;
		startNear = RenderSettings.fogStartDistance;
		startFar = RenderSettings.fogEndDistance;
	}

	public void Update()
	{
		if (!distanceOverride && currentDistance != -1) currentDistance = Vector3.Distance(transform.position, player.transform.position);
		float t = Mathf.Clamp01((activationDistance - currentDistance) / activationDistance);
		if (!twoWay) t = Mathf.Max(t, blend);
		// Only changes are applied, so tweens that are out of reach leave the settings to others.
		if (t == blend) return;
		blend = t;
		RenderSettings.ambientLight = Color.Lerp(startAmbient, endingAmbientLightColor, t);
		RenderSettings.fogColor = Color.Lerp(startFogColor, endingFogColor, t);
		RenderSettings.fogDensity = Mathf.Lerp(startDensity, endingDensity, t);
		RenderSettings.fogStartDistance = Mathf.Lerp(startNear, endingDistanceNear, t);
		RenderSettings.fogEndDistance = Mathf.Lerp(startFar, endingDistanceFar, t);
	}
}
