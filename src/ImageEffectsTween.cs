/*
 * Passes the TweenVolume base's measured hit distance to the sibling camera_effects_tween each
 * frame, after Start switches that tweener to distance override. OnEnable resets the tweener to
 * the activation distance.
 */
using UnityEngine;

[RequireComponent(typeof(camera_effects_tween))]
public class ImageEffectsTween : TweenVolume
{
	private camera_effects_tween tweener;
	
	private void Start()
	{
		player = Game.player;
		tweener = GetComponent<camera_effects_tween>();
		tweener.distanceOverride = true;
		activationDistance = tweener.activationDistance;
		base.Start();
	}
	
	private void OnEnable()
	{
		if (tweener != null) tweener.currentDistance = activationDistance;
	}
	
	private void Update()
	{
		base.Update();
		tweener.currentDistance = hitDistance;
	}
}
