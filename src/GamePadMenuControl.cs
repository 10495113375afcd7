/*
 * Drives a menu from a gamepad or keys: each frame Update takes at most one edge-triggered input
 * from input_manager and turns it into a move of the highlighted index m_idx over MenuOptions, an
 * Options change, a tab press, a select or a back. OnEnable resets the move delay and starts
 * SetFirstMenuItem, which a frame later prunes the list and picks and highlights the starting
 * item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePadMenuControl : MonoBehaviour
{
	public List<menu_base> MenuOptions;
	public List<menu_base> Tabs;
	public List<optionsmenu_base> Options;
	public bool onlyIfPaused;
	public bool onlyIfGameOver;
	public bool loopableMenu = true;
	
	protected menu_manager MenuManager;
	private int m_idx = 0;
	float framesSinceMove;

	protected virtual void OnEnable()
	{
		StartCoroutine(SetFirstMenuItem());
		framesSinceMove = 0f;
	}

	protected virtual void Update()
	{
		if (Game.values != null)
		{
			// Gating applies only when Game.values is set; since && binds tighter than ||, input
			// is skipped when onlyIfPaused is set and the game isn't paused, or when
			// onlyIfGameOver is set and the game isn't lost.
			if (onlyIfPaused && !Game.controls.isPaused() || onlyIfGameOver && !Game.view.lost)
			{
				return;
			}
		}

		// framesSinceMove counts frames: input is ignored for the first four frames after enabling
		// and after each directional move.
		if (!JoystickExists()) return;
		else if (framesSinceMove < 4f)
		{
			framesSinceMove++;
			return;
		}

		if (input_manager.ForwardKeyDown())
		{
			framesSinceMove = 0;
			ForwardKey();
		}
		else if (input_manager.BackwardKeyDown())
		{
			framesSinceMove = 0;
			BackwardKey();
		}
		else if (input_manager.LeftKeyDown())
		{
			framesSinceMove = 0;
			LeftKey();
		}
		else if (input_manager.RightKeyDown())
		{
			framesSinceMove = 0;
			RightKey();
		}
		else if (input_manager.JoystickL())
		{
			JoyStickL();
		}
		else if (input_manager.JoystickR())
		{
			JoyStickR();
		}
		else if (input_manager.JoystickSelectDown())
		{
			JoystickSelect();
		}
		else if (input_manager.CrouchKeyDown())
		{
			JoystickBack();
		}
	}

	protected virtual IEnumerator SetFirstMenuItem()
	{
		yield return null;
		
		for (int i = 0; i < MenuOptions.Count; i++)
		{
			// Removing at i and then stepping i back rechecks the entry that shifted into slot i;
			// e.g. [A, null, B] removes null and next checks B at index 1.
			if (MenuOptions[i] == null)
			{
				MenuOptions.RemoveAt(i);
				i--;
				continue;
			}

			if (!MenuOptions[i].gameObject.activeSelf)
			{
				MenuOptions.RemoveAt(i);
				i--;
			}
		}

		// Only an index still at zero advances past disabled items; if none is enabled, m_idx
		// reaches Count and the check below puts it back to 0 without highlighting anything.
		if (m_idx == 0)
		{
			foreach (menu_base item in MenuOptions)
			{
				if (item.isEnabled)
				{
					break;
				}
				else
				{
					m_idx++;
				}
			}
		}

		if (JoystickExists() && MenuOptions.Count != 0 && m_idx >= 0 && m_idx < MenuOptions.Count) MenuOptions[m_idx].OnMouseOver();
		else m_idx = 0;

		if (GameObject.Find("Intro"))
		{
			MenuManager = GameObject.Find("Intro").GetComponent<menu_manager>();
		} 
	}
	
	public static bool JoystickExists()
	{
		return Input.GetJoystickNames().Length > 0;
	}

	protected virtual void ForwardKey()
	{
		if (MenuOptions.Count == 0) return;
		var oldIndex = m_idx;
		if (m_idx <= 0 && loopableMenu)
		{
			m_idx = MenuOptions.Count - 1;
		}
		else if (m_idx > 0)
		{
			m_idx--;
		}
		else
		{
			return;
		}
		int i = 0;
		// Skips disabled items upward, wrapping from 0 to the end; i caps the search at Count
		// steps, so if every item is disabled the method returns without changing the highlight.
		while (!MenuOptions[m_idx].isEnabled)
		{
			i++;
			m_idx--;
			if (m_idx < 0)
			{
				m_idx = MenuOptions.Count - 1;
			}

			if (i >= MenuOptions.Count)
			{
				return;
			}
		}
		MenuOptions[oldIndex].OnMouseExit();
		MenuOptions[m_idx].OnMouseOver();
	}
	
	protected virtual void BackwardKey()
	{
		if (MenuOptions.Count == 0) return;
		var oldIndex = m_idx;
		if (m_idx >= MenuOptions.Count - 1 && loopableMenu)
		{
			m_idx = 0;
		}
		else if (m_idx < MenuOptions.Count - 1)
		{
			m_idx++;
		}
		else
		{
			return;
		}

		int i = 0;
		while (!MenuOptions[m_idx].isEnabled)
		{
			i++;
			m_idx++;
			if (m_idx > MenuOptions.Count - 1)
			{
				m_idx = 0;
			}
			if (i >= MenuOptions.Count)
			{
				return;
			}
		}
		MenuOptions[oldIndex].OnMouseExit();
		MenuOptions[m_idx].OnMouseOver();
	}
	
	protected virtual void LeftKey()
	{
		if (Options.Count == 0)
		{
			ForwardKey();
			return;
		}
		// Options is read with the same m_idx as MenuOptions, so their entries must line up; dir
		// is false for left and true for right, swapped when reverse is set.
		Options[m_idx].dir = false;
		if (Options[m_idx].reverse)
		{
			Options[m_idx].dir = true;
		}
		Options[m_idx].OnMouseDown();
	}
	
	protected virtual void RightKey()
	{
		if (Options.Count == 0)
		{
			BackwardKey();
			return;
		}
		
		Options[m_idx].dir = true;
		if (Options[m_idx].reverse)
		{
			Options[m_idx].dir = false;
		}
		Options[m_idx].OnMouseDown();
	}
	
	protected virtual void JoyStickL()
	{
		if (Tabs.Count == 0) return;
		if (Tabs.Count > 1)
		{
			Tabs[1].OnMouseDown();
		}
		else
		{
			Tabs[0].OnMouseDown();
		}
	}
	
	protected virtual void JoyStickR()
	{
		if (Tabs.Count == 0) return;
		Tabs[0].OnMouseDown();
	}
	
	protected virtual void JoystickSelect()
	{
		// Select acts only when a menu_manager was found or in scene index 18.
		if (MenuManager != null || Application.loadedLevel == 18)
		{
			if (m_idx >= MenuOptions.Count || m_idx < 0) return;
			MenuOptions[m_idx].OnMouseDown();
		}
	}
	
	protected virtual void JoystickBack()
	{
		if (MenuManager != null) MenuManager.SwitchMenu(menu_manager.menus.MAIN);
	}
}
