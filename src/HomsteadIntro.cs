using UnityEngine;
using System.Collections;

/// <summary>
/// The homestead's opening: the view fades in from black while the player waits, then control and
/// pausing are handed back.
/// </summary>
public class HomsteadIntro : MonoBehaviour
{
	public float introTime = 5f;

	public static void StartHomeSteadIntro()
	{
		HomsteadIntro intro = FindObjectOfType<HomsteadIntro>();
		intro.StartCoroutine(intro.Intro());
	}

	IEnumerator Intro()
	{
		Game.controls.TogglePlayerControls(false);
		CameraTransitions.FadeFrom(Color.black, introTime);
		yield return new WaitForSeconds(introTime);
		Game.controls.TogglePlayerControls(true);
		Game.controls.pauseable = true;
	}
}
