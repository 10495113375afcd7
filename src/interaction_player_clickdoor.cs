using UnityEngine;

/// <summary>
/// A door that a click swings open or shut about its local y axis. A barricaded or locked door only
/// rattles its handle. An objective door takes the objective highlight.
/// </summary>
public class interaction_player_clickdoor : interaction_player_doorState
{
	public bool bExteriorDoor;
	public float fMinClosedSwingDegrees = 0f;
	public float fMaxOpenSwingDegrees = 90f;
	// The id of the sound coming in through this door; it follows how far the door is open.
	public string closedSoundID = string.Empty;

	private bool objective;

	public bool bObjective
	{
		get { return objective; }
		set
		{
			objective = value;
			cHighlightColor = value ? cObjectiveColor : cInteractableColor;
		}
	}

	public bool isClosed()
	{
		return Mathf.Abs(Mathf.Repeat(transform.localEulerAngles.y - fMinClosedSwingDegrees + 180f, 360f) - 180f) < 1f;
	}

	public override void PlayerClicked()
	{
		if (bIsBarricaded || bIsLocked)
		{
			audioEngine.doorHandle.Play(1f, gameObject);
			return;
		}
		bool opening = isClosed();
		// A door swings away from the player: the other way when the player stands on its back side.
		float swing = fMaxOpenSwingDegrees;
		foreach (interaction_player_doorhelper helper in GetComponentsInChildren<interaction_player_doorhelper>())
			if (helper.bisActive && !helper.bFrontSide) swing = -fMaxOpenSwingDegrees;
		if (opening) audioEngine.doorHandle.Play(1f, gameObject);
		audioEngine.doorSqueak.Play(1f, gameObject);
		iTween.RotateTo(gameObject, iTween.Hash("y", opening ? swing : fMinClosedSwingDegrees, "islocal", true, "time", 1f, "easetype", iTween.EaseType.easeInOutExpo, "oncomplete", "SlamDoor"));
	}

	/// <summary>
	/// Sent when a swing ends: a shut door clicks closed, and the sound coming in through it is set
	/// to how far it stands open.
	/// </summary>
	private void SlamDoor()
	{
		float open = Mathf.Abs(Mathf.Repeat(transform.localEulerAngles.y + 180f, 360f) - 180f) / fMaxOpenSwingDegrees;
		if (isClosed())
		{
			open = 0f;
			audioEngine.doorClosed.Play(1f, gameObject);
		}
		if (closedSoundID != string.Empty) audioEngine.rainOutside.Volume(open, closedSoundID);
	}
}
