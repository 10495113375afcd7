using UnityEngine;

/// <summary>
/// Shows one menu at a time. Each menu is the child of this object named after it (e.g. "MAIN").
/// </summary>
public class menu_manager : MonoBehaviour {

	public enum menus { MAIN, OPTIONS_GAMEPLAY, EXTRAS_SCRAPBOOK, LEADERBOARD }

	public GameObject mainMenu;
	public GameObject activeMenu;
	/// <summary>
	/// The menu shown before the current one.
	/// </summary>
	public menus lastMenu;

	private menus shown;

	// Precompute
	void Awake() {
		Transform main = transform.FindChild(menus.MAIN.ToString());
		if(main != null) { mainMenu = main.gameObject; }
	}

	// Opening the menus (a pause) starts at the main menu.
	void OnEnable() {
		if(mainMenu != null) { SwitchMenu(menus.MAIN); }
	}

	// Once every object has woken, only the menu shown stays active.
	void Start() {
		foreach(Transform child in transform) {
			if(System.Enum.IsDefined(typeof(menus), child.name) && child.gameObject != activeMenu) { child.gameObject.SetActive(false); }
		}
	}

	// Hides the menu shown and shows the given one; the last menu changes only with the menu.
	public void SwitchMenu(menus menu) {
		if(activeMenu != null) { activeMenu.SetActive(false); }
		if(menu != shown) { lastMenu = shown; }
		shown = menu;
		activeMenu = transform.FindChild(menu.ToString()).gameObject;
		activeMenu.SetActive(true);
	}
}
