/*
 * Stats row that, on each enable, reads a saved number of seconds under the key time plus
 * Leaderboard.difficulty and shows it in the child TextMesh as hours, minutes and seconds.
 */
using UnityEngine;

public class statsmenu_base : MonoBehaviour {

	public string time;
	protected TextMesh label;
	protected TextMesh val;

	// Unity Awake
	protected void Awake() {
		label = GetComponent<TextMesh>();
		val = transform.GetChild(0).GetComponent<TextMesh>();
	}

	// Unity Enable
	public virtual void OnEnable()
		{ GetTime(SaveManager.GetInt(time + Leaderboard.difficulty)); }

	// Converts the second value from the save file to time
	protected void GetTime(int seconds) {
		// Zero or a negative value counts as no record.
		if(seconds <= 0) {
			val.text = "???";
			return;
		}
		
		// Example: 3725 seconds gives 1H 2M 5S, and 125 gives 2M 5S, since hours are left out when
		// zero.
		int minutes = seconds / 60;
		int hours = minutes / 60;
		seconds = seconds % 60;
		minutes = minutes % 60;
		
		if(hours > 0) { val.text = hours + "H " + minutes + "M " + seconds + "S"; }
		else { val.text = minutes + "M " + seconds + "S"; }
	}
}
