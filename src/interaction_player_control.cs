using UnityEngine;

/// <summary>
/// On the main camera: the interaction object straight ahead within reach is highlighted, and the
/// interact input clicks it. Switched on and off with the player's controls.
/// </summary>
public class interaction_player_control : MonoBehaviour
{
	public float fReach = 2.5f;

	private interaction_player_object target;

	private void Update()
	{
		interaction_player_object found = null;
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, fReach))
		{
			found = hit.collider.GetComponent<interaction_player_object>();
			if (found == null && hit.collider.transform.parent != null)
				found = hit.collider.transform.parent.GetComponent<interaction_player_object>();
		}

		if (found != target) Release();
		target = found;
		if (target == null) return;

		target.Highlight(target.bHighlightable);
		if (input_manager.LeftMouseDown()) target.PlayerClicked();
	}

	private void OnDisable()
	{
		Release();
		target = null;
	}

	private void Release()
	{
		if (target != null) target.Highlight(false);
	}
}
