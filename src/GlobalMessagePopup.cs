/*
 * Shows one modal message over a darkened screen, with a confirm button and an optional cancel
 * button, on a lazily created object that survives scene loads. DisplayMessage stores the texts
 * and callbacks in static fields, disables every GamePadMenuControl and enables this component so
 * Update and OnGUI run. DismissMessage runs the chosen callback, re-enables those controls, hides
 * the popup and turns off every menu_base collider. Without a joystick the highlight follows the
 * mouse; with one, direction keys swap it between the two buttons.
 */
using UnityEngine;

public class GlobalMessagePopup : MonoBehaviour
{
	private static GlobalMessagePopup.GlobalMessageCallback messageConfirmed;
	private static GlobalMessagePopup.GlobalMessageCallback messageCancelled;
	private static GUIStyle style;
	
	private static string messageDisplay;
	private static string confirmDisplay;
	private static string cancelDisplay;
	private static Rect confirmRect;
	private static Rect cancelRect;
	private static bool confirmHover;
	private static bool cancelHover;
	
	private static Texture2D background;
	
	private static GlobalMessagePopup instanceData;
	
	public static GlobalMessagePopup instance
	{
		get
		{
			// The first access builds the object, the style and the background. The style is read
			// from a LoadingScreen found in the scene.
			if(null == instanceData) 
			{
				GameObject singleton = new GameObject("Global Message System");
				instanceData = singleton.AddComponent<GlobalMessagePopup>();
				
				style = GameObject.FindObjectOfType<LoadingScreen>().guistyle;
				background = TextureBuilder.CreateColoredTexture(new Color(0f,0f,0f,0.9f));
				
				// Confirm and cancel buttons, 200 px wide, sit side by side just below screen
				// centre.
				confirmRect = new Rect((Screen.width/2)-200f,(Screen.height/2)+50f,200f,100f);
				// Both rects are fixed at first access from the screen size at that moment.
				cancelRect = new Rect((Screen.width/2),(Screen.height/2)+50f,200f,100f);	
				
				// Confirm is the default highlight for gamepad selection.
				confirmHover = true;
				// The popup starts hidden until DisplayMessage enables it. instanceData is already
				// assigned at this point, so this access does not rebuild anything.
				instance.enabled = false;
				
				GameObject.DontDestroyOnLoad(singleton);
			}
			
			return instanceData;
		}
	}
	
	public static bool isActive
	{
		get
		{
			return instance.enabled;
		}
	}
	
	/// <summary>
	/// Shows the message with its buttons until it is dismissed, which runs the chosen callback;
	/// gamepad menu control is off meanwhile.
	/// </summary>
	public static void DisplayMessage(string message, string confirm, string cancel = null
		,GlobalMessagePopup.GlobalMessageCallback confirmCallback = null, GlobalMessagePopup.GlobalMessageCallback cancelCallback = null)
	{
		messageDisplay = message;
		confirmDisplay = confirm;
		cancelDisplay = cancel;
		messageConfirmed = confirmCallback;
		messageCancelled = cancelCallback;
		ToggleControls(false);
		instance.enabled = true;
	}
	
	public static void DismissMessage(bool selection)
	{
		if(selection)
		{
			if(messageConfirmed != null) messageConfirmed();
		}
		else
		{
			if(messageCancelled != null) messageCancelled();
		}
		
		ToggleControls(true);
		instance.enabled = false;
		
		foreach(menu_base menu in GameObject.FindObjectsOfType<menu_base>()) 
			menu.collider.enabled = false;
		
		if(Debug.isDebugBuild)
			Debug.Log("GLOBAL SYSTEM MESSAGE: Dismissing");
	}
	
	void Update()
	{
		if (input_manager.CrouchKeyDown() && cancelDisplay != null)
		{
			DismissMessage(false);
		}
		if(input_manager.JoystickSelectDown())
		{
			// With no cancel button, select always confirms.
			if(confirmHover || cancelDisplay == null)
			{
				DismissMessage(true);
			}
			else
			{
				DismissMessage(false);
			}
		}
		if(!GamePadMenuControl.JoystickExists())
		{
			cancelHover = false;
			confirmHover = false;
			// GUI rects count y down from the top; the mouse counts it up from the bottom.
			Vector3 mouse = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0f);
			
			if(cancelRect.Contains(mouse))
			{
				cancelHover = true;
			}
			else if(confirmRect.Contains(mouse))
			{
				confirmHover = true;
			}
		}
		else
		{
			if(cancelDisplay != null)
			{
				if (input_manager.LeftKeyDown() || input_manager.RightKeyDown() || input_manager.BackwardKeyDown() || input_manager.ForwardKeyDown())
				{
					// Flipping both flags moves the highlight from one button to the other.
					cancelHover = !cancelHover;
					confirmHover = !confirmHover;
				}
			}
		}
	}
	
	void OnGUI()
	{
		GUI.depth = -1;
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),background);
		GUI.Label(new Rect((Screen.width/2)-600f,(Screen.height/2)-50f,1200f,100f),messageDisplay,style);
		
		if(confirmHover)
		{
			GUI.color = Color.white;
		}
		else
		{
			GUI.color = new Color(1f,1f,1f,0.5f);
		}
		if(GUI.Button(confirmRect,confirmDisplay,style))
		{
			DismissMessage(true);	
		}
		
		// With no cancel text, only the confirm button is drawn.
		if(cancelDisplay == null) return;
		
		if(cancelHover)
		{
			GUI.color = Color.white;
		}
		else
		{
			GUI.color = new Color(1f,1f,1f,0.5f);
		}
		if(GUI.Button(cancelRect,cancelDisplay,style))
		{
			DismissMessage(false);
		}
	}
	
	private static void ToggleControls(bool toggle)
	{
		foreach(GamePadMenuControl control in GameObject.FindObjectsOfType<GamePadMenuControl>()) control.enabled = toggle;
	}
	
	public delegate void GlobalMessageCallback();
}
