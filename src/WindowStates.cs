using UnityEngine;

/// <summary>
/// Sets up the starting state of the windows: a random few stand open, the rest are shut.
/// </summary>
public class WindowStates : MonoBehaviour
{
	public Transform[] windows;
	public int openWindows = 2;
	public float openDegrees = 90f;

	public void Init()
	{
		SpawnController.ShuffleArrayObject(windows);
		for (int i = 0; i < windows.Length; i++)
		{
			float angle = i < openWindows ? Random.Range(openDegrees / 2f, openDegrees) : 0f;
			windows[i].localEulerAngles = new Vector3(0f, angle, 0f);
		}
	}
}
