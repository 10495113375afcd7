using UnityEngine;

/// <summary>
/// A page lying in the level. Picking it up counts one more step of progress, shows the page
/// message and takes the page out of the scene.
/// </summary>
public class interaction_player_page : interaction_player_object
{
	private void OnEnable()
	{
		cHighlightColor = cStoryColor;
	}

	public override void PlayerClicked()
	{
		if (!bHighlightable) return;
		bHighlightable = false;
		audioEngine.pagePickup.Play(1f, null, string.Empty, 500f, false);
		view.ProgressChange(view.progress + 1, 99);
		gamegui.InitializeGUI("page", 4f, GUIManager.displayanimations.FADEINOUT, 1);
		gameObject.SetActive(false);
	}
}
