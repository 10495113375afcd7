/*
 * Maps named Unity input axes and buttons onto game actions, merging keyboard, stick and D-pad
 * sources. The plain methods report held state; the directional KeyDown methods turn an axis into
 * a one-shot press with a static in-use flag that is set on the first frame any source passes zero
 * and cleared once all return, and the trigger-based sprint and focus methods do the same with a
 * flag their KeyUp method clears. Button checks use Unity's down and up tests, and the LeftMouse
 * and JoystickSelect families report false while GameManager.loading is set.
 */
using UnityEngine;

public static class input_manager
{
	/// <summary>
	/// Each flag means its input has already been reported as pressed; being static, they are
	/// shared by every caller, so two readers of one press in the same frame see true only once.
	/// </summary>
	static bool focusKeyInUse;
	static bool sprintKeyInUse;
	static bool backwardsKeyInUse;
	static bool forwardKeyInUse;
	static bool leftKeyInUse;
	static bool rightKeyInUse;
	
	public static bool ForwardKeyDown()
	{
		// Clearing first when no source points forward re-arms the press; e.g. a stick held at 0.6
		// for three frames yields true, false, false, and after a return to 0 the next push is
		// true again. The flag clears only when this method runs, so a release is missed if
		// nothing polls during it.
		if (!(Input.GetAxisRaw("Joystick DPad Y") > 0 || Input.GetAxisRaw("Vertical") > 0 || Input.GetAxisRaw("Joystick Vertical") > 0))
		{
			forwardKeyInUse = false;
		}
		if (Input.GetAxisRaw("Joystick DPad Y") > 0 || Input.GetAxisRaw("Vertical") > 0 || Input.GetAxisRaw("Joystick Vertical") > 0)
		{
			if (!forwardKeyInUse)
			{
				forwardKeyInUse = true;
				return true;
			}
		}
		return false;
	}
	
	public static bool Forward()
	{
		return Input.GetAxisRaw("Joystick DPad Y") > 0 || Input.GetAxisRaw("Vertical") > 0 || Input.GetAxisRaw("Joystick Vertical") > 0;
	}
	
	public static bool Backward()
	{
		return Input.GetAxisRaw("Joystick DPad Y") < 0 || Input.GetAxisRaw("Vertical") < 0 || Input.GetAxisRaw("Joystick Vertical") < 0;
	}
	
	public static bool BackwardKeyDown()
	{
		if (!(Input.GetAxisRaw("Joystick DPad Y") < 0 || Input.GetAxisRaw("Vertical") < 0 || Input.GetAxisRaw("Joystick Vertical") < 0))
		{
			backwardsKeyInUse = false;
		}
		
		if (Input.GetAxisRaw("Joystick DPad Y") < 0 || Input.GetAxisRaw("Vertical") < 0 || Input.GetAxisRaw("Joystick Vertical") < 0)
		{
			if (!backwardsKeyInUse)
			{
				backwardsKeyInUse = true;
				return true;
			}
		}
		return false;
	}

	public static bool BackwardKeyUp()
	{
		// Returns true on every frame in which no source points down and backwardsKeyInUse is
		// clear, not only on a release, and leaves the flag unchanged.
		if (Input.GetAxisRaw("Joystick DPad Y") >= 0 && Input.GetAxisRaw("Vertical") >= 0 && Input.GetAxisRaw("Joystick Vertical") >= 0 && !backwardsKeyInUse)
		{
			backwardsKeyInUse = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Left and right repeat the forward and backward pattern on the X axes.
	/// </summary>
	public static bool LeftKeyDown()
	{
		if (!(Input.GetAxisRaw("Joystick DPad X") < 0 || Input.GetAxisRaw("Horizontal") < 0 || Input.GetAxisRaw("Joystick Horizontal") < 0))
		{
			leftKeyInUse = false;
		}
		
		if (Input.GetAxisRaw("Joystick DPad X") < 0 || Input.GetAxisRaw("Horizontal") < 0 || Input.GetAxisRaw("Joystick Horizontal") < 0)
		{
			if (!leftKeyInUse)
			{
				leftKeyInUse = true;
				return true;
			}
		}
		return false;
	}
	
	public static bool Left()
	{
		return Input.GetAxisRaw("Joystick DPad X") < 0 || Input.GetAxisRaw("Horizontal") < 0 || Input.GetAxisRaw("Joystick Horizontal") < 0;
	}
	
	public static bool RightKeyDown()
	{
		if (!(Input.GetAxisRaw("Joystick DPad X") > 0 || Input.GetAxisRaw("Horizontal") > 0 || Input.GetAxisRaw("Joystick Horizontal") > 0))
		{
			rightKeyInUse = false;
		}
		
		if (Input.GetAxisRaw("Joystick DPad X") > 0 || Input.GetAxisRaw("Horizontal") > 0 || Input.GetAxisRaw("Joystick Horizontal") > 0)
		{
			if (!rightKeyInUse)
			{
				rightKeyInUse = true;
				return true;
			}
		}
		return false;
	}
	
	public static bool Right()
	{
		return Input.GetAxisRaw("Joystick DPad X") > 0 || Input.GetAxisRaw("Horizontal") > 0 || Input.GetAxisRaw("Joystick Horizontal") > 0;
	}
	
	public static bool SprintKeyDown()
	{
		// The left trigger counts as pressed above 0 and gives one press until SprintKeyUp sees it
		// released and clears sprintKeyInUse; while it stays held, only the Sprint buttons can
		// still report a press.
		if (Input.GetAxisRaw("Joystick Trigger Left") > 0 && !sprintKeyInUse)
		{
			sprintKeyInUse = true;
			return true;
		}

		return Input.GetButtonDown("Sprint") || Input.GetButtonDown("Sprint Alternative");
	}
	
	public static bool Sprint()
	{
		if (Input.GetAxisRaw("Joystick Trigger Left") > 0)
		{
			return true;
		}
		
		return Input.GetButton("Sprint") || Input.GetButton("Sprint Alternative");
	}
	
	public static bool SprintKeyUp()
	{
		if (Input.GetAxisRaw("Joystick Trigger Left") <= 0 && sprintKeyInUse)
		{
			sprintKeyInUse = false;
			return true;
		}

		return Input.GetButtonUp("Sprint") || Input.GetButtonUp("Sprint Alternative");
	}
	
	public static bool CrouchKeyDown()
	{
		return Input.GetButtonDown("Crouch");
	}
	
	public static bool Crouch()
	{
		return Input.GetButton("Crouch");
	}
	
	public static bool CrouchKeyUp()
	{
		return Input.GetButtonUp("Crouch");
	}

	public static bool FlashlightKeyDown()
	{
		return Input.GetButtonDown("Flashlight");
	}

	public static bool Flashlight()
	{
		return Input.GetButton("Flashlight");
	}
	
	public static bool FlashlightKeyUp()
	{
		return Input.GetButtonUp("Flashlight");
	}

	public static bool FlashlightFocusKeyDown()
	{
		// Same one-shot pattern with the right trigger, cleared by FlashlightFocusKeyUp.
		if (Input.GetAxisRaw("Joystick Trigger Right") > 0 && !focusKeyInUse)
		{
			focusKeyInUse = true;
			return true;
		}

		return Input.GetButtonDown("Focus Flashlight");
	}
	
	public static bool FlashlightFocus()
	{
		if (Input.GetAxisRaw("Joystick Trigger Right") > 0)
		{
			return true;
		}
		
		return Input.GetButton("Focus Flashlight");
	}
	
	public static bool FlashlightFocusKeyUp()
	{
		if (Input.GetAxisRaw("Joystick Trigger Right") <= 0 && focusKeyInUse)
		{
			focusKeyInUse = false;
			return true;
		}

		return Input.GetButtonUp("Focus Flashlight");
	}
	
	public static bool ZoomInKeyDown()
	{
		return Input.GetButtonDown("Zoom");
	}
	
	public static bool ZoomIn()
	{
		return Input.GetButton("Zoom");
	}
	
	public static bool ZoomInKeyUp()
	{
		return Input.GetButtonUp("Zoom");
	}

	public static bool CameraOverlayKeyDown()
	{
		return Input.GetButtonDown("Toggle HUD");
	}
	
	public static bool CameraOverlay()
	{
		return Input.GetButton("Toggle HUD");
	}
	
	public static bool CameraOverlayKeyUp()
	{
		return Input.GetButtonUp("Toggle HUD");
	}

	public static bool MenuKeyDown()
	{
		return Input.GetButtonDown("Show Menu");
	}
	
	public static bool MenuKey()
	{
		return Input.GetButton("Show Menu");
	}
	
	public static bool MenuKeyUp()
	{
		return Input.GetButtonUp("Show Menu");
	}

	//mouse input
	public static bool LeftMouseDown()
	{
		// Interact and the pad's Joystick Select both count as a left click.
		return ((Input.GetButtonDown("Interact") || Input.GetButtonDown("Joystick Select")) && !GameManager.loading);
	}
	
	public static bool LeftMouse()
	{
		// Joystick Select contributes only on the frame it goes down, here and in LeftMouseUp,
		// while Interact uses its held and released states.
		return ((Input.GetButton("Interact") || Input.GetButtonDown("Joystick Select")) && !GameManager.loading);
	}
	
	public static bool LeftMouseUp()
	{
		return ((Input.GetButtonUp("Interact") || Input.GetButtonDown("Joystick Select")) && !GameManager.loading);
	}
	
	public static bool JoystickSelectDown()
	{
		return (Input.GetButtonDown("Joystick Select") && !GameManager.loading);
	}
	
	public static bool JoystickSelect()
	{
		return (Input.GetButton("Joystick Select") && !GameManager.loading);
	}
	
	public static bool JoystickSelectUp()
	{
		return (Input.GetButtonUp("Joystick Select") && !GameManager.loading);
	}
	
	public static bool RightMouseDown()
	{
		// The right mouse actions read the Focus Flashlight button.
		return Input.GetButtonDown("Focus Flashlight");
	}
	
	public static bool RightMouse()
	{
		return Input.GetButton("Focus Flashlight");
	}
	
	public static bool RightMouseUp()
	{
		return Input.GetButtonUp("Focus Flashlight");
	}

	public static bool JoystickL()
	{
		//check for mouse input first
		if (Input.GetMouseButton(1)) return false;

		// JoystickL shares the Focus Flashlight button, so a held right mouse button suppresses
		// it; GamePadMenuControl uses it to switch tabs.
		return Input.GetButtonDown("Focus Flashlight");
	}
	
	public static bool JoystickR()
	{
		// Same check with the left mouse button and Interact.
		if (Input.GetMouseButton(0)) return false;

		return Input.GetButtonDown("Interact");
	}
}
