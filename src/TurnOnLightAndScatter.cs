using UnityEngine;

/// <summary>
/// Trigger that switches on a light and the shadow plug-in's light scattering.
/// </summary>
public class TurnOnLightAndScatter : MonoBehaviour
{
	public static TurnOnLightAndScatter instance;
	public Light lightToTurnOn;

	void Awake()
	{
		instance = this;
	}

	public void OnTriggerEnter()
	{
		lightToTurnOn.enabled = true;
		Sunshine sunshine = FindObjectOfType(typeof(Sunshine)) as Sunshine;
		if (sunshine != null) sunshine.ScatterEnabled = true;
	}
}
