/*
 * Fades the HUD in or out on each toggle by stepping the alpha of every child renderer.
 */
using UnityEngine;

public class hud_player_displaytoggle : MonoBehaviour
{
	private bool bIsVisible;
	private float fTransparency;
	private float fIncrement = .05f;
	
	public void ToggleHudDisplay() {
		
		this.bIsVisible = !bIsVisible;
		
		if(IsInvoking("FadeHud")) CancelInvoke();
		
		// Steps of 0.05 every 0.08 s give a full fade in 20 steps, or 1.6 seconds; a second toggle
		// mid-fade reverses from the current alpha.
		InvokeRepeating("FadeHud",0f,.08f);

	}
	
	private void FadeHud() {
				
		if(bIsVisible) {
			
			if(fTransparency < 1) fTransparency += fIncrement;
		
			else CancelInvoke();
		}
		
		else {
			
			if(fTransparency > 0) fTransparency -= fIncrement;

			else CancelInvoke();
		}
	
		Component[] MyChildren = this.GetComponentsInChildren(typeof(Transform));
		foreach (Transform child in MyChildren) {
		
			if(child.renderer != null) {
				child.renderer.material.color  = new Color(1f,1f,1f,fTransparency);

                if (Debug.isDebugBuild)
                    Debug.Log(child.name);
			}
		}
	}
}
