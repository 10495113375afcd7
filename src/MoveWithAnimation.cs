using UnityEngine;

/// <summary>
/// Path controller that also holds the model's animation, played by whoever drives it.
/// </summary>
public class MoveWithAnimation : GenericPathingController
{
	public Animation anim;

	void Awake()
	{
		anim = GetComponentInChildren<Animation>();
	}

	public void OnTargetReached()
	{
		Stop();
	}
}
