/*
 * Scripted flashlight failure. When the player enters, it barricades a door and swings it shut,
 * disables its own collider so it fires only once, and makes the flashlight flicker. Two seconds
 * later it drains the battery and switches every light part off.
 */
using UnityEngine;

public class FlashlightDies : MonoBehaviour
{
    public GameObject closeDoor;
      
    void OnTriggerEnter(Collider other) {
      if (other.gameObject == Game.player) {
         closeDoor.GetComponent<interaction_player_doorState>().bIsBarricaded = true;
         iTween.RotateTo(closeDoor, iTween.Hash("y", 91, "time", 1));
         collider.enabled = false;
         light_effects_flicker lightScript = Game.flashlight.gameObject.AddComponent<light_effects_flicker>();
         lightScript.fMaxIntensity = 1f;
         lightScript.fMaxSpeed = 1f;
         lightScript.fMinSpeed = 0.1f;
         lightScript.fMinIntensity = 0f;
         Invoke("FlashlightDead", 2f);
      }
    }

    void FlashlightDead() {
        Game.flashlight.fBatteryLife = 0;
        Game.flashlight.light.enabled = false;
        Game.flashlight.rVolumeLight.enabled = false;
        if (Game.flashlight.isOn()) Game.flashlight.ToggleFlashlight();
    }
}
