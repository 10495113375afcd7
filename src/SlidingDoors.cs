using UnityEngine;

/// <summary>
/// A door that slides open by openOffset over openTime seconds.
/// </summary>
public class SlidingDoors : MonoBehaviour
{
	public Vector3 openOffset = new Vector3(0f, 0f, 2f);
	public float openTime = 1f;

	public void OpenDoor()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition + openOffset, "islocal", true, "time", openTime));
	}
}
