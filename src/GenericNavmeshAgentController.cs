using UnityEngine;

/// <summary>
/// Path controller for the chaser: a destination can be walked to or run to.
/// </summary>
public class GenericNavmeshAgentController : GenericPathingController
{
	public float runSpeed = 7f;

	public void SetDestination(Vector3 point, bool run)
	{
		SetDestination(point);
		if (run) pace = runSpeed;
	}

	public void OnTargetReached()
	{
		Stop();
	}
}
