/*
 * Shows UNFINISHED until CompletedGame is set, and otherwise shows the saved DifficultyCompleted
 * as EASY, NORMAL or HARDCORE; any other value leaves the text unchanged.
 */
using UnityEngine;

public class statsmenu_difficulty : statsmenu_base {
	
	// Unity Enable
	public override void OnEnable() {
		if(SaveManager.GetInt("CompletedGame") == 0) { val.text = "UNFINISHED"; return; }
		switch(SaveManager.GetInt("DifficultyCompleted")) {
			case 0:
				val.text = "EASY";
				break;
			case 1:
				val.text = "NORMAL";
				break;
			case 2:
				val.text = "HARDCORE";
				break;
		}
	}
}
