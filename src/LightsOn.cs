using UnityEngine;

/// <summary>
/// Each call switches on the next group of lights.
/// </summary>
public class LightsOn : MonoBehaviour
{
	public GameObject[] lights;
	private int lit;

	public void TurnLightsOn()
	{
		if (lit < lights.Length) lights[lit++].SetActive(true);
	}
}
