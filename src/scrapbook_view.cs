using UnityEngine;

/// <summary>
/// View tab that forwards its click to the readable component of the item the parent scrapbook
/// manager is showing, if there is one.
/// </summary>
public class scrapbook_view : tab_base {
	
	// OnMouseDown
	public override void OnMouseDown() { 
		if(transform.parent.GetComponent<scrapbook_manager>().focused != null) { 
			transform.parent.GetComponent<scrapbook_manager>().focused.GetComponent<interaction_player_readable>().OnMouseDown(); 
		} 
	}
}
