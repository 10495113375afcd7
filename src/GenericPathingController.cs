using UnityEngine;

/// <summary>
/// Walks its object over flat ground straight to the destination at speed, facing where it goes,
/// and stops there.
/// </summary>
public class GenericPathingController : MonoBehaviour
{
	public float speed = 3.5f;
	[HideInInspector] public bool moving;
	protected float pace;
	private Vector3 destination;

	public void SetDestination(Vector3 point)
	{
		destination = point;
		pace = speed;
		moving = true;
	}

	public void Stop()
	{
		moving = false;
	}

	protected void Update()
	{
		if (!moving) return;
		Vector3 target = new Vector3(destination.x, transform.position.y, destination.z);
		if (transform.position == target)
		{
			Stop();
			return;
		}
		transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target, pace * Time.deltaTime);
	}
}
