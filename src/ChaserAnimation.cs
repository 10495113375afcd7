using UnityEngine;

/// <summary>
/// Holds the chaser model's animation for the scripts that play its clips.
/// </summary>
public class ChaserAnimation : MonoBehaviour
{
	public Animation anim;

	void Awake()
	{
		anim = GetComponentInChildren<Animation>();
	}
}
