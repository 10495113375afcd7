/*
 * Each frame sizes the battery bar from the flashlight's charge.
 */
using UnityEngine;

public class hud_player_batterylife : MonoBehaviour {
	
	private GameObject oBatteryScale;
	private Transform oBatteryTex;
	private inventory_player_flashlight playerFlashlight;
	
	// Use this for initialization
	void Start () {
	
		oBatteryScale = GameObject.Find ("BatteryLife");
		oBatteryTex = oBatteryScale.transform.Find ("BatteryLifeIndicator");
		playerFlashlight = GameObject.Find ("Player Flashlight").GetComponent<inventory_player_flashlight>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Charge is read on a 0 to 100 scale, so 40 gives 0.4; the bar and its texture tiling
		// narrow together, which cuts the texture rather than squeezing it.
		float batteryFraction = playerFlashlight.GetBatteryLife()/100;
		
		oBatteryScale.transform.localScale = new Vector3(batteryFraction,1,1);
		oBatteryTex.renderer.material.mainTextureScale = new Vector2(batteryFraction,1);
	}
}
