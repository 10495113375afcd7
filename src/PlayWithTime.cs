using UnityEngine;

/// <summary>
/// Time warp on the player: every few seconds the "TimeWarp" tween eases the time scale to a new
/// random speed. The pause stops the tween; Destroy ends the warp and restores normal time.
/// </summary>
public class PlayWithTime : MonoBehaviour
{
	public float minScale = 0.4f;
	public float interval = 3f;

	void Start()
	{
		InvokeRepeating("Warp", 0f, interval);
	}

	void Warp()
	{
		iTween.ValueTo(gameObject, iTween.Hash("name", "TimeWarp", "from", Time.timeScale, "to", Random.Range(minScale, 1f), "time", 1f, "ignoretimescale", true, "onupdate", "SetTimeScale"));
	}

	void SetTimeScale(float scale)
	{
		Time.timeScale = scale;
	}

	public void Destroy()
	{
		CancelInvoke();
		iTween.StopByName("TimeWarp");
		Time.timeScale = 1f;
		Object.Destroy(this);
	}
}
