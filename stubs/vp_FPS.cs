// Stand-in for the first-person controller add-on (vp_FPSController, vp_FPSPlayer, vp_FPSCamera):
// components keeping the values the game sets, so that they can be read back; the player finds the ground under it.
using UnityEngine;

public class vp_FPSController : MonoBehaviour
{
	public Vector3 Velocity;

	public void AddForce (Vector3 force)
	{
		Velocity += force;
	}

	public void Stop ()
	{
		Velocity = Vector3.zero;
	}
}

public class vp_FPSPlayer : MonoBehaviour
{
	// The ground under the player: the collider a downward ray meets each physics step, or null.
	public Transform surface;
	public bool limping;
	// 0 is empty hands; SetNextWeapon cycles through WeaponCount slots.
	public int CurrentWeaponID;
	public int WeaponCount = 2;

	void FixedUpdate ()
	{
		RaycastHit hit;
		surface = Physics.Raycast(transform.position, Vector3.down, out hit) ? hit.collider.transform : null;
	}

	public void ToggleLimp (bool limp)
	{
		limping = limp;
	}

	public void SetNextWeapon ()
	{
		CurrentWeaponID = (CurrentWeaponID + 1) % WeaponCount;
	}
}

public class vp_FPSCamera : MonoBehaviour
{
	public Vector2 MouseSensitivity = new Vector2(5f, 5f);
	// x is the yaw, y the pitch.
	public Vector2 Angle;
	public Vector2 EarthQuakeForce;
	public float EarthQuakeTime, EarthQuakeFadeIn, EarthQuakeFadeOut;

	public void SetAngle (float yaw, float pitch)
	{
		Angle = new Vector2(yaw, pitch);
	}

	public void DoEarthQuake (float x, float y, float duration, float fadeIn, float fadeOut)
	{
		EarthQuakeForce = new Vector2(x, y);
		EarthQuakeTime = duration;
		EarthQuakeFadeIn = fadeIn;
		EarthQuakeFadeOut = fadeOut;
	}

	public void StopEarthQuake ()
	{
		EarthQuakeTime = 0f;
	}

	void Update ()
	{
		if (EarthQuakeTime > 0f) EarthQuakeTime = Mathf.Max(0f, EarthQuakeTime - Time.deltaTime);
	}
}
