using UnityEngine;

/// <summary>
/// The door the first generator swings shut, to this local y angle, opening the final pass.
/// </summary>
public class ClosingDoor : MonoBehaviour
{
	public float closedDegrees;
}
