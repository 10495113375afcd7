using UnityEngine;

public static class AutoSave
{
	/// <summary>
	/// Performs an auto-save, except when running in the editor
	/// </summary>
	public static void Save()
	{
		// No saving happens while running in the editor.
		if (!Application.isEditor) 
		{
			SaveManager.Save();
		}
	}
}
