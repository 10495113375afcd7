using UnityEngine;

/// <summary>
/// Once tracking, heads for the player's current position every frame.
/// </summary>
public class CharliePathing : GenericPathingController
{
	private bool tracking;

	public void TrackPlayer()
	{
		tracking = true;
	}

	void Update()
	{
		if (tracking) SetDestination(Game.player.transform.position);
		base.Update();
	}
}
