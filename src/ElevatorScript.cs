using UnityEngine;

/// <summary>
/// The elevator's lights show the generators running: one green light for each, the rest red.
/// </summary>
public class ElevatorScript : MonoBehaviour
{
	public void SetElevatorLights()
	{
		Light[] lights = GetComponentsInChildren<Light>();
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].color = i < Game.view.progress ? Color.green : Color.red;
		}
	}
}
