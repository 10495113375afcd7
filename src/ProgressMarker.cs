/*
 * Marker trigger that the player can fire once. It advances progress and wakes slender. On the
 * first marker it also fades in a view distortion, turns off and disables the flashlight and, at
 * quality level 2, attaches the follower and embers to the player. From then on it sets the escape
 * objective, and at the final marker it stops both particle emitters.
 */
using UnityEngine;
using System.Collections;

public class ProgressMarker : MonoBehaviour
{
    public follow followplayer;
    public GameObject embers;
    private bool activated;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Game.player && !activated)
        {
            activated = true;
            // Checked before the increment below, so this runs only for the level's first marker.
            if (Game.view.progress == 0) StartCoroutine(FadeImageEffectIn());
                
            if (GameManager.isEasy()) { Game.view.stamina = 100000f; Game.view.scared = 100000; }
			
	        if (!Game.slender.enabled)  Game.slender.isEnabled(true);
            // 99 leaves the level unchanged.
            Game.view.ProgressChange(Game.view.progress + 1, 99);
            
            if (Game.view.progress == 1)
            {
                if (followplayer != null && QualitySettings.GetQualityLevel() == 2)
                {
                    followplayer.gameObject.SetActive(true);
                    embers.SetActive(true);
                    embers.transform.parent = Game.player.transform;
                    followplayer.enabled = true;
                }
                if (Game.flashlight.isOn()) Game.flashlight.ToggleFlashlight();
                Game.flashlight.IsWorthWhile(false);
            }

            if (Game.view.progress >= 1) ObjectiveManager.SetObjective(ObjectiveManager.objectives.ESCAPE, false);

            // The final marker stops both particle emitters where the level has the follower (and
            // with it the embers), even when the quality check above skipped them.
            if (followplayer != null && Game.view.progress == Game.view.necessaryprogress)
            {
                followplayer.GetComponent<ParticleEmitter>().emit = false;
                embers.GetComponent<ParticleEmitter>().emit = false;
            }
        }
    }

    private IEnumerator FadeImageEffectIn()
    {
        var distortion = Game.cam.transform.FindChild("PlayerViewDistortion").gameObject;
        
        distortion.SetActive(true);
        Material distortionMaterial = distortion.renderer.material;

        // Adds 0.001 per fixed step, so from 0 the fade takes 1000 steps, 20 seconds at the
        // default 0.02 s step; the loop also re-enables the overlay if anything turned it off.
        while (distortionMaterial.GetFloat("alpha") < 1f)
        {
            if (!distortion.activeInHierarchy) distortion.SetActive(true);
            distortionMaterial.SetFloat("alpha", distortionMaterial.GetFloat("alpha") + 0.001f);
            yield return new WaitForFixedUpdate();
        }

        // Removes only this component, along with its trigger handler; the collider stays.
        Destroy(this);
    }

}
