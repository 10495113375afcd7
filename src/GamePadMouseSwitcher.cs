/*
 * Switches menus between mouse and pad use by enabling or disabling the collider of each menu_base
 * in the scene: a left click enables them, and Joystick Select with a joystick attached disables
 * them. It runs only without Game.values, while paused, or once the game is lost.
 */
using UnityEngine;

public class GamePadMouseSwitcher : MonoBehaviour
{
	private bool mouseInput;
	private menu_manager menuManager;
	private GameObject activeMenu;
	
	void Start()
	{
		menuManager = GetComponent<menu_manager>();
	}

	void Update()
	{
		if (Game.values != null && !Game.controls.isPaused() && !Game.view.lost) return;
		if (menuManager == null) menuManager = FindObjectOfType(typeof(menu_manager)) as menu_manager;
		// Clearing mouseInput on a menu change, or below on a loss, lets the next click re-enable
		// the colliders.
		if (menuManager != null && menuManager.activeMenu != activeMenu)
		{
			activeMenu = menuManager.activeMenu;
			mouseInput = false;
		}
		if (Game.values != null && Game.view.lost) mouseInput = false;
		 
		if (Input.GetMouseButton(0) && !mouseInput) 
		{
			if (Debug.isDebugBuild) Debug.Log("mouse input detected");
			
			mouseInput = true;
			if (Debug.isDebugBuild) Debug.Log("mouse input detected p2");
			
			foreach (menu_base item in FindObjectsOfType(typeof(menu_base)))
			{
				item.collider.enabled = true;
			}
		} 
		
		if (input_manager.JoystickSelectDown() && mouseInput)
		{
			if (Debug.isDebugBuild) Debug.Log("joystick detected");
			
			mouseInput = false;
			if (Input.GetJoystickNames().Length > 0)
			{
				if (Debug.isDebugBuild) Debug.Log("joystick detected p2");
				
				foreach (menu_base item in FindObjectsOfType(typeof(menu_base)))
				{
					item.collider.enabled = false;
				}
			}
		}
	}
}
