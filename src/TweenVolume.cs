using UnityEngine;

/// <summary>
/// Base of the volumes that fade something in as the player nears: hitDistance is the player's
/// distance to the volume's collider (0 inside it).
/// </summary>
public class TweenVolume : MonoBehaviour
{
	public GameObject player;
	public float activationDistance = 10f;
	[HideInInspector] public float hitDistance;
	private Bounds bounds;

	protected void Start()
	{
		bounds = collider.bounds;
	}

	protected void Update()
	{
		Vector3 position = player.transform.position;
		hitDistance = Vector3.Distance(position, Vector3.Max(bounds.min, Vector3.Min(bounds.max, position)));
	}
}
