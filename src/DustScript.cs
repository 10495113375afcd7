/*
 * Keeps a dust particle system on the view's position and raises the particle alpha with the
 * view's progress and level, updating it when progress changes.
 */
using UnityEngine;

public class DustScript : BaseScript
{
	[System.NonSerialized]
	public ParticleSystem dust;

	private void Start()
	{
		// Plain assignment replaces any handler already stored in the view's field.
		view._onProgressChange = new PlayerScript.onProgressChangeEvent(this.OnProgressChange);
		this.dust = base.transform.GetComponent<ParticleSystem>();
		// Alpha rises 0.045 for each step of progress plus level. Progress 2 and level 1 give
		// 0.0625 + 3 × 0.045 = 0.1975.
		this.dust.startColor = new Color(0.5f, 0.5f, 0.5f, 0.0625f + ((float)view.progress + view.level) * 0.045f);
		this.dust.Play();
	}

	private void Update()
	{
		base.transform.position = view.transform.position;
	}

	private void OnProgressChange(int pprogress)
	{
		if (view.progress >= 8)
		{
			this.dust.startColor = new Color(0.5f, 0.5f, 0.5f, 0.125f);
		}
		else
		{
			this.dust.startColor = new Color(0.5f, 0.5f, 0.5f, 0.0625f + ((float)view.progress + view.level) * 0.045f);
		}
	}
}
